// Stand-in for the Android Support v4 library: fragments, their manager and transactions, DialogFragment,
// ListFragment, ViewPager with FragmentPagerAdapter. Fragments follow their activity's lifecycle; a
// committed transaction runs on the UI thread after the current message, or at ExecutePendingTransactions.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		internal enum State { Initialized, Created, ActivityCreated, Started, Resumed }

		internal State LifecycleState;
		internal int ContainerId;
		bool _hidden;

		public Fragment()
		{
		}

		public FragmentActivity Activity { get; internal set; }

		public Content.Res.Resources Resources
		{
			get { return Activity.Resources; }
		}

		public FragmentManager FragmentManager { get; internal set; }

		public Android.Views.View View { get; internal set; }

		public Bundle Arguments { get; set; }

		public bool RetainInstance { get; set; }

		public string Tag { get; internal set; }

		public int Id
		{
			get { return ContainerId; }
		}

		public bool IsAdded
		{
			get { return Activity != null; }
		}

		public bool IsHidden
		{
			get { return _hidden; }
		}

		public bool IsVisible
		{
			get { return IsAdded && !_hidden && View != null && View.IsShown; }
		}

		internal void SetHidden(bool hidden)
		{
			if (_hidden == hidden)
				return;
			_hidden = hidden;
			if (View != null)
				View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			OnHiddenChanged(hidden);
		}

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public void StartActivity(Intent intent)
		{
			Activity.StartActivity(intent);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Activity.StartActivityFromFragment(this, intent, requestCode);
		}

		public virtual void OnAttach(Android.App.Activity activity) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnHiddenChanged(bool hidden) { }
		public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

		/// <summary>Makes the view (and, for a dialog fragment, the dialog) once the fragment is created.</summary>
		internal virtual void PerformCreateView(ViewGroup container)
		{
			View = OnCreateView(Activity.LayoutInflater, container, null);
			if (View != null && container != null)
			{
				container.AddView(View);
				if (_hidden)
					View.Visibility = ViewStates.Gone;
			}
		}

		internal virtual void PerformStart() { LifecycleState = State.Started; OnStart(); }
		internal virtual void PerformStop() { LifecycleState = State.ActivityCreated; OnStop(); }

		internal virtual void PerformDestroyView()
		{
			OnDestroyView();
			if (View != null && View.Parent != null)
				View.Parent.RemoveView(View);
			View = null;
		}

		/// <summary>Brings the fragment up to the given state, step by step.</summary>
		internal void MoveTo(State target, ViewGroup container)
		{
			if (LifecycleState < State.Created && target >= State.Created)
			{
				OnAttach(Activity);
				LifecycleState = State.Created;
				OnCreate(null);
				PerformCreateView(container);
			}
			if (LifecycleState < State.ActivityCreated && target >= State.ActivityCreated)
			{
				LifecycleState = State.ActivityCreated;
				OnActivityCreated(null);
			}
			if (LifecycleState < State.Started && target >= State.Started)
				PerformStart();
			if (LifecycleState < State.Resumed && target >= State.Resumed)
			{
				LifecycleState = State.Resumed;
				OnResume();
			}
			if (LifecycleState == State.Resumed && target < State.Resumed)
			{
				LifecycleState = State.Started;
				OnPause();
			}
			if (LifecycleState == State.Started && target < State.Started)
				PerformStop();
			if (LifecycleState >= State.Created && target < State.Created)
			{
				PerformDestroyView();
				LifecycleState = State.Initialized;
				OnDestroy();
				OnDetach();
			}
		}
	}

	public class ListFragment : Fragment
	{
		public ListView ListView
		{
			get { return View == null ? null : View.FindViewById<ListView>(Android.Resource.Id.List); }
		}

		public IListAdapter ListAdapter
		{
			get { return ListView == null ? null : ListView.Adapter; }
			set { ListView.Adapter = value; }
		}
	}

	public class DialogFragment : Fragment
	{
		public const int StyleNoFrame = 2;

		public Dialog Dialog { get; private set; }

		public void SetStyle(int style, int theme)
		{
		}

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new Dialog(Activity);
		}

		public void Show(FragmentManager manager, string tag)
		{
			manager.BeginTransaction().Add(this, tag).Commit();
		}

		public virtual void Dismiss()
		{
			if (Dialog != null)
				Dialog.Dismiss();
			if (FragmentManager != null)
				FragmentManager.BeginTransaction().Remove(this).Commit();
		}

		internal override void PerformCreateView(ViewGroup container)
		{
			Dialog = OnCreateDialog(null);
			base.PerformCreateView(null);
			if (View != null)
				Dialog.SetContentView(View);
		}

		internal override void PerformStart()
		{
			base.PerformStart();
			Dialog.Show();
		}

		internal override void PerformStop()
		{
			Dialog.Dismiss();
			base.PerformStop();
		}
	}

	public class FragmentActivity : Android.App.Activity
	{
		readonly FragmentManager _manager;

		public FragmentActivity()
		{
			_manager = new FragmentManager(this);
		}

		public FragmentManager SupportFragmentManager
		{
			get { return _manager; }
		}

		internal void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
		{
			var index = _manager.IndexOf(fragment) + 1;
			StartActivityForResult(intent, index << 16 | (requestCode & 0xffff));
		}

		protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); _manager.MoveTo(Fragment.State.Created); }
		protected override void OnStart() { base.OnStart(); _manager.MoveTo(Fragment.State.Started); }
		protected override void OnResume() { base.OnResume(); _manager.MoveTo(Fragment.State.Resumed); }
		protected override void OnPause() { _manager.MoveTo(Fragment.State.Started); base.OnPause(); }
		protected override void OnStop() { _manager.MoveTo(Fragment.State.ActivityCreated); base.OnStop(); }
		protected override void OnDestroy() { _manager.MoveTo(Fragment.State.Initialized); base.OnDestroy(); }

		/// <summary>A result for a request a fragment made goes to that fragment.</summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			var index = (requestCode >> 16) - 1;
			var fragment = index >= 0 ? _manager.At(index) : null;
			if (fragment != null)
				fragment.OnActivityResult(requestCode & 0xffff, resultCode, data);
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity _activity;
		readonly List<Fragment> _added = new List<Fragment>();
		readonly List<Action> _pending = new List<Action>();
		Fragment.State _state;

		internal FragmentManager(FragmentActivity activity)
		{
			_activity = activity;
		}

		public int BackStackEntryCount
		{
			get { return 0; }
		}

		public FragmentTransaction BeginTransaction()
		{
			return new FragmentTransaction(this);
		}

		public Fragment FindFragmentByTag(string tag)
		{
			return _added.LastOrDefault(x => x.Tag == tag);
		}

		public Fragment FindFragmentById(int id)
		{
			return _added.LastOrDefault(x => x.ContainerId == id);
		}

		public bool ExecutePendingTransactions()
		{
			var any = false;
			while (true)
			{
				Action next;
				lock (_pending)
				{
					if (_pending.Count == 0)
						return any;
					next = _pending[0];
					_pending.RemoveAt(0);
				}
				next();
				any = true;
			}
		}

		internal int IndexOf(Fragment fragment)
		{
			return _added.IndexOf(fragment);
		}

		internal Fragment At(int index)
		{
			return index < _added.Count ? _added[index] : null;
		}

		internal void Enqueue(List<Action> operations)
		{
			lock (_pending)
				_pending.Add(() => operations.ForEach(x => x()));
			Looper.MainLooper.Post(() => ExecutePendingTransactions(), 0, null);
		}

		internal void Add(Fragment fragment, int containerId, string tag)
		{
			fragment.Activity = _activity;
			fragment.FragmentManager = this;
			fragment.ContainerId = containerId;
			fragment.Tag = tag;
			_added.Add(fragment);
			fragment.MoveTo(_state, Container(containerId));
		}

		internal void Remove(Fragment fragment)
		{
			if (!_added.Remove(fragment))
				return;
			fragment.MoveTo(Fragment.State.Initialized, null);
			fragment.Activity = null;
		}

		ViewGroup Container(int containerId)
		{
			if (containerId == 0)
				return null;
			var container = _activity.FindViewById(containerId) as ViewGroup;
			if (container == null)
				throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + containerId.ToString("x") + " for fragment");
			return container;
		}

		internal void MoveTo(Fragment.State state)
		{
			_state = state;
			foreach (var fragment in _added.ToList())
				fragment.MoveTo(state, Container(fragment.ContainerId));
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager _manager;
		readonly List<Action> _operations = new List<Action>();

		internal FragmentTransaction(FragmentManager manager)
		{
			_manager = manager;
		}

		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
		{
			_operations.Add(() => _manager.Add(fragment, containerViewId, tag));
			return this;
		}

		public FragmentTransaction Add(Fragment fragment, string tag)
		{
			return Add(0, fragment, tag);
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
		{
			_operations.Add(() =>
			{
				for (var old = _manager.FindFragmentById(containerViewId); old != null; old = _manager.FindFragmentById(containerViewId))
					_manager.Remove(old);
				_manager.Add(fragment, containerViewId, tag);
			});
			return this;
		}

		public FragmentTransaction Remove(Fragment fragment)
		{
			_operations.Add(() => _manager.Remove(fragment));
			return this;
		}

		public FragmentTransaction Show(Fragment fragment)
		{
			_operations.Add(() => fragment.SetHidden(false));
			return this;
		}

		public FragmentTransaction Hide(Fragment fragment)
		{
			_operations.Add(() => fragment.SetHidden(true));
			return this;
		}

		public int Commit()
		{
			_manager.Enqueue(_operations);
			return 0;
		}
	}

	/// <summary>
	/// Pages of a ViewPager made from fragments; each page's fragment is added to the pager when shown.
	/// </summary>
	public abstract class FragmentPagerAdapter : V4.View.PagerAdapter
	{
		readonly FragmentManager _manager;

		protected FragmentPagerAdapter(FragmentManager fm)
		{
			_manager = fm;
		}

		public abstract Fragment GetItem(int position);

		internal override Android.Views.View PageView(V4.View.ViewPager pager, int position)
		{
			var tag = "android:switcher:" + pager.Id + ":" + position;
			var fragment = _manager.FindFragmentByTag(tag);
			if (fragment == null)
			{
				fragment = GetItem(position);
				_manager.BeginTransaction().Add(pager.Id, fragment, tag).Commit();
				_manager.ExecutePendingTransactions();
			}
			return fragment.View;
		}
	}
}

namespace Android.Support.V4.View
{
	public abstract class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }

		internal abstract Android.Views.View PageView(ViewPager pager, int position);
	}

	/// <summary>Shows one page at a time: the current page's view is visible, the others are gone.</summary>
	public class ViewPager : ViewGroup
	{
		public interface IOnPageChangeListener : Runtime.IJavaObject
		{
			void OnPageScrollStateChanged(int state);
			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected(int position);
		}

		PagerAdapter _adapter;
		IOnPageChangeListener _listener;
		int _current;

		public ViewPager(Context context) : base(context) { }
		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int PageMargin { get; set; }

		public PagerAdapter Adapter
		{
			get { return _adapter; }
			set
			{
				_adapter = value;
				_current = 0;
				ShowPage();
			}
		}

		public int CurrentItem
		{
			get { return _current; }
			set
			{
				if (_adapter == null || value < 0 || value >= _adapter.Count || value == _current)
					return;
				_current = value;
				ShowPage();
				if (_listener != null)
					_listener.OnPageSelected(value);
			}
		}

		public void SetOnPageChangeListener(IOnPageChangeListener listener)
		{
			_listener = listener;
		}

		void ShowPage()
		{
			if (_adapter == null || _adapter.Count == 0)
				return;
			var page = _adapter.PageView(this, _current);
			foreach (var child in Children)
				child.Visibility = child == page ? ViewStates.Visible : ViewStates.Gone;
		}
	}
}

namespace Android
{
	public static class Resource
	{
		public static class Id
		{
			public const int List = 16908298;
		}
	}
}
