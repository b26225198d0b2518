using System.Collections;
using System.Collections.Generic;


namespace Brabebex.Caching {

	/// <summary>
	/// Simple LRU list implementation
	/// </summary>
	public sealed class LRUList<TItem> : ICollection<TItem>, IEnumerable<TItem>, ICollection, IEnumerable {

		readonly int lruCapacity;
		readonly LinkedList<TItem> lruList;

		/// <summary>
		/// Initializes a new instance of the <see cref="Brabebex.Caching.LRUList`1"/> class.
		/// </summary>
		/// <param name="lruCapacity">Number of most recent items to keep in list.</param>
		public LRUList(int lruCapacity) {
			this.lruCapacity = lruCapacity;
			this.lruList = new LinkedList<TItem>();
		}

		/// <summary>
		/// Updates the recent item in list ... use it inside of your
		/// getter so Item remains most recent used
		/// </summary>
		/// <param name="item">Item.</param>
		public void Touch(TItem item) {
			// Remove and Contains compare by equality and walk the whole list, so each touch is
			// linear in capacity.
			lruList.Remove(item);
			lruList.AddFirst(item);
			if (lruList.Count > lruCapacity) {
				lruList.RemoveLast();
			}
		}

		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() {
			return lruList.GetEnumerator();
		}

		#region ICollection

		int ICollection<TItem>.Count {
			get {
				return lruList.Count;
			}
		}

		bool ICollection<TItem>.IsReadOnly {
			get {
				return false;
			}
		}

		/// <summary>
		/// Adding counts as a touch, so a duplicate moves to the front instead of appearing twice.
		/// </summary>
		void ICollection<TItem>.Add(TItem item) {
			this.Touch(item);
		}

		void ICollection<TItem>.Clear() {
			lruList.Clear();
		}

		bool ICollection<TItem>.Contains(TItem item) {
			return lruList.Contains(item);
		}

		void ICollection<TItem>.CopyTo(TItem[] array, int arrayIndex) {
			lruList.CopyTo(array, arrayIndex);
		}

		bool ICollection<TItem>.Remove(TItem item) {
			return lruList.Remove(item);
		}

		int ICollection.Count {
			get { return lruList.Count; }
		}

		bool ICollection.IsSynchronized {
			get { return ((ICollection)lruList).IsSynchronized; }
		}

		object ICollection.SyncRoot {
			get { return ((ICollection)lruList).SyncRoot; }
		}

		void ICollection.CopyTo(System.Array array, int index) {
			((ICollection)lruList).CopyTo(array, index);
		}

		#endregion

		#region IEnumerable

		IEnumerator IEnumerable.GetEnumerator() {
			return ((IEnumerable)lruList).GetEnumerator();
		}

		#endregion

	}

}
