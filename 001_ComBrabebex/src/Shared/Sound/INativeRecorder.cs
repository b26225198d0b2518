/*
 * Wraps a native recorder that reads 16-bit samples. Read's offset and size count shorts, and
 * position notifications go to the registered listener.
 */
namespace Com.Brabebex.Shared.Sound
{
	public interface INativeRecorder
	{
		RecordingState RecordingState { get; }
		int MinBufferSize { get; }
		void Stop ();
		void StartRecording ();
		int Read (short[] audioData, int offsetInShorts, int sizeInShorts);
		void SetPositionUpdateListener (INativeRecorderPositionUpdateListener listener);
		void SetPositionNotificationPeriod (int period);
		void Release ();
	}

	public interface INativeRecorderPositionUpdateListener
	{
		void PositionNotification ();
	}
}
