using System;
using System.Threading.Tasks;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Json;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Net;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Text.Method;
using Android.Text;

using TinyIoC;

using Oauth.Signpost;
using Oauth.Signpost.Commonshttp;
using Oauth.Signpost.Exception;
using Oauth.Signpost.Http;
using Oauth.Signpost.Basic;

using Brabebex.Connector;
using Brabebex.Connector.Client.Model;

using Brabebex.Services.ViewModels;

using Com.Brabebex.Gui;
using Com.Brabebex.Shared;
using Com.Brabebex.Shared.Sound;

using Com.Facebook.Android;

using FlurrySdk;

namespace Com.Brabebex.Gui.Panels
{
	public class LoginPanel : Panel, View.IOnTouchListener {
		public EmailRegistrationViewModel RegistrationViewModel {
			get;
			set;
		}

		public EmailLoginViewModel LoginViewModel {
			get;
			set;
		}

		private ProgressDialog progressDialog;
		private CommonsHttpOAuthConsumer consumer;
		private CommonsHttpOAuthProvider provider;
		private bool twitterWaitingBrowser;
	
		private Button signUpTabButton;
		private Button loginTabButton;
		private View signUpMainLayout;
		private View signUpEmailLayout;
		private View loginEmailLayout;
		private View savedSignUpLayout;
		private View currentTab;
		private Profile fbProfile;
		private string fbImagePath;
		private FacebookAuthListener facebookAuthListener;
		
		private bool isLogin;

		public LoginPanel() : base () {
		}
		
		public override PanelId Id {
			get {
				return PanelId.LoginPanel;
			}
		}
		
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			
			RegistrationViewModel = TinyIoCContainer.Current.Resolve<EmailRegistrationViewModel> ();
			LoginViewModel = TinyIoCContainer.Current.Resolve<EmailLoginViewModel> ();
			
			var activity = Activity;
			var rootView = inflater.Inflate (Resource.Layout.Login, container, false);
	
			PrepareCommonButtons (rootView);
			PreparePanel (Id);
			
			signUpTabButton = rootView.FindViewById<Button> (Resource.Id.LoginSignUpTabButton);
			signUpTabButton.SetOnTouchListener (this);
			
			loginTabButton = rootView.FindViewById<Button> (Resource.Id.LoginLoginTabButton);
			loginTabButton.SetOnTouchListener (this);
	
			signUpMainLayout = rootView.FindViewById<View> (Resource.Id.LoginSignUpMainLayout);
			signUpEmailLayout = rootView.FindViewById<View> (Resource.Id.LoginSignUpEmailLayout);
			loginEmailLayout = rootView.FindViewById<View> (Resource.Id.LoginLoginEmailLayout);
	
			var loginSignUpFacebookButton = rootView.FindViewById<View> (Resource.Id.LoginSignUpFacebookButton);
			loginSignUpFacebookButton.Click += delegate {
				FlurryAgent.LogEvent ("Enter FB login screen");
				isLogin = true;
				if (FacebookAPI.Facebook.IsSessionValid) {
					FacebookAuthHandler ();
				} else {
					if (facebookAuthListener == null) {
						facebookAuthListener = new FacebookAuthListener (FacebookAuthHandler);
					}
					SessionEvents.AddAuthListener (facebookAuthListener);
					FacebookAPI.Facebook.Authorize (Activity, FacebookAPI.Permissions, new LoginDialogListener ());
				}
			};
			
			var loginSignUpTwitterButton = rootView.FindViewById<View> (Resource.Id.LoginSignUpTwitterButton);
			loginSignUpTwitterButton.Click += delegate {
				FlurryAgent.LogEvent ("Enter Twitter login screen");
				isLogin = true;
				var message = Activity.Resources.GetText (Resource.String.LoginLoginProgressText);
				progressDialog = ProgressDialog.Show (Activity, "", message, true, false);
				twitterWaitingBrowser = true;
				consumer = new CommonsHttpOAuthConsumer (CONSUMER_KEY, CONSUMER_SECRET);
				provider = new CommonsHttpOAuthProvider (REQUEST_URL, ACCESS_URL, AUTHORIZE_URL);
				TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext ();
				Task.Factory.StartNew (() => {
						string authUrl = provider.RetrieveRequestToken (consumer, CALLBACK_URL);
						StartActivity (new Intent (Intent.ActionView, Android.Net.Uri.Parse (authUrl))
							.SetFlags (ActivityFlags.NoHistory | ActivityFlags.SingleTop | ActivityFlags.FromBackground));
				}, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith (task => {
						if (task.Exception != null) {
							if (twitterWaitingBrowser) {
								twitterWaitingBrowser = false;
							progressDialog.Dismiss ();
							}
							var ex = task.Exception.InnerException;
							if (ex != null && ex.Message.IndexOf ("unable to resolve", StringComparison.OrdinalIgnoreCase) >= 0) {
								Utils.ShowNoConnectionDialog (Activity, null);
							} else {
								ShowError (Resource.String.LoginLoginCommonErrorText);
							}
						}
				}, scheduler);
			};
			
			var signUpEmailButton = rootView.FindViewById<View> (Resource.Id.LoginSignUpEmailButton);
			signUpEmailButton.Click += delegate {
				signUpMainLayout.Visibility = ViewStates.Gone;
				signUpEmailLayout.Visibility = ViewStates.Visible;
			};
			
			var loginSignUpEmailEdit = rootView.FindViewById<EditText> (Resource.Id.LoginSignUpEmailEdit);
			var loginSignUpNameEdit = rootView.FindViewById<EditText> (Resource.Id.LoginSignUpNameEdit);
			var loginSignUpPasswordEdit = rootView.FindViewById<EditText> (Resource.Id.LoginSignUpPasswordEdit);
			
			var loginSignUpBackView = rootView.FindViewById<View> (Resource.Id.LoginSignUpEmailCancelButton);
			loginSignUpBackView.Click += delegate {
				signUpEmailLayout.Visibility = ViewStates.Gone;
				signUpMainLayout.Visibility = ViewStates.Visible;
			};
			
			var loginSignUpSubmitButton = rootView.FindViewById<View> (Resource.Id.LoginSignUpEmailOkButton);
			loginSignUpSubmitButton.Click += delegate {
				if (loginSignUpEmailEdit.Text.Length == 0) {
					ShowError (Resource.String.LoginEmailNotEnteredText);
				} else if (!IsEmailValid (loginSignUpEmailEdit.Text)) {
					ShowError (Resource.String.LoginEmailNotValidText);
				} else if (loginSignUpNameEdit.Text.Length == 0) {
					ShowError (Resource.String.LoginNameNotEnteredText);
				} else if (loginSignUpPasswordEdit.Text.Length == 0) {
					ShowError (Resource.String.LoginPasswordNotEnteredText);
				} else if (loginSignUpPasswordEdit.Text.Length < MinPasswordLength) {
					ShowError (Resource.String.LoginPasswordAtLeastSixCharactersText);
				} else {
					Utils.HideKeyboard (activity);
					isLogin = false;
					var message = activity.Resources.GetText (Resource.String.LoginRegisterProgressText);
					progressDialog = ProgressDialog.Show (activity, "", message, true, false);
					var viewModel = RegistrationViewModel;
					viewModel.Login = loginSignUpEmailEdit.Text;
					viewModel.Name = loginSignUpNameEdit.Text;
					viewModel.Password = loginSignUpPasswordEdit.Text;
					if (!viewModel.HasErrors) {
						viewModel.SubmitRegistration ();
					}
				}
			};
			
			var loginLoginEmailEdit = rootView.FindViewById<EditText> (Resource.Id.LoginLoginEmailEdit);
			var loginLoginPasswordEdit = rootView.FindViewById<EditText> (Resource.Id.LoginLoginPasswordEdit);
			
			var loginLoginSubmitButton = rootView.FindViewById<View> (Resource.Id.LoginLoginEmailOkButton);
			loginLoginSubmitButton.Click += delegate {
				if (loginLoginEmailEdit.Text.Length == 0) {
					ShowError (Resource.String.LoginEmailNotEnteredText);
				} else if (!IsEmailValid (loginLoginEmailEdit.Text)) {
					ShowError (Resource.String.LoginEmailNotValidText);
				} else if (loginLoginPasswordEdit.Text.Length == 0) {
					ShowError (Resource.String.LoginPasswordNotEnteredText);
				} else if (loginLoginPasswordEdit.Text.Length < MinPasswordLength) {
					ShowError (Resource.String.LoginPasswordAtLeastSixCharactersText);
				} else {
					FlurryAgent.LogEvent ("Enter email login screen");
					Utils.HideKeyboard (activity);
					isLogin = true;
					var message = activity.Resources.GetText (Resource.String.LoginLoginProgressText);
					progressDialog = ProgressDialog.Show (activity, "", message, true, false);
					var viewModel = LoginViewModel;
					viewModel.Domain = Domain.Brabebex;
					viewModel.Login = loginLoginEmailEdit.Text;
					viewModel.Password = loginLoginPasswordEdit.Text;
					if (!viewModel.HasErrors) {
						viewModel.SubmitLogin ();
					}
				}
			};

			TabSelected (signUpTabButton);
			
			var backButton = rootView.FindViewById<View> (Resource.Id.LoginBackButton);
			backButton.Click += (o, args) => panelObserver.Back ();
			
			var legalView = rootView.FindViewById<TextView> (Resource.Id.LoginRegisterLinksText);
			legalView.MovementMethod = LinkMovementMethod.Instance;

			RegistrationViewModel.OnRegistrationSuccess += RegistrationSuccess;
			RegistrationViewModel.OnRegistrationError += RegistrationError;
			LoginViewModel.OnLoginSuccess += LoginSuccess;
			LoginViewModel.OnLoginError += LoginError;

			return rootView;
		}

		private void RegistrationSuccess (Credentials newSession) {
				FlurryAgent.LogEvent ("Registration success");
				EnterChatAndDismiss ();
		}

		private void RegistrationError (Exception exception) {
				progressDialog.Dismiss ();
				if (exception.InnerException is RestApiException) {
					// A taken e-mail is named in the server's answer; other request failures count as no connection.
					Exception ex = exception.InnerException.InnerException;
					if (ex != null && ex.Message.Contains ("User already exists")) {
						ShowError (Resource.String.LoginEmailAlreadyExistsText);
					} else {
						Utils.ShowNoConnectionDialog (Activity, null);
					}
				} else {
					ShowError (Resource.String.LoginRegisterCommonErrorText);
				}
		}

		private void LoginSuccess (Credentials newSession) {
				FlurryAgent.LogEvent ("Login success");
				EnterChatAndDismiss (false);
		}

		private void LoginError (Exception exception) {
				progressDialog.Dismiss ();
				if (exception.InnerException is RestApiException) {
					Exception ex = exception.InnerException.InnerException;
					if (ex != null && (ex.Message.Contains ("Invalid user ID") || ex.Message.Contains ("Invalid password"))) {
						 ShowError (Resource.String.LoginInvalidUserOrPassText);
					} else {
						 Utils.ShowNoConnectionDialog (Activity, null);
					}
				} else {
					ShowError (Resource.String.LoginLoginCommonErrorText);
				}
		}
		
		public bool OnTouch (View v, MotionEvent e)
		{
			switch (e.Action) {
			case MotionEventActions.Down:
				v.PlaySoundEffect (SoundEffects.Click);
				TabSelected (v);
				break;
			default:
				return false;
			}
			return true;
		}
		
		private void TabSelected(View tab) {
			if (currentTab == tab) {
				return;
			}
			Utils.HideKeyboard (Activity);
			if (tab == signUpTabButton) {
				signUpTabButton.Selected = true;
				loginTabButton.Selected = false;
				loginEmailLayout.Visibility = ViewStates.Gone;
				if (savedSignUpLayout == null) {
					savedSignUpLayout = signUpMainLayout;
				}
				savedSignUpLayout.Visibility = ViewStates.Visible;
			} else {
				signUpTabButton.Selected = false;
				loginTabButton.Selected = true;
				if (signUpEmailLayout.Visibility == ViewStates.Visible) {
					savedSignUpLayout = signUpEmailLayout;
					signUpEmailLayout.Visibility = ViewStates.Gone;
				} else {
					savedSignUpLayout = signUpMainLayout;
					signUpMainLayout.Visibility = ViewStates.Gone;
				}
				loginEmailLayout.Visibility = ViewStates.Visible;
			}
			currentTab = tab;
		}
		
		private void EnterChatAndDismiss (bool askPhone = true) {
			if (panelObserver.CurrentChannel != null) {
				panelObserver.CurrentChannel.EnterChatAsync ().ContinueWith (task => {
					Activity.RunOnUiThread(() => {
					progressDialog.Dismiss ();
					if (isLogin) {
						ShowMessage (Resource.String.LoginLoginSuccessfulText);
					} else {
						ShowMessage (Resource.String.LoginRegisterSuccessfulText);
					}
					panelObserver.RegistrationFinished (askPhone);
					}
					);
				});
			} else {
				progressDialog.Dismiss ();
				if (isLogin) {
					ShowMessage (Resource.String.LoginLoginSuccessfulText);
				} else {
					ShowMessage (Resource.String.LoginRegisterSuccessfulText);
				}
				panelObserver.RegistrationFinished (askPhone);
			}
			((BrabebexApplication)Activity.Application).UploadProfilePhotoAsync (fbImagePath);
		}
		
		private void FacebookLoginDialogHandler (string message) {
		}
		
		private void FacebookAuthHandler () {
			FacebookAPI.AsyncRunner.Request("me", new FacebookRequestListener (
				FacebookRequestType.Me, 
				new ResponseHandler (FacebookRequestHandler)
				)
			);
			var message = Activity.Resources.GetText (Resource.String.LoginLoginProgressText);
			progressDialog = ProgressDialog.Show (Activity, "", message, true, false);
		}
		
		private void FacebookRequestHandler (string result, FacebookRequestType requestType) {
			if (requestType == FacebookRequestType.Me) {
				var me = FacebookParsers.ParseMeJson (result);
				var viewModel = RegistrationViewModel;
				if (me.Email != null) {
					viewModel.Login = me.Email;
				} else {
					viewModel.Login = me.ID.ToString();
				}
				viewModel.Password = me.ID.ToString ();
				viewModel.Name = me.Name;
				
				Gender? gender = null;
				if (me.Gender != null) {
					if (me.Gender.Equals("female")) {
						gender = Gender.Female;
						FlurryAgent.SetGender ((int) FlurryGender.Female);
					} else {
						gender = Gender.Male;
						FlurryAgent.SetGender ((int) FlurryGender.Male);
					}
				}

				fbProfile = new Profile () {
							Login = viewModel.Login,
							Domain = Domain.Brabebex,
							Name = viewModel.Name,
							Gender = gender,
							EMail = viewModel.Login
				};
				if (fbProfile != null) {
					if (me.Relationship != null) {
						fbProfile.RelationshipStatus = Profile.GetRelationshipStatusObject(me.Relationship);
					}
					if (me.Birthday != null) {
						try {
							var culture = new CultureInfo ("en-US", true);
							fbProfile.BirthDate = DateTime.Parse(me.Birthday, culture, DateTimeStyles.NoCurrentDateDefault);
							DateTime now = DateTime.Now;
							DateTime birth = (DateTime) fbProfile.BirthDate;
							int age = now.Year - birth.Year;

							if (birth > now.AddYears(-age)) {
								age--;
							}
							if (age < 0) {
								age = 0;
							}
							if (age < 110 && age > 0) {
								FlurryAgent.SetAge (age);
							}
						} catch (Exception) {

						}
					}
				}
				FacebookAPI.AsyncRunner.Request("me/albums", new FacebookRequestListener (
					FacebookRequestType.Albums, 
					new ResponseHandler (FacebookRequestHandler)
					)
				);
		
			} else if (requestType == FacebookRequestType.Albums) {
				string profileImageId = FacebookParsers.GetProfileImageIdFromAlbumsJson (result);
				if (profileImageId == null) {
					Activity.RunOnUiThread (() => {
					var viewModel = RegistrationViewModel;
						if (!viewModel.HasErrors) {
							viewModel.SubmitRegistration (fbProfile);
						}
					});
					return;
				}
				FacebookAPI.AsyncRunner.Request(profileImageId, new FacebookRequestListener (
					FacebookRequestType.Image, 
					new ResponseHandler (FacebookRequestHandler)
					)
				);
			} else if (requestType == FacebookRequestType.Image) {
				var images = FacebookParsers.ParseImagesJson (result);
				var itemIndex = images.IndexOf (images.OrderBy(d => Math.Abs(Math.Max(d.Width, d.Height) - 640)).ElementAt(0));
				string url = images[itemIndex].Source;	
				Task<string>.Factory.StartNew(() => {
					return fbImagePath = Utils.DownloadWebPhoto (url);
				}, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith((res) => { 
					Activity.RunOnUiThread (() => {
						var viewModel = RegistrationViewModel;
						if (!viewModel.HasErrors) {
							viewModel.SubmitRegistration (fbProfile);
						}
					});
				});
				
			}
		}
		
		private void DownloadFbImage(string url) {
			Utils.DownloadWebPhoto(url);

		}
		
		public override void OnActivityResult (int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
		{
			FacebookAPI.Facebook.AuthorizeCallback (requestCode, (int) resultCode, data);
		}
		
		public override void OnNewIntent (Intent intent)
		{
			var uri = intent.Data;
			if (uri != null && uri.Scheme.Equals (CALLBACK_SCHEME)) {
				twitterWaitingBrowser = false;
				var scheduler = TaskScheduler.FromCurrentSynchronizationContext ();
				Task.Factory.StartNew (() => {
					var verifier = uri.GetQueryParameter ("oauth_verifier");
					provider.RetrieveAccessToken (consumer, verifier);
					var httpParameters = provider.ResponseParameters;
					var screenName = httpParameters.GetFirst ("screen_name");
					var userId = httpParameters.GetFirst ("user_id");
					var viewModel = RegistrationViewModel;
					viewModel.Login = userId;
					viewModel.Password = userId;
					viewModel.Name = screenName;
					Activity.RunOnUiThread (() => {
						if (!viewModel.HasErrors) {
							viewModel.SubmitRegistration ();
						}
					});
				}, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default).ContinueWith (task => {
					if (task.Exception != null) {
						progressDialog.Dismiss ();
					}
				}, scheduler);
			}
		}

		public override void OnResume ()
		{
			base.OnResume ();
			if (twitterWaitingBrowser) {
				twitterWaitingBrowser = false;
				progressDialog.Dismiss ();
			}
		}
		
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			if (facebookAuthListener != null) {
				SessionEvents.RemoveAuthListener (facebookAuthListener);
			}
			facebookAuthListener = null;
			RegistrationViewModel.OnRegistrationSuccess -= RegistrationSuccess;
			RegistrationViewModel.OnRegistrationError -= RegistrationError;
			LoginViewModel.OnLoginSuccess -= LoginSuccess;
			LoginViewModel.OnLoginError -= LoginError;
		}

		private bool IsEmailValid(string email) {
			return Android.Util.Patterns.EmailAddress.Matcher (email).Matches ();
		}
		
		private void ShowError (int errorMessageRes)
		{
			var activity = Activity;
			var imm = (InputMethodManager)activity.GetSystemService (Context.InputMethodService);
			var view = activity.CurrentFocus;
			var needToShowKeyboard = view != null;
			if (needToShowKeyboard) {
				imm.HideSoftInputFromWindow (view.WindowToken, HideSoftInputFlags.NotAlways);
			}
			var newFragment = BitsAlertDialogFragment.NewInstance (
					Activity,
					errorMessageRes,
					0,
					0,
					Resource.String.LoginOkText,
					0);
			if (needToShowKeyboard) {
				newFragment.OnPositiveClick += delegate {
					new Timer (obj => {
							view.RequestFocus ();
							imm.ShowSoftInput (view, ShowFlags.Implicit);
					}, null, 100, Timeout.Infinite);
				};
			}
			newFragment.Show (FragmentManager, BitsAlertDialogFragment.BitsAlertDialog);
		}
		
		private static string CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
		private static string CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
		private static string REQUEST_URL = "http://api.twitter.com/oauth/request_token";
		private static string ACCESS_URL = "http://api.twitter.com/oauth/access_token";
		private static string AUTHORIZE_URL = "http://api.twitter.com/oauth/authorize";
		private static string CALLBACK_SCHEME = "brabebex";
		private static string CALLBACK_URL = CALLBACK_SCHEME + "://twitter_callback";
		private static string PREFERENCE_FILE = "twitter_oauth.prefs";				
		private static int MinPasswordLength = 6;
	}
}
