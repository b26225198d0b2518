/*
 * Wraps a native player fed with 16-bit samples. Write's offset and size count shorts, not bytes,
 * and position notifications go to the registered listener.
 */
namespace Com.Brabebex.Shared.Sound
{
	public interface INativePlayer
	{
		PlaybackState PlaybackState { get; }
		int MinBufferSize { get; }
		void Stop ();
		void Pause ();
		void Play ();
		void Flush ();
		int Write (short[] audioData, int offsetInShorts, int sizeInShorts);
		void SetPositionUpdateListener (INativePlayerPositionUpdateListener listener);
		void SetPositionNotificationPeriod (int period);
		void Release ();
	}

	public interface INativePlayerPositionUpdateListener
	{
		void PositionNotification ();
	}
}
