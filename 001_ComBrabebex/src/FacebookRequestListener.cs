using Android.Util;

using Com.Facebook.Android;

namespace Com.Brabebex
{
	/// <summary>
	/// Hands a Graph answer to the handler with the kind of request it answers. The handler runs on
	/// the runner's background thread. A failed request is only logged.
	/// </summary>
	public class FacebookRequestListener : AsyncFacebookRunner.IRequestListener
	{
		private FacebookRequestType _requestType;
		private ResponseHandler _handler;

		public FacebookRequestListener (FacebookRequestType requestType, ResponseHandler handler)
		{
			_requestType = requestType;
			_handler = handler;
		}

		public void OnComplete (string response, object state)
		{
			_handler (response, _requestType);
		}

		public void OnFacebookError (FacebookError error, object state)
		{
			Log.Error ("FacebookRequestListener", _requestType + " request failed: " + error.Message);
		}
	}
}
