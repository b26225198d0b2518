// Stand-in for the GCM client helpers' GCMBaseIntentService (Com.Brabebex.Push.Gcm, a C# port of
// Google's client library): the app's push service class derives from it. GCMRegistrar starts it
// with a registration result or a received message, and it calls the matching handler.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Com.Brabebex.Push.Gcm
{
	public abstract class GCMBaseIntentService : IntentService
	{
		const int FirstBackoff = 3000;
		const int MaxBackoff = 60000;
		static int _backoff = FirstBackoff;

		readonly string[] _senderIds;

		protected GCMBaseIntentService(params string[] senderIds) : base("GCMIntentService")
		{
			_senderIds = senderIds;
		}

		protected abstract void OnRegistered(Context context, string registrationId);

		protected abstract void OnUnRegistered(Context context, string registrationId);

		protected abstract void OnMessage(Context context, Intent intent);

		protected abstract void OnError(Context context, string errorId);

		/// <summary>
		/// Called when the push service can't be reached; true retries the registration later, waiting
		/// twice as long each time.
		/// </summary>
		protected virtual bool OnRecoverableError(Context context, string errorId)
		{
			return true;
		}

		protected override void OnHandleIntent(Intent intent)
		{
			var context = ApplicationContext;
			if (intent.Action == GCMRegistrar.MessageAction)
			{
				OnMessage(context, intent);
				return;
			}
			var error = intent.GetStringExtra("error");
			if (error == null)
			{
				_backoff = FirstBackoff;
				OnRegistered(context, intent.GetStringExtra("registration_id"));
			}
			else if (error != GCMRegistrar.ServiceNotAvailable)
			{
				OnError(context, error);
			}
			else if (OnRecoverableError(context, error))
			{
				var delay = _backoff;
				_backoff = Math.Min(_backoff * 2, MaxBackoff);
				Task.Delay(delay).ContinueWith(_ => GCMRegistrar.Register(context, _senderIds));
			}
		}
	}
}
