/*
 * Kinds of push notification. NullNotification is 0, which is the enum's default value.
 */
namespace Com.Brabebex.Push
{
	public enum NotificationType
	{
		NullNotification,
		NewBitNotification,
		NewGeoChannelNotification,
		ContactRegisteredNotification
	}
}
