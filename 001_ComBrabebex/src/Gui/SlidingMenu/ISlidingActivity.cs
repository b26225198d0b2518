/*
 * Activity contract for a sliding menu. It sets the behind content from a view, a view with layout
 * parameters or a layout resource, exposes the menu, and toggles or shows either side.
 */
using Android.Views;


namespace Com.Brabebex.Gui.SlidingMenu
{
	public interface ISlidingActivity
	{
		void SetBehindContentView (View view, ViewGroup.LayoutParams layoutParams);
		void SetBehindContentView (View view);
		void SetBehindContentView (int layoutResID);
		SlidingMenuLayout GetSlidingMenu ();
		void Toggle ();
		void ShowAbove ();
		void ShowBehind ();
		void SetSlidingActionBarEnabled (bool slidingActionBarEnabled);
	}
}
