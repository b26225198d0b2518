/*
 * Sliding-menu listener with a single OnClose callback.
 */
namespace Com.Brabebex.Gui.SlidingMenu
{
	public interface IOnCloseListener
	{
		void OnClose ();
	}
}
