using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Com.Brabebex.Gui.SlidingMenu
{
	/// <summary>
	/// Holds the content above and the menu behind it; the menu shows when the content slides away.
	/// </summary>
	public class SlidingMenuLayout : ViewGroup
	{
		View above;
		View behind;

		public SlidingMenuLayout (Context context) : base (context)
		{
		}

		public SlidingMenuLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public bool IsBehindShowing {
			get { return behind != null && behind.Visibility == ViewStates.Visible; }
		}

		public void SetContent (View view)
		{
			if (above != null)
				RemoveView (above);
			above = view;
			AddView (view);
		}

		public void SetMenu (View view)
		{
			if (behind != null)
				RemoveView (behind);
			behind = view;
			behind.Visibility = ViewStates.Gone;
			AddView (view, 0);
		}

		// Where a swipe may open the menu, and how far and fast it slides: the menu opens by Toggle alone.
		public void SetTouchModeAbove (int mode)
		{
		}

		public void SetBehindOffsetRes (int resId)
		{
		}

		public void SetBehindScrollScale (float scale)
		{
		}

		public void Toggle ()
		{
			if (IsBehindShowing)
				ShowAbove ();
			else
				ShowBehind ();
		}

		public void ShowAbove ()
		{
			if (behind != null)
				behind.Visibility = ViewStates.Gone;
		}

		public void ShowBehind ()
		{
			if (behind != null)
				behind.Visibility = ViewStates.Visible;
		}
	}
}
