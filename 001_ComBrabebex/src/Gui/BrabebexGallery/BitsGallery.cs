using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Brabebex.Gui.BrabebexGallery
{
	/// <summary>
	/// A horizontal strip of items, one of them selected; it shows the items around its position, each
	/// made by the adapter.
	/// </summary>
	public class BitsGallery : BitsAdapterView<ISpinnerAdapter>
	{
		const int ShownItems = 7;

		sealed class Observer : Android.Database.DataSetObserver
		{
			readonly BitsGallery gallery;

			public Observer (BitsGallery gallery)
			{
				this.gallery = gallery;
			}

			public override void OnChanged ()
			{
				gallery.ShowItems ();
			}
		}

		readonly Observer observer;
		ISpinnerAdapter adapter;
		int position;
		int firstShown;

		public BitsGallery (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			observer = new Observer (this);
		}

		public int Spacing { get; private set; }

		public override ISpinnerAdapter Adapter {
			get { return adapter; }
			set {
				var old = adapter as BaseAdapter;
				if (old != null)
					old.UnregisterDataSetObserver (observer);
				adapter = value;
				var added = adapter as BaseAdapter;
				if (added != null)
					added.RegisterDataSetObserver (observer);
				ShowItems ();
			}
		}

		public void SetSpacing (int spacing)
		{
			Spacing = spacing;
		}

		public override void SetSelection (int position)
		{
			base.SetSelection (position);
			ShowItems ();
		}

		/// <summary>
		/// Moves the strip so that the item at this position is in the middle.
		/// </summary>
		public void SetPosition (int position)
		{
			this.position = position;
			ShowItems ();
		}

		/// <summary>
		/// The view of the item at an adapter position, or null while that item is not shown.
		/// </summary>
		public View GetView (int adapterPosition)
		{
			return GetChildAt (adapterPosition - firstShown);
		}

		public override bool PerformItemClick (View view, int position, long id)
		{
			return base.PerformItemClick (view ?? GetView (position), position, id);
		}

		void ShowItems ()
		{
			var old = new List<View> ();
			for (int i = 0; i < ChildCount; i++)
				old.Add (GetChildAt (i));
			RemoveAllViews ();
			if (adapter == null)
				return;
			firstShown = Math.Max (0, Math.Min (position - ShownItems / 2, adapter.Count - ShownItems));
			for (int i = firstShown; i < Math.Min (adapter.Count, firstShown + ShownItems); i++)
				AddView (adapter.GetView (i, i - firstShown < old.Count ? old [i - firstShown] : null, this));
		}
	}
}
