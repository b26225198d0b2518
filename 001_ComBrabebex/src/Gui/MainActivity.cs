/*
 * Hosts the app's main screen: a sliding menu behind a content area of panel fragments. Switching
 * between those panels is handed to one PanelsController. OnCreate sends the user to
 * SplashActivity and finishes if the intent has extras without the from-splash flag, or if the
 * application has no current chat. Otherwise it builds the layout and menu once and creates the
 * controller. Later lifecycle calls start and end the analytics session, and Back, activity
 * results and new intents are forwarded to the controller, which OnDestroy tears down. Both
 * observer properties hand fragments that same controller.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Com.Brabebex.Shared;
using Com.Brabebex.Gui.Panels;
using Com.Brabebex.Gui.SlidingMenu;
using Com.Brabebex.Debug.HV;
using TinyIoC;
using Brabebex.Connector.Client.Model;
using Android.Support.V4.View;
using Android.Content;
using Android.Support.V4.App;
using Com.Brabebex.Shared.CrashManager;

namespace Com.Brabebex.Gui {
    [Activity(
        Label = "@string/AppName",
        Theme = "@android:style/Theme.NoTitleBar",
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask,
        ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault,
        Intent.CategoryBrowsable }, DataScheme = "brabebex", DataHost = "twitter_callback")]
    public class MainActivity : SlidingFragmentActivity {
        private static string Tag = "MainActivity";

        private const string FlurryAppId = "YOUR_FLURRY_APP_ID";

        private const int TouchModeMargin = 0;

        private PanelsController panelsController;

        protected override void OnCreate(Bundle savedInstanceState) {
            // Passing null instead of savedInstanceState gives the base class no saved fragments
            // to restore, so PanelsController builds the panels itself.
            base.OnCreate(null);
            
            Bundle extras = Intent.Extras;
            if (null != extras) {
                // GetBoolean yields false for a missing key, so any extras not sent by the splash
                // go through it, forwarded unchanged.
                bool fromSplash = extras.GetBoolean(SplashActivity.FromSplash);
                if (!fromSplash) {
                    Intent splashIntent = new Intent();
                    splashIntent.SetClass(this, typeof(SplashActivity));
                    splashIntent.PutExtras(extras);
                    StartActivity(splashIntent);
                    Finish();
                    return;
                }
            }

            BrabebexApplication brabebexApplication = (BrabebexApplication)Application;

            // StreamPanel's adapter is built from this chat, so without one the splash runs again,
            // this time with no extras.
            if (brabebexApplication.BrabebexChat == null) {
                Intent splashIntent = new Intent();
                splashIntent.SetClass(this, typeof(SplashActivity));
                StartActivity(splashIntent);
                Finish();
                return;
            }

            CrashManager.Register(this, null, Constants.APP_ID);

            // panelsController is set only here and cleared in OnDestroy, so the layout and menu
            // are set up once per instance.
            if (null == panelsController) {
                SetContentView(Resource.Layout.Main);

                SetBehindContentView(Resource.Layout.SlidingMenuLayout);
                SetSlidingActionBarEnabled(true);

                SlidingMenuLayout sm = GetSlidingMenu();
                sm.SetTouchModeAbove(TouchModeMargin);
                sm.SetBehindOffsetRes(Resource.Dimension.slidingmenu_offset);
                // Touch mode 0 is also the value RegistrationFinished restores; the menu behind
                // scrolls at a quarter of the content's speed.
                sm.SetBehindScrollScale(0.25f);

                panelsController = new PanelsController(this);
            }

            Com.Brabebex.Debug.HV.ViewServer.Get(this).AddWindow(this);
        }

        protected override void OnStart() {
            base.OnStart();

            FlurrySdk.FlurryAgent.OnStartSession(this, FlurryAppId);
            // The static flag makes the first-enter event fire at most once per process, and only
            // for a user who is not registered.
            if (StreamPanel.FirstEnteringFlurry) {
                StreamPanel.FirstEnteringFlurry = false;
                if (panelsController.IsRegistered == false) {
                    FlurrySdk.FlurryAgent.LogEvent("First enter in Stream", true);
                }
            }
        }

        protected override void OnDestroy() {
            base.OnDestroy();

            ViewServer.Get(this).RemoveWindow(this);

            if (null != panelsController) {
                panelsController.OnDestroy();
                panelsController = null;
            }

            // After the controller has removed its fragments, drawables in both containers are
            // unbound before a collection is forced.
            Utils.UnbindDrawables(FindViewById<ViewGroup>(Resource.Id.menu_frame));
            Utils.UnbindDrawables(FindViewById<ViewGroup>(Resource.Id.panels_space));

            System.GC.Collect(); 
        }

        protected override void OnResume() {
            base.OnResume();

            CrashManager.Register(this, null, Constants.APP_ID);

            FacebookAPI.Facebook.ExtendAccessTokenIfNeeded(this, null);

            ViewServer.Get(this).SetFocusedWindow(this);
        }

        protected override void OnStop() {
            base.OnStop();

            FlurrySdk.FlurryAgent.OnEndSession(this);
        }

        public override bool OnKeyDown([GeneratedEnum] Android.Views.Keycode keyCode, Android.Views.KeyEvent ev) {
            // Back and Menu go to the panels and the menu before the base class, which would take them.
            // Back is consumed only when the controller says it handled it; otherwise the
            // activity falls back to the default behaviour.
            if (keyCode == Android.Views.Keycode.Back && panelsController.OnBackPressed()) {
                return true;
            }
            if (keyCode == Android.Views.Keycode.Menu) {
                Toggle();
                return true;
            }
            return base.OnKeyDown(keyCode, ev);
        }


        public override void OnLowMemory() {
            base.OnLowMemory();
            
            System.GC.Collect();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) {
            base.OnActivityResult(requestCode, resultCode, data);

            // The support library puts a fragment index in the upper 16 bits of request codes
            // started from fragments; masking keeps the panel's own code, so (2 << 16) | 5 becomes
            // 5.
            panelsController.OnActivityResult(requestCode & 0xFFFF, resultCode, data);
        }

        protected override void OnNewIntent(Intent intent) {
            base.OnNewIntent(intent);

            panelsController.OnNewIntent(intent);
        }

        // Both properties return the same controller, seen through its two interfaces.
        public IPanelObserver PanelObserver {
            get { return panelsController; }
        }

        public ISlidingMenuPanelObserver SlidingMenuPanelObserver {
            get { return panelsController; }
        }
    }
}
