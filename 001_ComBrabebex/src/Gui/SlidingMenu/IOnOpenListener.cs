/*
 * Sliding-menu listener with a single OnOpen callback.
 */
namespace Com.Brabebex.Gui.SlidingMenu
{
	public interface IOnOpenListener
	{
		void OnOpen ();
	}
}
