using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Com.Brabebex.Shared.CrashManager {
	/// <summary>
	/// Keeps the trace of each unhandled exception on the device. At the next Register it offers to
	/// send the traces, with the device id, to the crash-report server, and removes them once sent or
	/// declined.
	/// </summary>
	public static class CrashManager {
		static string filesPath;
		static string deviceId;
		// the activity that shows the offer: the offer closes when it finishes
		static Activity offeredOn;
		static bool handling;

		public static void Register (Context context, string urlString, string appId) {
			Register (context, urlString, appId, null);
		}

		public static void Register (Context context, string urlString, string appId, CrashManagerListener listener) {
			filesPath = Path.Combine (context.FilesDir.AbsolutePath, "crashes");
			Directory.CreateDirectory (filesPath);
			if (!handling) {
				handling = true;
				AndroidEnvironment.UnhandledExceptionRaiser += (sender, e) => SaveException (e.Exception);
				AppDomain.CurrentDomain.UnhandledException += (sender, e) => SaveException ((Exception)e.ExceptionObject);
			}
			var traces = Directory.GetFiles (filesPath, "*.stacktrace");
			// no offer before the device id is known, so that a sent report carries it
			if (traces.Length == 0 || deviceId == null || offeredOn != null && !offeredOn.IsFinishing)
				return;
			listener = listener ?? new CrashManagerListener ();
			var url = urlString ?? context.Resources.GetString (Resource.String.ServerBaseApiAddress) + "crashes";
			if (listener.onCrashesFound ()) {
				SendTraces (url, appId, traces, listener);
				return;
			}
			offeredOn = context as Activity;
			new AlertDialog.Builder (context)
				.SetTitle (Resource.String.CrashDialogTitle)
				.SetMessage (Resource.String.CrashDialogMessage)
				.SetPositiveButton (Resource.String.CrashDialogPositiveButton, new ClickListener (() => {
					offeredOn = null;
					SendTraces (url, appId, traces, listener);
				}))
				.SetNegativeButton (Resource.String.CrashDialogNegativeButton, new ClickListener (() => {
					offeredOn = null;
					DeleteTraces (traces);
					listener.onUserDeniedCrashes ();
				}))
				.Create ()
				.Show ();
		}

		public static void AddDeviceId (string id) {
			deviceId = id;
		}

		static void SaveException (Exception exception) {
			var trace = "Date: " + DateTime.UtcNow.ToString ("u") + "\nDevice: " + deviceId + "\n\n" + exception;
			File.WriteAllText (Path.Combine (filesPath, Guid.NewGuid ().ToString ("N") + ".stacktrace"), trace);
		}

		static void SendTraces (string url, string appId, string[] traces, CrashManagerListener listener) {
			Task.Factory.StartNew (() => {
				try {
					foreach (var trace in traces) {
						using (var client = new WebClient ()) {
							client.UploadValues (url, new NameValueCollection {
								{ "raw", File.ReadAllText (trace) },
								{ "app_id", appId },
								{ "device_id", deviceId },
								{ "contact", listener.getContact () },
								{ "description", listener.getDescription () },
								{ "userID", listener.getUserID () }
							});
						}
						File.Delete (trace);
					}
					listener.onCrashesSent ();
				} catch (WebException) {
					listener.onCrashesNotSent ();
				}
			});
		}

		static void DeleteTraces (string[] traces) {
			foreach (var trace in traces)
				File.Delete (trace);
		}

		class ClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener {
			readonly Action action;

			public ClickListener (Action action) {
				this.action = action;
			}

			public void OnClick (IDialogInterface dialog, int which) {
				action ();
			}
		}
	}
}
