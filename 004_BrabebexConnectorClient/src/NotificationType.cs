using System;

namespace Brabebex.Connector.Client
{
	/// <summary>
	/// The "type" codes of the notices sent over the notification channel.
	/// </summary>
	internal enum NotificationType : sbyte
	{
		NEW_BIT = 1
	}
}
