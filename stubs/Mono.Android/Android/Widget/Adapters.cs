// Stand-in for Android.Widget's adapters and adapter views. A list keeps as its children the rows it
// shows, each made by its adapter's GetView (the row at the same place is handed back for reuse).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IAdapter : Runtime.IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
		bool IsEnabled(int position);
	}

	public interface ISpinnerAdapter : IAdapter
	{
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<Database.DataSetObserver> _observers = new List<Database.DataSetObserver>();

		protected BaseAdapter()
		{
		}

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public virtual bool IsEnabled(int position)
		{
			return true;
		}

		public virtual void NotifyDataSetChanged()
		{
			foreach (var observer in _observers.ToList())
				observer.OnChanged();
		}

		public void RegisterDataSetObserver(Database.DataSetObserver observer)
		{
			_observers.Add(observer);
		}

		public void UnregisterDataSetObserver(Database.DataSetObserver observer)
		{
			_observers.Remove(observer);
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public abstract class AdapterView : ViewGroup
	{
		public sealed class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; private set; }
			public View View { get; private set; }
			public int Position { get; private set; }
			public long Id { get; private set; }
		}

		public interface IOnItemClickListener : Runtime.IJavaObject
		{
			void OnItemClick(AdapterView parent, View view, int position, long id);
		}

		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public IOnItemClickListener OnItemClickListener { get; set; }

		internal abstract IAdapter RawAdapter { get; }

		public virtual int FirstVisiblePosition
		{
			get { return 0; }
		}

		public virtual int LastVisiblePosition
		{
			get { return ChildCount - 1; }
		}

		public int SelectedItemPosition { get; protected set; }

		public virtual Java.Lang.Object GetItemAtPosition(int position)
		{
			return RawAdapter == null || position < 0 || position >= RawAdapter.Count ? null : RawAdapter.GetItem(position);
		}

		public virtual void SetSelection(int position)
		{
			SelectedItemPosition = position;
		}

		/// <summary>
		/// Picking the row at a position, as a tap on it does.
		/// </summary>
		public virtual bool PerformItemClick(View view, int position, long id)
		{
			if (OnItemClickListener != null)
				OnItemClickListener.OnItemClick(this, view, position, id);
			if (ItemClick != null)
				ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return OnItemClickListener != null || ItemClick != null;
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		public abstract T Adapter { get; set; }

		internal override IAdapter RawAdapter
		{
			get { return Adapter; }
		}
	}

	/// <summary>
	/// A scrolling list of rows; it shows up to VisibleRows of them from FirstVisiblePosition on.
	/// </summary>
	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		internal const int VisibleRows = 20;

		sealed class Observer : Database.DataSetObserver
		{
			readonly AbsListView _list;

			public Observer(AbsListView list)
			{
				_list = list;
			}

			public override void OnChanged()
			{
				_list.RequestRows();
			}
		}

		readonly Observer _observer;
		IListAdapter _adapter;
		int _first;
		bool _layoutPending;

		protected AbsListView(Context context) : base(context) { _observer = new Observer(this); }
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { _observer = new Observer(this); }

		public override IListAdapter Adapter
		{
			get { return _adapter; }
			set
			{
				var old = _adapter as BaseAdapter;
				if (old != null)
					old.UnregisterDataSetObserver(_observer);
				_adapter = value;
				var adapter = _adapter as BaseAdapter;
				if (adapter != null)
					adapter.RegisterDataSetObserver(_observer);
				_first = 0;
				LayoutRows();
			}
		}

		protected virtual IList<View> Headers
		{
			get { return new View[0]; }
		}

		int Total
		{
			get { return Headers.Count + (_adapter == null ? 0 : _adapter.Count); }
		}

		public override int FirstVisiblePosition
		{
			get { return _first; }
		}

		public override int LastVisiblePosition
		{
			get { return _first + ChildCount - 1; }
		}

		public override Java.Lang.Object GetItemAtPosition(int position)
		{
			return base.GetItemAtPosition(position - Headers.Count);
		}

		public override void SetSelection(int position)
		{
			base.SetSelection(position);
			ScrollTo(position);
		}

		public void SmoothScrollToPosition(int position)
		{
			ScrollTo(position);
		}

		void ScrollTo(int position)
		{
			if (position < _first)
				_first = Math.Max(0, position);
			else if (position >= _first + VisibleRows)
				_first = position - VisibleRows + 1;
			LayoutRows();
		}

		void RequestRows()
		{
			if (_layoutPending)
				return;
			_layoutPending = true;
			// As on Android, a list out of its window (a removed fragment's) lays out nothing, nor does a
			// list laid out since.
			Post(() =>
			{
				if (_layoutPending && IsAttachedToWindow)
					LayoutRows();
				_layoutPending = false;
			});
		}

		/// <summary>
		/// Makes the rows shown anew; each row that was at a place is offered back to GetView there.
		/// </summary>
		internal void LayoutRows()
		{
			_layoutPending = false;
			var old = Children.ToList();
			var headers = Headers;
			_first = Math.Max(0, Math.Min(_first, Total - VisibleRows));
			RemoveAllViews();
			for (var position = _first; position < Math.Min(Total, _first + VisibleRows); position++)
			{
				var convert = position - _first < old.Count ? old[position - _first] : null;
				if (position < headers.Count)
					AddView(headers[position]);
				else
					AddView(_adapter.GetView(position - headers.Count, headers.Contains(convert) ? null : convert, this));
			}
		}

		public override bool PerformItemClick(View view, int position, long id)
		{
			var headers = Headers.Count;
			if (position >= headers && _adapter != null && !_adapter.IsEnabled(position - headers))
				return false;
			return base.PerformItemClick(view, position, id);
		}

		/// <summary>The row view at an adapter position, scrolling to it if needed.</summary>
		internal View RowAt(int position)
		{
			ScrollTo(position);
			return GetChildAt(position - _first);
		}

		internal long IdAt(int position)
		{
			var at = position - Headers.Count;
			return at < 0 || _adapter == null ? -1 : _adapter.GetItemId(at);
		}
	}

	public class ListView : AbsListView
	{
		readonly List<View> _headers = new List<View>();

		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		protected override IList<View> Headers
		{
			get { return _headers; }
		}

		public int HeaderViewsCount
		{
			get { return _headers.Count; }
		}

		public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable)
		{
			_headers.Add(v);
			LayoutRows();
		}
	}

	public class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}
