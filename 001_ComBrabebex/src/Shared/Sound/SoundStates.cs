/*
 * Media, playback and recording states with fixed numeric values. RecordingState has no member
 * with the value 2.
 */
namespace Com.Brabebex.Shared.Sound
{
	public enum MediaState
	{
		Uninitialized = 0,
		Initialized = 1
	}

	public enum PlaybackState
	{
		Stopped = 1,
		Paused = 2,
		Playing = 3
	}

	public enum RecordingState
	{
		Stopped = 1,
		Recording = 3
	}
}
