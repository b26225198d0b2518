/*
 * Collects a phone number for the session's profile, or lets the user skip that step. OnCreateView
 * wires the buttons. Skip calls the observer's RegistrationFinished at once. OK checks the field,
 * writes the number into the profile, shows a blocking progress dialog and starts
 * UpdateProfileAsync. The continuation of that task runs on the UI thread: on success it sends
 * contacts and finishes registration, and on failure it shows an error. The click handler and that
 * continuation share progressDialog and updateProfileTask.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Brabebex;
using Com.Brabebex.Shared;
using Brabebex.Caching;
using Brabebex.Connector;
using Brabebex.Connector.Client.Model;

namespace Com.Brabebex.Gui.Panels
{
	class AskPhonePanel : Panel
	{
		EditText number;
		ImageView check;
		ProgressDialog progressDialog;
		/// <summary>
		/// Holds the latest profile update, so each new OK tap replaces the task whose result
		/// counts.
		/// </summary>
		Task updateProfileTask;
		ViewGroup rootView;

		#region default

		public AskPhonePanel ()
		{
		}
		
		#endregion
		
		#region Panel impl 
		
		public override PanelId Id {
			get { 
				return PanelId.AskPhonePanel;
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			View layout = inflater.Inflate (Resource.Layout.AskPhone, container, false);
			
			PrepareCommonButtons (layout);
			
			PreparePanel (Id);

			rootView = layout.FindViewById<ViewGroup> (Resource.Id.CommonRootView);
			
			check = layout.FindViewById<ImageView> (Resource.Id.AskPhoneCheckImage);
			number = layout.FindViewById<EditText>(Resource.Id.AskPhoneNumberEdit);
			number.TextChanged += (sender, e) => {
			};

			View skipButton = layout.FindViewById<View> (Resource.Id.AskPhoneSkipButton);
			skipButton.Click += delegate(object sender, EventArgs args) {
				// Called without arguments, so askPhone takes its default value of true.
				panelObserver.RegistrationFinished();
			};
			
			View doneButton = layout.FindViewById<View> (Resource.Id.AskPhoneOkButton);
			doneButton.Click += delegate(object sender, EventArgs args) {
				
				// Only an empty field is rejected, and the text is stored as typed with no format
				// check.
				if (number.Text.Length == 0) {
					ShowError (Resource.String.AskPhoneNumberNotEnteredText);
					return;
				}
				
				// The keyboard is hidden before the progress dialog opens, and nothing happens
				// when no view has focus.
				InputMethodManager imm = (InputMethodManager)Activity.GetSystemService (Context.InputMethodService);
				View view = Activity.CurrentFocus;
				if (view != null) {
					imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.NotAlways);
				}
				
				Profile profile = panelObserver.Session.User.Profile;
				profile.Phone = number.Text;
				string message = Resources.GetText (Resource.String.AskPhoneUpdatingProfileText);
				// The dialog is indeterminate and not cancelable, so only the continuation can
				// close it.
				progressDialog = ProgressDialog.Show (Activity, "", message, true, false);

				// Captured here on the click's UI thread, so the continuation can touch the dialog
				// and the views.
				var uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
				// Assigned before ContinueWith is attached, so the task check in the continuation
				// sees this task.
				updateProfileTask = panelObserver.Session.User.UpdateProfileAsync (profile);

				// Runs on the UI scheduler. Every branch for the current task dismisses the progress
				// dialog first, so it never stays on screen.
				updateProfileTask.ContinueWith((task) => {
					// The task is compared with the field, so a continuation from an earlier tap
					// that the field no longer holds does nothing.
					if(task != updateProfileTask)
					{
						return;
					}
					if(!task.IsFaulted)
					{
						progressDialog.Dismiss ();
						((BrabebexApplication)Activity.Application).SendContacts();
						panelObserver.RegistrationFinished();
					}
					else
					{
						progressDialog.Dismiss ();
						// A connection failure from the REST layer gets the no-connection dialog.
						// Any other fault gets the generic error.
						if(task.Exception.InnerException is RestApiException)
						{
							Shared.Utils.ShowNoConnectionDialog( Activity, null);
						}
						else
						{
							ShowError (Resource.String.AskPhoneFailedToUpdateProfileText);
						}
					}
				}, uiScheduler);
			};
			
			return layout;
		}
		
		/// <summary>
		/// Unbinds the drawables under the root view after the base teardown and drops the
		/// reference, then forces a collection.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();
			Shared.Utils.UnbindDrawables (rootView);
			rootView = null;
			GC.Collect ();
		}

		#endregion

		/// <summary>
		/// isTabletMode is fixed at true, so the keyboard is hidden whenever a view has focus, and
		/// then the message resource is shown in an alert fragment.
		/// </summary>
		void ShowError (int errorMessageRes)
		{
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService (Context.InputMethodService);
			View view = Activity.CurrentFocus;
			bool isTabletMode = true;
			if (isTabletMode == true) {
				if (view != null) {
					imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.NotAlways);
				}
			}

			BitsAlertDialogFragment dialogFragment = BitsAlertDialogFragment.NewInstance (Activity, errorMessageRes, 0, 0, Resource.String.AlertDialogCommonPositiveButton, 0);
			dialogFragment.Show (FragmentManager, BitsAlertDialogFragment.BitsAlertDialog);
		}
	}
}
