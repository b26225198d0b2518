// Stand-in for ViewPagerIndicator's CirclePageIndicator (Com.Viewpagerindicator): the row of dots under
// a ViewPager, one a page, the current one filled. It becomes its pager's page listener, follows the
// pager's page and passes the page events on to the listener set on it. No pixels: the host screen
// shows it as "page N/M".
using System;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Com.Viewpagerindicator
{
	public class CirclePageIndicator : View, ViewPager.IOnPageChangeListener
	{
		ViewPager _viewPager;
		ViewPager.IOnPageChangeListener _listener;
		int _currentPage;

		public CirclePageIndicator(Context context) : base(context)
		{
		}

		public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public int CurrentPage
		{
			get { return _currentPage; }
		}

		public void SetViewPager(ViewPager view)
		{
			if (view.Adapter == null)
				throw new InvalidOperationException("The ViewPager needs its adapter before the indicator is set on it");
			_viewPager = view;
			_viewPager.SetOnPageChangeListener(this);
			_currentPage = view.CurrentItem;
			Invalidate();
		}

		public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
		{
			_listener = listener;
		}

		public void OnPageScrollStateChanged(int state)
		{
			if (_listener != null)
				_listener.OnPageScrollStateChanged(state);
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
			if (_listener != null)
				_listener.OnPageScrolled(position, positionOffset, positionOffsetPixels);
		}

		public void OnPageSelected(int position)
		{
			_currentPage = position;
			Invalidate();
			if (_listener != null)
				_listener.OnPageSelected(position);
		}

		protected override string Describe()
		{
			if (_viewPager == null || _viewPager.Adapter == null)
				return null;
			return "page " + (_currentPage + 1) + "/" + _viewPager.Adapter.Count;
		}
	}
}
