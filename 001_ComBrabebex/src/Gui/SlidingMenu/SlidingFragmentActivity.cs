using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace Com.Brabebex.Gui.SlidingMenu
{
	/// <summary>
	/// A fragment activity whose content slides aside to show a menu behind it. Both are in one view
	/// tree, so FindViewById and the fragment containers reach the menu too.
	/// </summary>
	public abstract class SlidingFragmentActivity : FragmentActivity, ISlidingActivity
	{
		SlidingMenuLayout slidingMenu;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			slidingMenu = new SlidingMenuLayout (this);
			base.SetContentView (slidingMenu);
			base.OnCreate (savedInstanceState);
		}

		public override void SetContentView (View view)
		{
			slidingMenu.SetContent (view);
		}

		public void SetBehindContentView (View view, ViewGroup.LayoutParams layoutParams)
		{
			view.LayoutParameters = layoutParams;
			slidingMenu.SetMenu (view);
		}

		public void SetBehindContentView (View view)
		{
			slidingMenu.SetMenu (view);
		}

		public void SetBehindContentView (int layoutResID)
		{
			SetBehindContentView (LayoutInflater.Inflate (layoutResID, null));
		}

		public SlidingMenuLayout GetSlidingMenu ()
		{
			return slidingMenu;
		}

		public void Toggle ()
		{
			slidingMenu.Toggle ();
		}

		public void ShowAbove ()
		{
			slidingMenu.ShowAbove ();
		}

		public void ShowBehind ()
		{
			slidingMenu.ShowBehind ();
		}

		public void SetSlidingActionBarEnabled (bool slidingActionBarEnabled)
		{
		}
	}
}
