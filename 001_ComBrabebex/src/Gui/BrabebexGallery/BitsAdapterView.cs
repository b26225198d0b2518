using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Brabebex.Gui.BrabebexGallery
{
	/// <summary>
	/// An adapter view that tells its own listeners of a picked item and of touches that begin and end
	/// on it.
	/// </summary>
	public abstract class BitsAdapterView<T> : AdapterView<T> where T : class, IAdapter
	{
		public interface IOnItemClickListener
		{
			void OnItemClick (BitsAdapterView<T> parent, View view, int position, long id);
		}

		public interface IOnTouchListener
		{
			void OnDown (BitsAdapterView<T> parent);
			void OnUp (BitsAdapterView<T> parent);
		}

		protected BitsAdapterView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public new IOnItemClickListener OnItemClickListener { get; set; }

		public IOnTouchListener OnDownListener { get; set; }

		/// <summary>
		/// True while a touch on the view goes on.
		/// </summary>
		public bool InUse { get; private set; }

		public override bool DispatchTouchEvent (MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down) {
				InUse = true;
				if (OnDownListener != null)
					OnDownListener.OnDown (this);
			} else if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel) {
				InUse = false;
				if (OnDownListener != null)
					OnDownListener.OnUp (this);
			}
			return true;
		}

		public override bool PerformItemClick (View view, int position, long id)
		{
			if (OnItemClickListener != null)
				OnItemClickListener.OnItemClick (this, view, position, id);
			return base.PerformItemClick (view, position, id) || OnItemClickListener != null;
		}
	}
}
