// The host side of the Android stand-in: one headless device per process. It loads the app
// assembly, runs the UI thread (the main Looper), creates the [Application] class, starts
// activities and services, delivers broadcasts, keeps preferences, dialogs, toasts and
// notifications, and writes the device log. stubs/AndroidHost and the tests drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Host
{
	public sealed partial class Device
	{
		static readonly object _logLock = new object();

		readonly Dictionary<string, ISharedPreferences> _preferences = new Dictionary<string, ISharedPreferences>();
		readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> _receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
		readonly Dictionary<Type, Service> _services = new Dictionary<Type, Service>();
		Thread _uiThread;

		Device(Assembly app, string folder, string microphoneWav)
		{
			App = app;
			Folder = Path.GetFullPath(folder);
			MicrophoneWav = microphoneWav;
			Directory.CreateDirectory(Folder);
			Activities = new List<Activity>();
			Dialogs = new List<Dialog>();
			Toasts = new List<string>();
			StartedIntents = new List<Intent>();
		}

		public static Device Current { get; private set; }

		/// <summary>The app assembly, its folder holding Resources/.</summary>
		public Assembly App { get; private set; }

		/// <summary>The device's own folder: preferences, the log, the sdcard, the speaker's output.</summary>
		public string Folder { get; private set; }

		/// <summary>The WAV file the microphone reads.</summary>
		public string MicrophoneWav { get; private set; }

		public string PackageName
		{
			get { return App == null ? "device" : App.GetName().Name.ToLowerInvariant(); }
		}

		/// <summary>The device's ANDROID_ID: made at its first use, kept in the device folder.</summary>
		internal string AndroidId
		{
			get
			{
				var file = Path.Combine(Folder, "android_id");
				lock (_preferences)
				{
					if (!File.Exists(file))
						File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
					return File.ReadAllText(file);
				}
			}
		}

		public Application Application { get; private set; }

		internal Content.Res.Resources Resources { get; private set; }

		/// <summary>The activity stack, the top last.</summary>
		public List<Activity> Activities { get; private set; }

		/// <summary>Open dialogs, the top last.</summary>
		public List<Dialog> Dialogs { get; private set; }

		public List<string> Toasts { get; private set; }

		/// <summary>Intents that no activity of the app takes (a browser, e-mail, SMS, settings).</summary>
		public List<Intent> StartedIntents { get; private set; }

		/// <summary>The exception that ended the app, if one did.</summary>
		public Exception Crashed { get; private set; }

		public static string LogFile
		{
			get { return Current == null ? null : Path.Combine(Current.Folder, "log.txt"); }
		}

		public static void WriteLog(string line)
		{
			var text = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
			lock (_logLock)
			{
				if (Current == null)
					Console.Error.WriteLine(text);
				else
					File.AppendAllText(LogFile, text + System.Environment.NewLine);
			}
		}

		/// <summary>
		/// Loads the app into the stand-in: starts the UI thread, creates the application and starts the
		/// MainLauncher activity.
		/// </summary>
		public static Device Start(string appAssemblyPath, string folder, string microphoneWav)
		{
			if (Current != null)
				Current.Stop();
			var device = StartUiThread(new Device(Assembly.LoadFrom(appAssemblyPath), folder, microphoneWav));
			// the phone's location setting, when the device folder has one: the enabled providers' names
			var providers = Path.Combine(device.Folder, "location_providers");
			if (File.Exists(providers))
				SetLocationProviders(File.ReadAllText(providers).Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			device.Run(device.Launch);
			device.Idle();
			return device;
		}

		/// <summary>
		/// A device with no app, for tests of app parts that need only the phone (the microphone and
		/// speaker): the UI thread with the main Looper runs and Current is set; no application, no activity.
		/// </summary>
		public static Device StartHeadless(string folder, string microphoneWav)
		{
			if (Current != null)
				Current.Stop();
			return StartUiThread(new Device(null, folder, microphoneWav));
		}

		static Device StartUiThread(Device device)
		{
			Current = device;
			var ready = new ManualResetEventSlim();
			device._uiThread = new Thread(() =>
			{
				Looper.PrepareMainLooper();
				ready.Set();
				Looper.Loop();
			}) { IsBackground = true, Name = "main" };
			device._uiThread.Start();
			ready.Wait();
			return device;
		}

		void Launch()
		{
			Resources = new Content.Res.Resources(App, Path.Combine(Path.GetDirectoryName(App.Location), "Resources"));
			var applicationType = App.GetTypes().FirstOrDefault(x => x.GetCustomAttributes(typeof(ApplicationAttribute), false).Any()) ?? typeof(Application);
			Application = (Application)(applicationType.GetConstructor(new[] { typeof(IntPtr), typeof(Runtime.JniHandleOwnership) }) != null
				? Activator.CreateInstance(applicationType, IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer)
				: Activator.CreateInstance(applicationType));
			Application.OnCreate();
			var launcher = App.GetTypes().First(x => x.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
			StartActivity(Application, new Intent(Intent.ActionMain).SetClass(Application, launcher), -1);
		}

		/// <summary>
		/// Ends the app: the UI thread's looper quits; nothing of the app runs after.
		/// </summary>
		public void Stop()
		{
			if (Looper.MainLooper != null)
				Looper.MainLooper.Quit();
			if (_uiThread != null)
				_uiThread.Join(5000);
			if (Current == this)
				Current = null;
		}

		/// <summary>
		/// An exception that reached the UI thread's loop ends the app, as on a phone, unless the app's
		/// handler takes it.
		/// </summary>
		internal void Crash(Exception e)
		{
			var handled = Runtime.AndroidEnvironment.RaiseUnhandled(e);
			WriteLog("E/AndroidRuntime: " + (handled ? "handled" : "FATAL") + " EXCEPTION: main" + System.Environment.NewLine + e);
			if (handled)
				return;
			Crashed = e;
			Looper.MainLooper.Quit();
		}

		/// <summary>
		/// Runs an action on the UI thread and waits for it; its exception comes back here.
		/// </summary>
		public void Run(Action action)
		{
			Run<object>(() => { action(); return null; });
		}

		public T Run<T>(Func<T> function)
		{
			if (Thread.CurrentThread == _uiThread)
				return function();
			if (Crashed != null)
				throw new InvalidOperationException("The app has crashed", Crashed);
			var result = default(T);
			Exception error = null;
			var done = new ManualResetEventSlim();
			Looper.MainLooper.Post(() =>
			{
				try { result = function(); }
				catch (Exception e) { error = e; }
				finally { done.Set(); }
			}, 0, null);
			if (!done.Wait(60000))
				throw new TimeoutException("The UI thread did not answer");
			if (error != null)
				throw new TargetInvocationException(error);
			return result;
		}

		/// <summary>
		/// Waits until the UI thread has nothing due (or two seconds pass).
		/// </summary>
		public void Idle()
		{
			for (var i = 0; i < 200 && Crashed == null; i++)
			{
				try
				{
					Run(() => { });
				}
				catch (TimeoutException)
				{
					return;
				}
				if (Looper.MainLooper.IsIdle)
					return;
				Thread.Sleep(10);
			}
		}

		internal static Java.Lang.Object GetSystemService(Context context, string name)
		{
			switch (name)
			{
				case Context.LocationService:
					return new Locations.LocationManager();
				case Context.NotificationService:
					return new NotificationManager();
				case Context.InputMethodService:
					return new Views.InputMethods.InputMethodManager();
				case Context.LayoutInflaterService:
					return new Views.LayoutInflater(context);
			}
			return null;
		}

		/// <summary>The host's location providers: which are enabled (all three at first).</summary>
		public static void SetLocationProviders(params string[] providers)
		{
			Locations.LocationManager.SetEnabled(providers);
		}

		/// <summary>The host's position: each enabled provider reports it to its listeners.</summary>
		public static void SetLocation(double latitude, double longitude)
		{
			Locations.LocationManager.Deliver(latitude, longitude);
		}

		internal ISharedPreferences GetSharedPreferences(string name)
		{
			lock (_preferences)
			{
				ISharedPreferences preferences;
				if (!_preferences.TryGetValue(name, out preferences))
					_preferences[name] = preferences = new SharedPreferences(Path.Combine(Folder, "shared_prefs", name + ".xml"));
				return preferences;
			}
		}

		internal void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (_receivers)
				_receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
		}

		internal void UnregisterReceiver(BroadcastReceiver receiver)
		{
			lock (_receivers)
				_receivers.RemoveAll(x => x.Key == receiver);
		}

		internal void SendBroadcast(Context context, Intent intent)
		{
			List<BroadcastReceiver> receivers;
			lock (_receivers)
				receivers = _receivers.Where(x => x.Value.HasAction(intent.Action)).Select(x => x.Key).ToList();
			foreach (var receiver in receivers)
			{
				var target = receiver;
				Looper.MainLooper.Post(() => target.OnReceive(Application, intent), 0, null);
			}
		}

		internal void StartService(Context context, Intent intent)
		{
			var type = intent.Component;
			if (type == null)
				return;
			Looper.MainLooper.Post(() =>
			{
				Service service;
				lock (_services)
				{
					if (!_services.TryGetValue(type, out service))
					{
						_services[type] = service = (Service)Activator.CreateInstance(type);
						service.OnCreate();
					}
				}
				service.OnStartCommand(intent, 0, 1);
			}, 0, null);
		}
	}
}
