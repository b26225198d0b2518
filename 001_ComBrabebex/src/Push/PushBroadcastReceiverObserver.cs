/*
 * Receives the push registration id through Registered.
 */
namespace Com.Brabebex.Push
{
	public interface PushBroadcastReceiverObserver
	{
		void Registered (string registrationId);
	}
}
