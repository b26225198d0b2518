// Stand-in for the Facebook Android SDK's C# port, Com.Facebook.Android.SessionEvents: tells the
// registered listeners how a sign-in ended.
using System.Collections.Generic;

namespace Com.Facebook.Android
{
	public static class SessionEvents
	{
		public interface IAuthListener
		{
			void OnAuthSucceed();
			void OnAuthFail(string error);
		}

		static readonly List<IAuthListener> _authListeners = new List<IAuthListener>();

		public static void AddAuthListener(IAuthListener listener)
		{
			lock (_authListeners)
				if (!_authListeners.Contains(listener))
					_authListeners.Add(listener);
		}

		public static void RemoveAuthListener(IAuthListener listener)
		{
			lock (_authListeners)
				_authListeners.Remove(listener);
		}

		public static void OnLoginSuccess()
		{
			foreach (var listener in Listeners())
				listener.OnAuthSucceed();
		}

		public static void OnLoginError(string error)
		{
			foreach (var listener in Listeners())
				listener.OnAuthFail(error);
		}

		static List<IAuthListener> Listeners()
		{
			lock (_authListeners)
				return new List<IAuthListener>(_authListeners);
		}
	}
}
