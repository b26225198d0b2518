/*
 * The recording bar's states: playing, paused or recording.
 */
namespace Com.Brabebex.Gui
{
	public enum RecordingBarState
	{
		Playing,
		Paused,
		Recording
	}
}
