/*
 * Shows location.log from external storage, first creating it empty if it is absent. It then
 * appends a line for each significant location change reported while the activity lives.
 * FileLogger.AddLine writes to the same file, but the lines added here are only displayed, not
 * saved.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using Android.Widget;
using Brabebex.Connector;

namespace Com.Brabebex {
	[Activity(Theme = "@style/BitsAlertDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
	    ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden,
	    Label = "@string/AppName")]
	public class LocationLogActivity : Activity {

        private ILocationProvider locationProvider;
        private TextView logWindow;

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LocationLog);
            // The provider is optional; without one the screen shows only the file, and OnDestroy
            // has nothing to unsubscribe.
            if (TinyIoC.TinyIoCContainer.Current.TryResolve<ILocationProvider>(out locationProvider))
                locationProvider.OnSignificantLocationChange += PrintDeviceLocation;

			String file = Android.OS.Environment.ExternalStorageDirectory + "/location.log";
			logWindow = FindViewById<TextView>(Resource.Id.LocationLogEditText);

			if (!File.Exists(file)) {
				using (StreamWriter sw = File.CreateText(file)) {
					sw.Close();
				}
			}

			logWindow.Text += File.ReadAllText(file);
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            if (locationProvider != null) {
                locationProvider.OnSignificantLocationChange -= PrintDeviceLocation;
            }
        }

        private void PrintDeviceLocation(Location location) {
            // RunOnUiThread lets the callback arrive on any thread while the text view is still
            // changed on the UI thread.
            RunOnUiThread(() => {
                logWindow.Text += LogLine(location) + "\n";
            });
        }

        /// <summary>
        /// A position as the log shows it, the time of day it came.
        /// </summary>
        internal static String LogLine(Location location) {
            // Stamps the line with the local clock at formatting time and prints unpadded
            // components, so 9:05:03 appears as "9:5:3"; coordinates keep five decimals.
            DateTime now = System.DateTime.Now;
            return String.Format("Lat: {0:f5}, Lon: {1:f5}, Time: {2:d}:{3:d}:{4:d}", location.LatitudeDegrees, location.LongitudeDegrees, now.Hour, now.Minute, now.Second);
        }
	}
}
