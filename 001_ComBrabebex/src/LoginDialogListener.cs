using Android.OS;

using Com.Facebook.Android;

namespace Com.Brabebex
{
	/// <summary>
	/// Passes the end of the Facebook sign-in dialog on to the SessionEvents auth listeners.
	/// </summary>
	public class LoginDialogListener : Com.Facebook.Android.Facebook.IDialogListener
	{
		public void OnComplete (Bundle values)
		{
			SessionEvents.OnLoginSuccess ();
		}

		public void OnFacebookError (FacebookError error)
		{
			SessionEvents.OnLoginError (error.Message);
		}
	}
}
