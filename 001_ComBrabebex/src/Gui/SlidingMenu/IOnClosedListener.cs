/*
 * Sliding-menu listener with a single OnClosed callback.
 */
namespace Com.Brabebex.Gui.SlidingMenu
{
	public interface IOnClosedListener
	{
		void OnClosed ();
	}
}
