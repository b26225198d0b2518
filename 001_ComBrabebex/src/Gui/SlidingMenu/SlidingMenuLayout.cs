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
		/// <summary>Where a swipe over the content may open the menu: its margin, anywhere, or nowhere.</summary>
		public const int TouchModeMargin = 0;
		public const int TouchModeFullscreen = 1;
		public const int TouchModeNone = 2;

		View above;
		View behind;

		public SlidingMenuLayout (Context context) : base (context)
		{
		}

		public SlidingMenuLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public int TouchModeAbove { get; private set; }

		public int BehindOffset { get; private set; }

		public float BehindScrollScale { get; private set; }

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

		public void SetTouchModeAbove (int mode)
		{
			TouchModeAbove = mode;
		}

		public void SetBehindOffsetRes (int resId)
		{
			BehindOffset = (int)Context.Resources.GetDimension (resId);
		}

		public void SetBehindScrollScale (float scale)
		{
			BehindScrollScale = scale;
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
