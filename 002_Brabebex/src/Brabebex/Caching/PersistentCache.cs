using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;


namespace Brabebex.Caching {
	public sealed class PersistentCache {

		const string StorageIndex = "index";
		const string StorageValue = "value";

		readonly ConcurrentDictionary<string, LazyInit<CacheEntry>> _index;
		readonly int _ttlSeconds;
		readonly long _maxSize;
		readonly string _path;
		readonly int _idleTimeoutMilliseconds;
		readonly int _contentVersion;

		int _indexSavingInProgress;

		/// <summary>
		/// ttlSeconds of -1 means entries never expire; a negative maxSize means no size limit.
		/// </summary>
		public PersistentCache(int contentVersion, string path, string section, int ttlSeconds = -1, long maxSize = -1, int idleTimeoutMilliseconds = 5000) {
			_contentVersion = contentVersion;
			_path = Path.Combine(path, section);
			_ttlSeconds = ttlSeconds;
			_idleTimeoutMilliseconds = idleTimeoutMilliseconds;
			_maxSize = maxSize;

			// The index is read from disk at construction; a damaged or mismatched index starts
			// the cache empty.
			_index = new ConcurrentDictionary<string, LazyInit<CacheEntry>>(LoadIndex());
		}

		public void Invalidate(string key) {
			LazyInit<CacheEntry> cacheEntryLazy;
			if (_index.TryGetValue(key, out cacheEntryLazy)) {
				// will guarantee new version retreival
				cacheEntryLazy.Value.Expires = DateTime.MinValue + TimeSpan.FromHours(1);
				this.RequestShrinkAndSave();
			}
		}

		public void InvalidateStartingWith(string keyPrefix) {
			foreach (var key in _index.Keys.Where(x => x.StartsWith(keyPrefix, StringComparison.Ordinal)))
				this.Invalidate(key);
		}

		public void Put(string key, byte[] data) {
			// an unexpired entry is kept by Request, so it is expired first to take the new data
			this.Invalidate(key);
			this.Request(key, s => data, (s, bytes) => data);
		}

		public bool TryGet(string key, out byte[] data) {
			data = null;

			try {
				LazyInit<CacheEntry> cacheEntryLazy;
				if (!_index.TryGetValue(key, out cacheEntryLazy))
					return false;

				var cacheEntry = cacheEntryLazy.Value;
				if (!cacheEntry.IsAlive)
					return false;

				data = cacheEntry.Content;
				return true;

			} catch {
				return false;
			}
		}

		public byte[] Request(
			string key,
			Func<string, byte[]> fetchNewData,
			Func<string, byte[], byte[]> updateExpiredData = null
		) {
			LazyInit<CacheEntry> cacheEntryLazy;
			CacheEntry cacheEntry;
			byte[] fetchedContent = null;

			try {

				// the creation is thread safe but may run several times for each key simultaneously
				cacheEntryLazy = _index.AddOrUpdate(
					key,
					new LazyInit<CacheEntry>(delegate {

						this.RequestShrinkAndSave();

						return new CacheEntry(_ttlSeconds, this.CreateEmptyValueStorage(key)) {
							Content = fetchedContent = fetchNewData(key)
						};

					}),
					(existingKey, existingLazy) => {

						// Reading Value here runs the entry's factory if it has not run yet.
						if (existingLazy.Value.IsAlive)
							return existingLazy;

						if (updateExpiredData == null)
							throw new CacheException("No update for expired data specified");

						fetchedContent = existingLazy.Value.Content;

						return new LazyInit<CacheEntry>(delegate {

							var refreshedEntry = updateExpiredData(key, fetchedContent);

							// no new data means
							// there is no sense to re-write the same data
							if (refreshedEntry == fetchedContent)
								return existingLazy.Value;

							// request save centralized
							this.RequestShrinkAndSave();

							// we dont need lock since reaching async code, since value factory will not be
							// called while the get value in workin
							return new CacheEntry(_ttlSeconds, existingLazy.Value.ValueStorage) {
								Content = fetchedContent = refreshedEntry
							};
						});
					}
				);

				cacheEntry = cacheEntryLazy.Value;
				// fetchedContent is set only if a factory in this call ran; otherwise the content
				// is read back from disk.
				return fetchedContent ?? cacheEntry.Content;

			} catch (CacheException) {
				WipeKey(key);
				// A read or write failure drops the entry and serves fresh data straight from
				// fetchNewData without caching it.
				return fetchedContent ?? fetchNewData(key);

			} catch (Exception) {
				WipeKey(key);
				throw;
			}
		}

		void WipeKey(string key) {
			LazyInit<CacheEntry> oldEntry;
			if (_index.TryRemove(key, out oldEntry)) {
				DeleteNoThrow(MakeValueStorage(key));
				this.RequestShrinkAndSave();
			}
		}

		void RequestShrinkAndSave() {
			// request index save only by this instance of the cache
			if (1 != Interlocked.Increment(ref _indexSavingInProgress))
				return;

			WaitCallback doIdleRun = delegate {

				while (true) {

					Interlocked.Exchange(ref _indexSavingInProgress, +1);

					// since all the realtime changes are tracked in memory
					// the sync of the cache can wait for at least <see cref="_idleTimeoutMilliseconds"/>
					// OR until the are indled - wait forever OR untill the app is terminated
					if (_idleTimeoutMilliseconds > 0) {
						Thread.Sleep(_idleTimeoutMilliseconds);

						// Keeps sleeping until a full idle period passes with no new requests,
						// i.e. the counter is still 1.
						while (1 != Interlocked.Exchange(ref _indexSavingInProgress, 1)) {
							Thread.Sleep(_idleTimeoutMilliseconds);
						}
					}

					try {

						// do the shrinking if needed
						this.ShrinkCache();
						this.SaveIndex();

					} catch {
						continue;
					}

					// Stops only if no request arrived during the save; otherwise loops and saves
					// again.
					if (1 == Interlocked.CompareExchange(ref _indexSavingInProgress, 0, 1))
						break;
				}

			};

			ThreadPool.QueueUserWorkItem(doIdleRun);
		}

		void ShrinkCache() {
			// do the shrinking if needed
			long totalSize = 0;
			// ordering by for-not-expired DESC takes the shortest time - no need ordering for other criteria
			foreach (var entry in _index.OrderByDescending(p => p.Value.Value.Expires)) {
				var cacheEntry = entry.Value;
				if (cacheEntry.Value.ValueStorage.Exists && (_maxSize < 0 || totalSize < _maxSize)) {
					totalSize += cacheEntry.Value.ValueStorage.Length;
				} else {
					// wipe storage and clear from index (it will be refetched on next request)
					WipeKey(entry.Key);
				}
			}
		}

		List<KeyValuePair<string, LazyInit<CacheEntry>>> LoadIndex() {
			// start with index element, then read them one by one
			// {int32=<number of cash entreis>}{int64=<item expiry date>} [0..n]
			var result = new List<KeyValuePair<string, LazyInit<CacheEntry>>>();
			try {

				using (var fileIndex = new BinaryReader(MakeValueStorage(StorageIndex).Open(FileMode.Open, FileAccess.Read, FileShare.Read))) {
					// <cache entries count> <content version>
					int cacheEntriesCount = fileIndex.ReadInt32();
					int contentVersion = fileIndex.ReadInt32();
					// Only the upper 16 bits of the version are compared, so a change in the low
					// 16 bits keeps the stored content.
					bool isContentInvalid = ((contentVersion & 0xffff0000L) != (_contentVersion & 0xffff0000L));

					for (int i = 0; i < cacheEntriesCount; i++) {
						string key = fileIndex.ReadString();
						// The expiry is read inside the factory, so Value must be read straight
						// away while the reader is positioned at this entry.
						var cacheEntry = new LazyInit<CacheEntry>(delegate {
							return new CacheEntry(_ttlSeconds, this.MakeValueStorage(key)) {
								Expires = DateTime.FromBinary(fileIndex.ReadInt64())
							};
						});

						if (cacheEntry.Value != null)
							result.Add(new KeyValuePair<string, LazyInit<CacheEntry>>(key, cacheEntry));
					}

					// Entries are read before the version check so that the catch knows which
					// value files to delete.
					if (isContentInvalid)
						throw new Exception();
				}

			} catch (Exception) {
				// some error means
				// may be the app was not shutted down properly, may be the index storage was damanged
				// anyway, just clear everything
				this.CreateEmptyValueStorage(StorageIndex);

				foreach (var key in result)
					DeleteNoThrow(MakeValueStorage(key.Key));

				result.Clear();
			}

			return result;
		}

		void SaveIndex() {
			var source = new MemoryStream();
			// a snapshot, so the count matches the entries written while other threads change the index
			var entries = _index.ToArray();
			using (var fileIndex = new BinaryWriter(source)) {
				fileIndex.Write(entries.Length);
				fileIndex.Write(_contentVersion);
				foreach (var entry in entries) {
					fileIndex.Write(entry.Key);
					fileIndex.Write(entry.Value.Value.Expires.ToBinary());
				}
			}

			try {

				using (var fileIndex = this.CreateEmptyValueStorage(StorageIndex).OpenWrite()) {
					// GetBuffer returns the whole internal buffer, which can be longer than what
					// was written.
					var buffer = source.GetBuffer();
					fileIndex.Write(buffer, 0, buffer.Length);
				}

			} catch {
				// clear everything
				this.CreateEmptyValueStorage(StorageIndex);

				var keys = _index.Keys;
				_index.Clear();

				foreach (var key in keys)
					DeleteNoThrow(MakeValueStorage(key));
			}

		}

		FileInfo MakeValueStorage(string key) {
			string nameMasked;
			using (var sw = new StringWriter()) {
				var invalidChars = Path.GetInvalidPathChars();
				foreach (var ch in key) {
					// Invalid path chars and wildcards become '.', so different keys can map to
					// the same file.
					bool mustMask = invalidChars.Contains(ch) || ch == '*' || ch == '?';
					sw.Write(mustMask ? '.' : ch);
				}
				nameMasked = sw.ToString();
			}


			// can throw PathTooLongException
			return new FileInfo(Path.Combine(_path, Path.Combine(nameMasked, StorageValue)));
		}

		FileInfo CreateEmptyValueStorage(string storage) {
			var file = this.MakeValueStorage(storage);
			if (!Directory.Exists(file.DirectoryName))
				Directory.CreateDirectory(file.DirectoryName);
			using (file.Create()) {
				return file;
			}
		}

		static void DeleteNoThrow(FileInfo info) {
			try {
				info.Delete();
			} catch (IOException) {
			}
		}


		sealed class CacheException : Exception {
			internal CacheException() {
			}

			internal CacheException(string message) : base(message) {
			}
		}

		sealed class CacheEntry {
			readonly int _ttlSeconds;
			readonly FileInfo _valueStorage;

			DateTime _expires;

			internal CacheEntry(int ttlSeconds, FileInfo valueStorage) {
				_valueStorage = valueStorage;
				_ttlSeconds = ttlSeconds;
				// Expiry is stored in UTC; -1 maps to MaxValue, which never expires.
				_expires = _ttlSeconds != -1 ?
					DateTime.Now.ToUniversalTime() + TimeSpan.FromSeconds(_ttlSeconds) : DateTime.MaxValue;
			}


			internal FileInfo ValueStorage {
				get { return _valueStorage; }
			}

			internal DateTime Expires {
				get {
					lock (this)
						return _expires;
				}
				set {
					lock (this)
						_expires = value;
				}
			}

			internal bool IsAlive {
				get {
					lock (this)
						return this._expires == default(DateTime) || this._expires >= DateTime.Now.ToUniversalTime();
				}
			}

			internal byte[] Content {
				get {
					try {
						using (var stream = this.ValueStorage.Open(FileMode.Open, FileAccess.Read, FileShare.Read)) {
							var bytes = new byte[this.ValueStorage.Length];
							stream.Read(bytes, 0, bytes.Length);
							return bytes;
						}

					} catch {
						// Any read failure becomes a CacheException, which Request handles by
						// wiping the key and refetching.
						throw new CacheException();
					}
				}

				set {

					try {
						using (var stream = this.ValueStorage.Open(FileMode.Create, FileAccess.Write, FileShare.None)) {
							stream.Write(value, 0, value.Length);
						}

						// Refresh updates the cached Length used by ShrinkCache and the Content
						// getter.
						this.ValueStorage.Refresh();

					} catch {
						throw new CacheException();
					}
				}
			}
		}


	}
}
