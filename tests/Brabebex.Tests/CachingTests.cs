using System;
using System.IO;
using System.Linq;
using System.Threading;
using Brabebex.Caching;
using Xunit;

namespace Brabebex.Tests
{
	public class CachingTests : IDisposable
	{
		readonly string _folder = Path.Combine(Path.GetTempPath(), "brabebex-tests-" + Guid.NewGuid().ToString("N"));

		public void Dispose()
		{
			try { Directory.Delete(_folder, true); } catch (IOException) { }
		}

		PersistentCache NewCache(int contentVersion = 0x10000, long maxSize = -1)
		{
			return new PersistentCache(contentVersion, _folder, "queries", -1, maxSize, 100);
		}

		static byte[] Bytes(string text)
		{
			return System.Text.Encoding.UTF8.GetBytes(text);
		}

		static bool WaitFor(Func<bool> condition)
		{
			for (var i = 0; i < 100; i++) {
				if (condition())
					return true;
				Thread.Sleep(50);
			}
			return false;
		}

		[Fact]
		public void PersistentCacheFetchesOnMissServesHitAndRefreshesAfterInvalidate()
		{
			var cache = NewCache();
			var fetches = 0;
			Func<string, byte[]> fetch = key => { fetches++; return Bytes(key + fetches); };
			Func<string, byte[], byte[]> update = (key, old) => Bytes("updated");

			Assert.Equal("a1", System.Text.Encoding.UTF8.GetString(cache.Request("a", fetch, update)));
			Assert.Equal("a1", System.Text.Encoding.UTF8.GetString(cache.Request("a", fetch, update)));
			Assert.Equal(1, fetches);

			cache.Invalidate("a");
			Assert.Equal("updated", System.Text.Encoding.UTF8.GetString(cache.Request("a", fetch, update)));
			byte[] stored;
			Assert.True(cache.TryGet("a", out stored));
			Assert.Equal("updated", System.Text.Encoding.UTF8.GetString(stored));

			cache.Put("a", Bytes("put"));
			Assert.True(cache.TryGet("a", out stored));
			Assert.Equal("put", System.Text.Encoding.UTF8.GetString(stored));
		}

		[Fact]
		public void PersistentCacheKeepsEntriesOnDiskUntilTheContentVersionChanges()
		{
			NewCache(0x10000).Put("channels/public", Bytes("[]"));

			byte[] stored = null;
			Assert.True(WaitFor(() => NewCache(0x10001).TryGet("channels/public", out stored)));
			Assert.Equal("[]", System.Text.Encoding.UTF8.GetString(stored));

			Assert.False(NewCache(0x20000).TryGet("channels/public", out stored));
			Assert.False(NewCache(0x10000).TryGet("channels/public", out stored));
		}

		[Fact]
		public void PersistentCacheSavesItsIndexPastALostValueFile()
		{
			NewCache().Put("a", Bytes("1"));
			byte[] stored = null;
			Assert.True(WaitFor(() => NewCache().TryGet("a", out stored)));
			File.Delete(Path.Combine(_folder, "queries", "a", "value"));

			NewCache().Put("b", Bytes("2"));
			Assert.True(WaitFor(() => NewCache().TryGet("b", out stored)));
		}

		[Fact]
		public void PersistentCacheEvictsPastItsSizeLimit()
		{
			var cache = NewCache(maxSize: 10);
			foreach (var key in new[] { "a", "b", "c" })
				cache.Put(key, Bytes("12345678"));

			byte[] stored;
			Assert.True(WaitFor(() => new[] { "a", "b", "c" }.Count(key => cache.TryGet(key, out stored)) == 2));
		}

		[Fact]
		public void WeakCacheServesAHeldItemWithoutFetchingAgain()
		{
			var cache = new WeakCache<string, object>();
			var item = new object();

			Assert.Same(item, cache.Request("k", key => item));
			Assert.Same(item, cache.Request("k", key => { throw new InvalidOperationException(); }));

			var marker = new object();
			var asyncCache = new WeakCache<string, object>(marker, 5);
			var fetched = new ManualResetEvent(false);
			Assert.Same(marker, asyncCache.RequestAsync("k", key => item, (key, value) => fetched.Set()));
			Assert.True(fetched.WaitOne(5000));
			Assert.Same(item, asyncCache.Request("k", key => new object()));

			var failed = new ManualResetEvent(false);
			asyncCache.RequestAsync("f", key => { throw new InvalidOperationException(); }, null, (key, value, e) => failed.Set());
			Assert.True(failed.WaitOne(5000));
			fetched.Reset();
			asyncCache.RequestAsync("f", key => item, (key, value) => fetched.Set());
			Assert.True(fetched.WaitOne(5000));

			var release = new ManualResetEvent(false);
			asyncCache.RequestAsync("p", key => { release.WaitOne(); return new object(); });
			Assert.Same(item, asyncCache.Request("p", key => item));
			release.Set();

			var javaItem = new Java.Lang.Object();
			var javaCache = new WeakCache<string, Java.Lang.Object>();
			javaCache.Request("k", key => javaItem);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Assert.Same(javaItem, javaCache.Request("k", key => { throw new InvalidOperationException(); }));
		}

		[Fact]
		public void LRUListKeepsTheMostRecentlyTouchedItems()
		{
			var list = new LRUList<string>(2);
			list.Touch("a");
			list.Touch("b");
			list.Touch("a");
			list.Touch("c");

			Assert.Equal(new[] { "c", "a" }, list.ToArray());
		}
	}
}
