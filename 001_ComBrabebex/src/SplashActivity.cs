/*
 * Runs the launcher screen. It starts the app's service, asks the session for public chats, and
 * stores the first chat that is not private on the application. It then opens the main screen, or
 * the tutorial if that is not yet completed, and finishes itself. A REST failure in either async
 * step shows a no-connection dialog that closes the splash screen. Any other failure, or finding
 * no usable chat, logs a message and closes it. Pressing Back stops the service, and the
 * continuation checks IsFinishing before it opens anything.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using Com.Brabebex.Gui;
using Com.Brabebex.Shared;
using Brabebex.Connector;
using Brabebex.Connector.Client.Model;

using TinyIoC;

using Brabebex.Services;
using Com.Brabebex.Shared.CrashManager;

namespace Com.Brabebex
{
	[Activity (MainLauncher = true, Label = "@string/AppName", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait, Theme="@android:style/Theme.NoTitleBar")]			
	public class SplashActivity : FragmentActivity
	{
		private static string Tag = "SplashActivity";
	
		public static string FromSplash = "FromSplash";
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			CrashManager.Register(this, null, Constants.APP_ID);
			
			View view = LayoutInflater.Inflate(Resource.Layout.Splash, null);
			SetContentView(view);
			
			var app = (BrabebexApplication)Application;
			// The continuation is not marshalled to the UI thread, so the dialog is posted with
			// RunOnUiThread.
			app.StartServiceAsync().ContinueWith(task => {
				if (task.Exception != null)
				{
					// task.Exception is an AggregateException, so the real cause is taken from its
					// InnerException.
					if (task.Exception.InnerException is RestApiException)
					{
						RunOnUiThread(() => {
							Utils.ShowNoConnectionDialog(this, (type, position) => {
								Finish();
							});
						});
					}
					else
					{
						Console.WriteLine("SplashActivity: StartServiceAsync: "+task.Exception);
						Finish();
					}
					return;
				}
				
				Session session = app.BrabebexSession;
				CrashManager.AddDeviceId(session.DeviceID);
				session.QueryAvailableChatsAsync(Chat.Type.Public).ContinueWith(channelsTask => {
					 if (channelsTask.Exception != null)
					 {
						if (channelsTask.Exception.InnerException is RestApiException)
						{
							 RunOnUiThread(() => {
								Utils.ShowNoConnectionDialog(this, (type, position) => {
										Finish();
									});
							 });
						}
						else
						{
							Console.WriteLine("SplashActivity: QueryAvailableChatsAsync: "+channelsTask.Exception);
							Finish();
						}
						return;
					 }
					
					// A null or empty result ends startup without any dialog.
					if (channelsTask.Result == null || channelsTask.Result.Count() == 0)
					{
						Console.WriteLine("SplashActivity: No channels found");
						Finish();
						return;
					}
					 
					Chat chat = null;
					// Takes the first chat whose type is not Private, even though only public
					// chats were requested.
					foreach (var channel in channelsTask.Result)
					{
						if (channel.ChatType != Chat.Type.Private)
						{
							chat = channel;
							break;
						}
					}
					
					if (chat == null)
					{
						Console.WriteLine("SplashActivity: No public channels found");
						Finish ();
						return;
					}
					 
					// Back has closed startup meanwhile: nothing is opened, and the service, which
					// StartService may have started again after Back stopped it, is stopped.
					if (IsFinishing)
					{
						app.StopService ();
						return;
					}
					app.BrabebexChat = chat;
					 
					Intent intent = new Intent();
					var settings = TinyIoCContainer.Current.Resolve<TutorialSettings>();
					if (settings.TutorialCompleted)
					{
						intent.SetClass(this, typeof(MainActivity));
						// The launch extras are copied with FromSplash added only when the launch
						// intent carried extras. Without extras, MainActivity receives none.
						if (this.Intent.Extras != null) {
							var extras = new Bundle (this.Intent.Extras);
							extras.PutBoolean (FromSplash, true);
							intent.PutExtras (extras);
						}
					}
					else
					{
						intent.SetClass(this, typeof(TutorialActivity));
					}
					
					StartActivity(intent);
					// Asked once, above the next screen, while no provider gives positions.
					var locationManager = (LocationManager)GetSystemService(LocationService);
					if (TinyIoCContainer.Current.Resolve<ApplicationSettings>().ShowGpsDialog
						&& !locationManager.IsProviderEnabled(LocationManager.GpsProvider) && !locationManager.IsProviderEnabled(LocationManager.NetworkProvider))
					{
						StartActivity(new Intent().SetClass(this, typeof(EnableLocationsActivity)));
					}
					Finish ();
							
				});
			});
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
			
			CrashManager.Register(this, null, Constants.APP_ID);
		}

		public override bool OnKeyDown (Keycode keyCode, KeyEvent ev)
		{
			var result =  base.OnKeyDown (keyCode, ev);
			
			// The base call runs first and its result is returned unchanged. Back also stops the
			// service, which the continuation in OnCreate then sees through IsFinishing.
			if (keyCode == Keycode.Back)
			{
				BrabebexApplication app = (BrabebexApplication)Application;
				app.StopService ();
			}
			
			return result;
		}
		
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			
			// Releases the splash view's drawables when the activity is destroyed.
			Utils.UnbindDrawables (FindViewById<ViewGroup>(Resource.Id.SplashRootView));
			System.GC.Collect ();
		}
	}
}
