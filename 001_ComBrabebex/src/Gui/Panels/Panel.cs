using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// A screen of the main activity, shown in its panels container. PreparePanel joins it to the
	/// PanelsController (its observer) and to the adapter that says which chat or user it shows; the
	/// controller then calls the virtual methods as the user moves between panels.
	/// </summary>
	public abstract class Panel : Android.Support.V4.App.Fragment
	{
		protected IPanelObserver panelObserver;
		protected IControllerAdapter controllerAdapter;
		TextView missedCountText;

		public abstract new PanelId Id { get; }

		public IControllerAdapter ControllerAdapter {
			get { return controllerAdapter; }
			set { controllerAdapter = value; }
		}

		/// <summary>
		/// The common header: the menu button opens the sliding menu; the missed count shows the
		/// notifications not seen yet.
		/// </summary>
		protected void PrepareCommonButtons (View view)
		{
			var menuButton = view.FindViewById<View> (Resource.Id.CommonMenuButton);
			if (menuButton != null)
				menuButton.Click += (sender, e) => panelObserver.ToggleSlidingMenu ();
			missedCountText = view.FindViewById<TextView> (Resource.Id.CommonMissedBitsCountText);
		}

		protected void PreparePanel (PanelId id)
		{
			panelObserver = ((MainActivity)Activity).PanelObserver;
			if (controllerAdapter == null)
				controllerAdapter = panelObserver.GetControllerAdapter (id);
		}

		public virtual void UpdatePanel ()
		{
		}

		public virtual void ReenterChat ()
		{
		}

		public virtual void UpdateMissedNotifications (int missedNotifications)
		{
			if (missedCountText == null)
				return;
			missedCountText.Text = missedNotifications.ToString ();
			missedCountText.Visibility = missedNotifications > 0 ? ViewStates.Visible : ViewStates.Gone;
		}

		public virtual void LeavingPanel ()
		{
		}

		public virtual void RegistrationFinished (RegFromType type)
		{
		}

		public virtual void OnNewIntent (Intent intent)
		{
		}

		public virtual void UpdateBlocked ()
		{
		}

		public virtual void StopPlaying ()
		{
		}

		protected void ShowMessage (int messageRes)
		{
			Toast.MakeText (Activity, messageRes, ToastLength.Short).Show ();
		}

		protected void ShowMessage (string message)
		{
			Toast.MakeText (Activity, message, ToastLength.Short).Show ();
		}

		/// <summary>
		/// Runs a call to the server behind a progress dialog holding progressText. After it, on the UI
		/// thread, a toast says doneText and done runs, or a dialog says failedText (0: nothing is said);
		/// nothing at all once the panel has left its activity. Tasks that done starts run on the pool, not
		/// on the UI thread.
		/// </summary>
		protected void RunWithProgress (Func<Task> call, int progressText, int doneText, int failedText, Action done = null)
		{
			var progressDialog = ProgressDialog.Show (Activity, "", Resources.GetString (progressText), true, false);
			call ().ContinueWith (task => {
				progressDialog.Dismiss ();
				if (Activity == null)
					return;
				if (task.Exception != null || task.IsCanceled) {
					if (failedText != 0)
						Shared.Utils.ShowDialog (Activity, failedText);
					return;
				}
				if (doneText != 0)
					ShowMessage (doneText);
				if (done != null)
					done ();
			}, CancellationToken.None, TaskContinuationOptions.HideScheduler, TaskScheduler.FromCurrentSynchronizationContext ());
		}
	}
}
