// Stand-in for the GCM client helpers' GCMRegistrar (Com.Brabebex.Push.Gcm, a C# port of Google's
// client library), talking to the push service that stubs/BrabebexServer hosts. The device finds the
// service through the app's string resource PushServiceAddress. Registering gets a registration id,
// kept in the app's shared preferences, and while the process runs, the messages sent to that id are
// fetched and handed to the app's GCMBaseIntentService.
using System;
using System.IO;
using System.Json;
using System.Linq;
using System.Net;
using System.Threading;
using Android.Content;
using Android.Host;
using Android.Util;

namespace Com.Brabebex.Push.Gcm
{
	public static class GCMRegistrar
	{
		internal const string RegistrationAction = "com.google.android.c2dm.intent.REGISTRATION";
		internal const string MessageAction = "com.google.android.c2dm.intent.RECEIVE";
		internal const string ServiceNotAvailable = "SERVICE_NOT_AVAILABLE";
		const string Tag = "GCMRegistrar";
		const string Preferences = "com.google.android.gcm";
		const string RegistrationIdKey = "regId";
		const string NextMessageKey = "nextMessage";

		static readonly object _lock = new object();
		static Device _receiving;

		/// <summary>
		/// A device without the push service setting can't use GCM.
		/// </summary>
		public static void CheckDevice(Context context)
		{
			Address(context);
		}

		/// <summary>
		/// The app must have a [Service] that derives from GCMBaseIntentService.
		/// </summary>
		public static void CheckManifest(Context context)
		{
			ServiceType(context);
		}

		/// <summary>
		/// The stored registration id, or "" when the app has none; with one, its messages are received.
		/// </summary>
		public static string GetRegistrationId(Context context)
		{
			var id = Prefs(context).GetString(RegistrationIdKey, "");
			if (id != "")
				Receive(context);
			return id;
		}

		/// <summary>
		/// Asks the push service for a registration id on a background thread, stores it and starts the
		/// app's GCMBaseIntentService with the result (the id, or an error).
		/// </summary>
		public static void Register(Context context, params string[] senderIds)
		{
			var address = Address(context);
			var service = ServiceType(context);
			var device = Device.Current;
			new Thread(() =>
			{
				var intent = new Intent(context, service).SetAction(RegistrationAction);
				try
				{
					var id = Request("POST", address + "push/registrations?sender=" + Uri.EscapeDataString(string.Join(",", senderIds)));
					Prefs(context).Edit().PutString(RegistrationIdKey, id).PutInt(NextMessageKey, 0).Commit();
					intent.PutExtra("registration_id", id);
					Receive(context);
				}
				catch (Exception e)
				{
					var reply = e is WebException ? ((WebException)e).Response as HttpWebResponse : null;
					intent.PutExtra("error", reply == null ? ServiceNotAvailable : new StreamReader(reply.GetResponseStream()).ReadToEnd());
				}
				if (Device.Current == device)
					context.StartService(intent);
			}) { IsBackground = true, Name = Tag }.Start();
		}

		/// <summary>
		/// Fetches the messages sent to the stored registration id, once a device, on a background
		/// thread that ends with the device.
		/// </summary>
		static void Receive(Context context)
		{
			var device = Device.Current;
			lock (_lock)
			{
				if (_receiving == device)
					return;
				_receiving = device;
			}
			var address = Address(context);
			var service = ServiceType(context);
			new Thread(() =>
			{
				var prefs = Prefs(context);
				while (Device.Current == device)
				{
					try
					{
						var id = prefs.GetString(RegistrationIdKey, "");
						var next = prefs.GetInt(NextMessageKey, 0);
						var reply = JsonValue.Parse(Request("GET", address + "push/" + Uri.EscapeDataString(id) + "?from=" + next));
						if (Device.Current != device)
							break;
						foreach (JsonObject message in reply["messages"])
						{
							var intent = new Intent(context, service).SetAction(MessageAction);
							foreach (var extra in message)
								intent.PutExtra(extra.Key, extra.Value == null ? null : (string)extra.Value);
							context.StartService(intent);
						}
						prefs.Edit().PutInt(NextMessageKey, (int)reply["next"]).Commit();
					}
					catch (Exception e)
					{
						Log.Warn(Tag, "Receiving push messages: " + e.Message);
						Thread.Sleep(3000);
					}
				}
			}) { IsBackground = true, Name = Tag + " messages" }.Start();
		}

		static string Request(string method, string url)
		{
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method;
			request.Proxy = null;
			request.Timeout = 60000;
			// the push service's connections are the phone's own, apart from the app's
			request.ConnectionGroupName = Tag;
			if (method == "POST")
				request.ContentLength = 0;
			using (var response = request.GetResponse())
			using (var reader = new StreamReader(response.GetResponseStream()))
				return reader.ReadToEnd();
		}

		static string Address(Context context)
		{
			var id = context.Resources.GetIdentifier("PushServiceAddress", "string", context.PackageName);
			if (id == 0)
				throw new InvalidOperationException("This device has no push service: the app has no string resource PushServiceAddress");
			return context.Resources.GetString(id).TrimEnd('/') + "/";
		}

		static Type ServiceType(Context context)
		{
			var type = context.ApplicationContext.GetType().Assembly.GetTypes().FirstOrDefault(x => typeof(GCMBaseIntentService).IsAssignableFrom(x)
				&& !x.IsAbstract && x.GetCustomAttributes(typeof(Android.App.ServiceAttribute), false).Any());
			if (type == null)
				throw new InvalidOperationException("The app has no [Service] deriving from GCMBaseIntentService");
			return type;
		}

		static ISharedPreferences Prefs(Context context)
		{
			return context.GetSharedPreferences(Preferences, FileCreationMode.Private);
		}
	}
}
