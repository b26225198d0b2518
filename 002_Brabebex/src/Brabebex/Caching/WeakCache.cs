using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Workarounds;

namespace Brabebex.Caching {

	/// <summary>
	/// WeakCache retains requests according to LRU strategy the longest, next is client
	/// </summary>
	public sealed class WeakCache<TKey, TItem> {

		// Stores items and last retrieved items
		readonly LRUList<TItem> lastRecentlyUsed;
		/// <summary>
		/// Values are weak; only items also held in lastRecentlyUsed or by callers stay alive
		/// between requests.
		/// </summary>
		readonly Dictionary<TKey, WeakReferenceWorkaround> cache;
		readonly ConcurrentQueue<Action> actions;

		public WeakCache() : this(default(TItem), 0) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Brabebex.Caching.WeakCache`2"/> class.
		/// </summary>
		/// <param name="defaultItem">Out-of-band item returned while fetching actual value</param>
		/// <param name="lruSize">Lru size. <br/>
		///   &lt;= 0 means the user will do all the reference keeping, <br/>
		///   &gt;= 1 keeps that many most recently used items strongly referenced
		/// </param>
		public WeakCache(TItem defaultItem, int lruSize = 5) {
			this.actions = new ConcurrentQueue<Action>();
			this.cache = new Dictionary<TKey, WeakReferenceWorkaround>();
			this.lastRecentlyUsed = new LRUList<TItem>(lruSize);
			this.DefaultItem = defaultItem;
		}

		public TItem DefaultItem { get; private set; }

		/// <summary>
		/// Requests item async.
		/// </summary>
		/// <returns>Item</returns>
		/// <param name="key">Key.</param>
		/// <param name="request">Requester.</param>
		/// <param name="notify">Item fetch completion event</param>
		/// <param name="error">Item fetch error event<br/>
		///  Requester should maintain and control proper management for
		///  mulitple requests for an item while the item is inside of it's
		///  fetching process.
		/// </param>
		public TItem RequestAsync(TKey key, Func<TKey, TItem> request, Action<TKey, TItem> notify = null, Action<TKey, TItem, Exception> error = null) {
			// w8 for other thread to come here if any, so we don't need to fetch the same item
			lock (this.cache) {
				WeakReferenceWorkaround weakItem;
				if (this.cache.TryGetValue(key, out weakItem)) {
					var item = (TItem)weakItem.Target;
					if (item != null) {
						lastRecentlyUsed.Touch(item);
						return item;
					}
				}
				// add fetching mark (use default for now, and start request async)
				this.cache[key] = new WeakReferenceWorkaround(DefaultItem);
			}

			// get
			this.actions.Enqueue(delegate {
				// The fetch runs outside the lock, so other keys can be served meanwhile; only the
				// store is locked.
				try {
					var item = request(key);

					lock (this.cache) {
						this.lastRecentlyUsed.Touch(item);
						this.cache[key] = new WeakReferenceWorkaround(item);
					}

					if (notify != null)
						notify(key, item);
				} catch (Exception e) {
					// On failure the DefaultItem mark is dropped, so the next request fetches again;
					// error receives DefaultItem.
					lock (this.cache) {
						this.cache.Remove(key);
					}
					if (error != null)
						error(key, DefaultItem, e);
				}
			});

			// One worker is queued per call, and each one drains the shared queue, so an action
			// may run on any of the workers.
			ThreadPool.QueueUserWorkItem(delegate {
				while (actions.Count > 0) {
					Action action;
					if (actions.TryDequeue(out action))
						action();
				}
			});

			return DefaultItem;
		}

		/// <summary>
		/// Request item synchronously.
		/// </summary>
		/// <param name="key">Key.</param>
		///  <param name="request">Requester.</param>
		///  <returns>Item.</returns>
		public TItem Request(TKey key, Func<TKey, TItem> request) {
			// w8 for other thread to come here if any, so we don't need to fetch the same item
			lock (this.cache) {
				WeakReferenceWorkaround weakItem;
				if (this.cache.TryGetValue(key, out weakItem)) {
					var item = (TItem)weakItem.Target;
					// the DefaultItem mark of a pending fetch is no item
					if (item != null && !Equals(item, DefaultItem)) {
						lastRecentlyUsed.Touch(item);
						return item;
					}
				}

				// get
				var newItem = request(key);

				lastRecentlyUsed.Touch(newItem);
				this.cache[key] = new WeakReferenceWorkaround(newItem);
				return newItem;
			}
		}


	}


}
