/*
 * Adapts Facebook session authentication events to one optional callback, invoking it when
 * authentication succeeds and ignoring failures.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Com.Facebook.Android;

namespace Com.Brabebex
{
	public class FacebookAuthListener : SessionEvents.IAuthListener
	{
		private FacebookAuthHandler _callback;

		public FacebookAuthListener(FacebookAuthHandler callback = null)
		{
			_callback = callback;
		}

		public void OnAuthSucceed ()
		{
			// With no callback given, the constructor's default of null makes success a no-op.
			if (_callback != null)
				_callback ();
		}

		public void OnAuthFail (string error)
		{
		}
	}
}
