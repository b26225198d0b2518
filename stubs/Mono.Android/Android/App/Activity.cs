// Stand-in for Android.App's Application, Activity, Service and the component attributes. The
// activity stack and its lifecycle are driven by Android.Host.Device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public string Label { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public LaunchMode LaunchMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; private set; }
		public string[] Categories { get; set; }
		public string DataScheme { get; set; }
		public string DataHost { get; set; }

		internal bool Matches(Intent intent)
		{
			return Actions.Contains(intent.Action)
				&& (DataScheme == null || (intent.Data != null && intent.Data.Scheme == DataScheme))
				&& (DataHost == null || (intent.Data != null && intent.Data.Host == DataHost));
		}
	}

	public class Application : Context
	{
		public Application()
		{
		}

		public Application(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual void OnCreate()
		{
		}

		public virtual void OnTerminate()
		{
		}

		public virtual void OnLowMemory()
		{
		}
	}

	public class Activity : Context
	{
		internal enum State { Initialized, Created, Started, Resumed, Destroyed }

		internal State LifecycleState;
		internal Activity ResultTo;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;
		bool _backTracking;
		Window _window;

		public Intent Intent { get; set; }

		public Application Application
		{
			get { return Device.Current.Application; }
		}

		public bool IsFinishing { get; internal set; }

		public virtual LayoutInflater LayoutInflater
		{
			get { return new LayoutInflater(this); }
		}

		public Window Window
		{
			get { return _window ?? (_window = new Window(this)); }
		}

		/// <summary>The root of the activity's view tree.</summary>
		public View ContentView
		{
			get { return Window.Content; }
		}

		public View CurrentFocus
		{
			get { return Window.Content == null ? null : Window.Content.FindFocus(); }
		}

		public void SetContentView(int layoutResID)
		{
			SetContentView(LayoutInflater.Inflate(layoutResID, null));
		}

		public virtual void SetContentView(View view)
		{
			Window.SetContent(view);
		}

		public View FindViewById(int id)
		{
			return Window.Content == null ? null : Window.Content.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void RunOnUiThread(Action action)
		{
			if (Thread.CurrentThread == Looper.MainLooper.Thread)
				action();
			else
				Looper.MainLooper.Post(action, 0, null);
		}

		public void StartActivityForResult(Intent intent, int requestCode)
		{
			Device.Current.StartActivity(this, intent, requestCode);
		}

		public void SetResult(Result resultCode)
		{
			ResultCode = resultCode;
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public virtual void Finish()
		{
			Device.Current.Finish(this);
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnNewIntent(Intent intent) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

		public virtual void OnLowMemory()
		{
		}

		/// <summary>
		/// Back starts tracking the key, so that OnKeyUp goes back; other keys are not handled.
		/// </summary>
		public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode != Keycode.Back)
				return false;
			_backTracking = true;
			return true;
		}

		public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e)
		{
			if (keyCode != Keycode.Back || !_backTracking)
				return false;
			_backTracking = false;
			OnBackPressed();
			return true;
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		internal void DispatchKey(Keycode keyCode)
		{
			_backTracking = false;
			OnKeyDown(keyCode, new KeyEvent(KeyEventActions.Down, keyCode));
			OnKeyUp(keyCode, new KeyEvent(KeyEventActions.Up, keyCode));
		}

		internal void PerformCreate() { LifecycleState = State.Created; OnCreate(null); }
		internal void PerformStart() { LifecycleState = State.Started; OnStart(); }
		internal void PerformRestart() { OnRestart(); }
		internal void PerformResume() { LifecycleState = State.Resumed; OnResume(); }
		internal void PerformPause() { LifecycleState = State.Started; OnPause(); }
		internal void PerformStop() { LifecycleState = State.Created; OnStop(); }
		internal void PerformDestroy()
		{
			LifecycleState = State.Destroyed;
			OnDestroy();
			// as on Android, the activity's dialogs close with its window
			lock (Device.Current.Dialogs)
				Device.Current.Dialogs.RemoveAll(x => x.Context == this);
		}

		internal void PerformNewIntent(Intent intent) { OnNewIntent(intent); }
		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }
	}

	public abstract class Service : Context
	{
		public virtual void OnCreate()
		{
		}

		public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			return StartCommandResult.NotSticky;
		}

		public virtual void OnDestroy()
		{
		}
	}

	public enum StartCommandResult
	{
		NotSticky = 2
	}

	[Flags]
	public enum StartCommandFlags
	{
		None = 0
	}

	/// <summary>
	/// Handles each intent on a worker thread, one at a time.
	/// </summary>
	public abstract class IntentService : Service
	{
		readonly object _lock = new object();
		readonly Queue<Intent> _intents = new Queue<Intent>();
		bool _working;

		protected IntentService()
		{
		}

		protected IntentService(string name)
		{
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			lock (_lock)
			{
				_intents.Enqueue(intent);
				if (_working)
					return StartCommandResult.NotSticky;
				_working = true;
			}
			new Thread(Work) { IsBackground = true, Name = GetType().Name }.Start();
			return StartCommandResult.NotSticky;
		}

		void Work()
		{
			while (true)
			{
				Intent intent;
				lock (_lock)
				{
					if (_intents.Count == 0)
					{
						_working = false;
						return;
					}
					intent = _intents.Dequeue();
				}
				try
				{
					OnHandleIntent(intent);
				}
				catch (Exception e)
				{
					Util.Log.Error(GetType().Name, e.ToString());
				}
			}
		}

		protected abstract void OnHandleIntent(Intent intent);
	}
}

namespace Android.Host
{
	public sealed partial class Device
	{
		public Activity TopActivity
		{
			get { return Activities.LastOrDefault(x => !x.IsFinishing); }
		}

		/// <summary>
		/// Starts the activity that the intent names or whose [IntentFilter] takes it, after the current
		/// message, as Android does. Intents that no activity takes are recorded in StartedIntents; an image
		/// picker's (GET_CONTENT or PICK of image/*) then comes back with PickedFile.
		/// </summary>
		internal void StartActivity(Context from, Intent intent, int requestCode)
		{
			var type = intent.Component ?? App.GetTypes().FirstOrDefault(x => typeof(Activity).IsAssignableFrom(x)
				&& x.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(f => f.Matches(intent)));
			if (type == null || !typeof(Activity).IsAssignableFrom(type))
			{
				WriteLog("I/ActivityManager: START " + intent + " (no activity of the app)");
				lock (StartedIntents)
					StartedIntents.Add(intent);
				if (requestCode >= 0 && from is Activity && intent.Type == "image/*"
					&& (intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick))
					Looper.MainLooper.Post(() => PickImage((Activity)from, requestCode), 0, null);
				return;
			}
			Looper.MainLooper.Post(() => Launch(from as Activity, type, intent, requestCode), 0, null);
		}

		/// <summary>The image file the phone's picker hands back (the host names it); null cancels the picker.</summary>
		public string PickedFile { get; set; }

		void PickImage(Activity to, int requestCode)
		{
			var file = PickedFile;
			var data = file == null ? null : new Intent { Data = Net.Uri.FromFile(new Java.IO.File(file)) };
			WriteLog("I/ActivityManager: the picker hands back " + (file ?? "nothing"));
			to.PerformActivityResult(requestCode, file == null ? Result.Canceled : Result.Ok, data);
		}

		void Launch(Activity from, Type type, Intent intent, int requestCode)
		{
			WriteLog("I/ActivityManager: START " + intent);
			var attribute = type.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault();
			var previous = TopActivity;
			if (attribute != null && attribute.LaunchMode == LaunchMode.SingleTask)
			{
				var existing = Activities.FirstOrDefault(x => x.GetType() == type && !x.IsFinishing);
				if (existing != null)
				{
					foreach (var above in Activities.Skip(Activities.IndexOf(existing) + 1).ToList())
						Destroy(above);
					if (existing.LifecycleState == Activity.State.Resumed)
						existing.PerformPause();
					existing.PerformNewIntent(intent);
					Resume(existing);
					return;
				}
			}

			var activity = (Activity)Activator.CreateInstance(type);
			activity.Intent = intent;
			activity.ResultTo = requestCode >= 0 ? from : null;
			activity.RequestCode = requestCode;
			if (previous != null && previous.LifecycleState == Activity.State.Resumed)
				previous.PerformPause();
			Activities.Add(activity);
			activity.PerformCreate();
			if (activity.IsFinishing)
			{
				Activities.Remove(activity);
				activity.PerformDestroy();
				if (previous != null)
					Resume(previous);
				return;
			}
			activity.PerformStart();
			activity.PerformResume();
			if (previous != null && previous.LifecycleState != Activity.State.Destroyed)
			{
				previous.PerformStop();
				if ((previous.Intent.Flags & ActivityFlags.NoHistory) != 0)
					Destroy(previous);
			}
		}

		void Resume(Activity activity)
		{
			if (activity.LifecycleState == Activity.State.Created)
			{
				activity.PerformRestart();
				activity.PerformStart();
			}
			if (activity.LifecycleState != Activity.State.Resumed)
				activity.PerformResume();
		}

		void Destroy(Activity activity)
		{
			if (activity.LifecycleState == Activity.State.Resumed)
				activity.PerformPause();
			if (activity.LifecycleState == Activity.State.Started)
				activity.PerformStop();
			Activities.Remove(activity);
			if (activity.LifecycleState != Activity.State.Destroyed)
				activity.PerformDestroy();
		}

		/// <summary>
		/// Finishes the activity after the current message; the one below comes back with the result.
		/// </summary>
		internal void Finish(Activity activity)
		{
			if (activity.IsFinishing)
				return;
			activity.IsFinishing = true;
			if (activity.LifecycleState == Activity.State.Initialized || activity.LifecycleState == Activity.State.Created && !Activities.Contains(activity))
				return;
			Looper.MainLooper.Post(() =>
			{
				if (!Activities.Contains(activity))
					return;
				var wasTop = Activities.LastOrDefault() == activity;
				if (activity.LifecycleState == Activity.State.Resumed)
					activity.PerformPause();
				Activities.Remove(activity);
				var next = Activities.LastOrDefault();
				if (wasTop && next != null)
				{
					if (activity.ResultTo == next)
						next.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
					Resume(next);
				}
				if (activity.LifecycleState == Activity.State.Started)
					activity.PerformStop();
				activity.PerformDestroy();
				if (Activities.Count == 0)
					WriteLog("I/ActivityManager: the app has no activity left");
			}, 0, null);
		}
	}
}
