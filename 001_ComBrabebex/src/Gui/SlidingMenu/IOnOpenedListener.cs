/*
 * Sliding-menu listener with a single OnOpened callback.
 */
namespace Com.Brabebex.Gui.SlidingMenu
{
	public interface IOnOpenedListener
	{
		void OnOpened ();
	}
}
