/*
 * The two GUI playback states: paused or playing.
 */
namespace Com.Brabebex.Gui
{
	public enum PlayState
	{
		Paused,
		Playing
	}
}
