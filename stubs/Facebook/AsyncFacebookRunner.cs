// Stand-in for the Facebook Android SDK's C# port, Com.Facebook.Android.AsyncFacebookRunner: runs a
// Graph request of the Facebook stand-in on a background thread and gives the listener its answer.
using System;
using System.Threading;

namespace Com.Facebook.Android
{
	public class AsyncFacebookRunner
	{
		public interface IRequestListener
		{
			void OnComplete(string response, object state);
			void OnFacebookError(FacebookError e, object state);
		}

		readonly Facebook _facebook;

		public AsyncFacebookRunner(Facebook facebook)
		{
			_facebook = facebook;
		}

		public void Request(string graphPath, IRequestListener listener)
		{
			Request(graphPath, listener, null);
		}

		public void Request(string graphPath, IRequestListener listener, object state)
		{
			new Thread(() =>
			{
				string response;
				try
				{
					response = _facebook.Request(graphPath);
				}
				catch (Exception e)
				{
					listener.OnFacebookError(e as FacebookError ?? new FacebookError(e.Message), state);
					return;
				}
				listener.OnComplete(response, state);
			}) { IsBackground = true, Name = "AsyncFacebookRunner" }.Start();
		}
	}
}
