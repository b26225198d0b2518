/*
 * Shows a dialog-styled screen asking the user to turn on location. The positive button opens the
 * system location settings and the activity finishes when that screen returns; the negative button
 * finishes it at once.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Brabebex.Services;

namespace Com.Brabebex {

    [Activity(Theme = "@style/BitsAlertDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden,
        Label = "@string/AppName"), IntentFilter(new String[] { Intent.ActionMain })]
    public class EnableLocationsActivity : Activity {

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.EnableLocationsDialog);

            Button turnOn = FindViewById<Button>(Resource.Id.EnableLocationsPositiveButton);
            turnOn.Click += (object sender, EventArgs args) =>
            {
                Intent gpsOptionsIntent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                // OnActivityResult ignores the request code and the result, so any return,
                // including backing out without changes, ends this activity.
                StartActivityForResult(gpsOptionsIntent, 1);
            };

            Button cancel = FindViewById<Button>(Resource.Id.EnableLocationsNegativeButton);
            cancel.Click += (object sender, EventArgs args) =>
            {
                Finish();
            };
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            Finish();
        }

        // Runs when a button finishes the activity and also when the settings screen covers it, so
        // ShowGpsDialog is switched off and committed in either case.
        protected override void OnPause() {
            base.OnPause();
            var appSettings = TinyIoC.TinyIoCContainer.Current.Resolve<ApplicationSettings>();
            appSettings.ShowGpsDialog = false;
            appSettings.Commit();
        }
    }
}
