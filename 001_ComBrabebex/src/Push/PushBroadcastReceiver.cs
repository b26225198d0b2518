/*
 * Forwards a push registration broadcast to an observer. OnReceive reads the regId extra and
 * passes it to Registered; without an observer the broadcast is ignored.
 */
using System;
using Android.App;
using Android.Content;

namespace Com.Brabebex.Push {

	public class PushBroadcastReceiver : BroadcastReceiver
	{

		public const string REGISTERED_MESSAGE_ACTION = "com.brabebex.push.REGISTERED";
		public const string REG_ID_MESSAGE = "regId";

		private PushBroadcastReceiverObserver observer;

		public PushBroadcastReceiver(PushBroadcastReceiverObserver observer) {
			this.observer = observer;
		}

		public override void OnReceive (Context context, Intent intent) {
			String registrationId = intent.Extras.GetString(REG_ID_MESSAGE);

			if (this.observer != null) {
				this.observer.Registered(registrationId);
			}
		}
	}
}
