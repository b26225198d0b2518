// Stand-in for Android.OS.Looper and Handler: a message queue per thread. The main looper runs the
// UI thread, with a SynchronizationContext that posts to it.
using System;
using System.Collections.Generic;
using System.Threading;
using Java.Lang;

namespace Android.OS
{
	public sealed class Looper : Java.Lang.Object
	{
		sealed class Message
		{
			public long Due;
			public long Sequence;
			public Action Action;
			public object Token;
		}

		[ThreadStatic]
		static Looper _current;
		static Looper _main;

		readonly List<Message> _queue = new List<Message>();
		long _sequence;
		bool _quit;

		Looper()
		{
			Thread = System.Threading.Thread.CurrentThread;
		}

		internal System.Threading.Thread Thread { get; private set; }

		public static Looper MainLooper
		{
			get { return _main; }
		}

		public static void Prepare()
		{
			if (_current != null)
				throw new RuntimeException("Only one Looper may be created per thread");
			_current = new Looper();
		}

		internal static void PrepareMainLooper()
		{
			Prepare();
			_main = _current;
			SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext());
		}

		public static Looper MyLooper()
		{
			return _current;
		}

		public static void Loop()
		{
			var looper = _current;
			if (looper == null)
				throw new RuntimeException("No Looper; Looper.Prepare() wasn't called on this thread.");
			Action action;
			while ((action = looper.Next()) != null)
				looper.Dispatch(action);
		}

		void Dispatch(Action action)
		{
			try
			{
				action();
			}
			catch (System.Exception e)
			{
				if (this != _main)
					throw;
				Host.Device.Current.Crash(e);
			}
		}

		public void Quit()
		{
			lock (_queue)
			{
				_quit = true;
				Monitor.PulseAll(_queue);
			}
		}

		internal static long Now
		{
			get { return SystemClock.UptimeMillis(); }
		}

		internal void Post(Action action, long delayMillis, object token)
		{
			lock (_queue)
			{
				var message = new Message { Due = Now + System.Math.Max(0, delayMillis), Sequence = ++_sequence, Action = action, Token = token };
				var at = _queue.FindIndex(x => x.Due > message.Due);
				_queue.Insert(at < 0 ? _queue.Count : at, message);
				Monitor.PulseAll(_queue);
			}
		}

		internal void Remove(object token)
		{
			lock (_queue)
				_queue.RemoveAll(x => token == null || Equals(x.Token, token));
		}

		/// <summary>
		/// True when nothing is due now; the host waits for this before it reads the screen.
		/// </summary>
		internal bool IsIdle
		{
			get
			{
				lock (_queue)
					return _queue.Count == 0 || _queue[0].Due > Now;
			}
		}

		Action Next()
		{
			lock (_queue)
			{
				while (true)
				{
					if (_quit)
						return null;
					if (_queue.Count > 0)
					{
						var wait = _queue[0].Due - Now;
						if (wait <= 0)
						{
							var message = _queue[0];
							_queue.RemoveAt(0);
							return message.Action;
						}
						Monitor.Wait(_queue, (int)System.Math.Min(wait, int.MaxValue));
					}
					else
					{
						Monitor.Wait(_queue);
					}
				}
			}
		}
	}

	/// <summary>
	/// The UI thread's context: it posts to the main looper of the device now running, so what an app
	/// captured stays on the UI thread after the host starts the device anew.
	/// </summary>
	sealed class LooperSynchronizationContext : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state)
		{
			Looper.MainLooper.Post(() => d(state), 0, null);
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			if (System.Threading.Thread.CurrentThread == Looper.MainLooper.Thread)
			{
				d(state);
				return;
			}
			using (var done = new ManualResetEventSlim())
			{
				Looper.MainLooper.Post(() => { try { d(state); } finally { done.Set(); } }, 0, null);
				done.Wait();
			}
		}

		public override SynchronizationContext CreateCopy()
		{
			return this;
		}
	}

	public class Handler : Java.Lang.Object
	{
		readonly Looper _looper;

		public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
		{
		}

		public Handler(Looper looper)
		{
			_looper = looper;
		}

		public Looper Looper
		{
			get { return _looper; }
		}

		public bool Post(Action action)
		{
			return PostDelayed(action, 0);
		}

		public bool Post(IRunnable runnable)
		{
			return PostDelayed(runnable, 0);
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			_looper.Post(action, delayMillis, action);
			return true;
		}

		public bool PostDelayed(IRunnable runnable, long delayMillis)
		{
			_looper.Post(runnable.Run, delayMillis, runnable);
			return true;
		}

		public void RemoveCallbacks(IRunnable runnable)
		{
			_looper.Remove(runnable);
		}

		public void RemoveCallbacks(Action action)
		{
			_looper.Remove(action);
		}
	}

	public static class SystemClock
	{
		static readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();

		public static long UptimeMillis()
		{
			return _clock.ElapsedMilliseconds;
		}
	}
}
