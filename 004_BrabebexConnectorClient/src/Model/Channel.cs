/*
 * Data contract for a channel summary, together with the REST route templates for channels, chats,
 * bits, subscribers, users and devices.
 */
using System;
using System.Runtime.Serialization;

namespace Brabebex.Connector.Client.Model
{
	[DataContract]
	public sealed class Channel
	{
		[DataMember (Name = "id")]
		public string ID { get; set; }

		[DataMember (Name = "name")]
		public string Name { get; set; }

		[DataMember (Name = "type")]
		public string Type { get; set; }

		[DataMember (Name = "usersCount")]
		public int UsersCount { get; set; }

		/// <summary>
		/// Maps the wire field "lastBitTime" to a raw Int64; no unit conversion happens here.
		/// </summary>
		[DataMember (Name = "lastBitTime")]
		public Int64 LastBitDate { get; set; }

		/// <summary>
		/// Maps the wire field "viewed" to a flag.
		/// </summary>
		[DataMember (Name = "viewed")]
		public bool IsViewed { get; set; }

		[DataMember (Name="geoInformation")]

		public GeoData GeoData { get; set; }

		public const string ChannelsPublic = "channels/public";

		public const string ChannelsPrivate = "channels/chat";

		public const string ChannelsGeo = "channels/geo";

		/// <summary>
		/// Templates containing {0} and {1} are composite format strings and need their arguments
		/// supplied in placeholder order before use.
		/// </summary>
		public const string ChannelModel = "channels/{0}";

		public const string ChannelBits = "channels/{0}/bits";

		public const string ChannelBit = "channels/{0}/bits/{1}";

		public const string ChannelBitUser = "channels/{0}/bits/{1}/user";

		public const string ChannelBitAvatar = "channels/{0}/bits/{1}/avatar";

		public const string ChannelCreate = "chats";

		public const string ChannelsSubscribers = "channels/{0}/subscribers";

		public const string ChannelUsers = "channels/{0}/users";

		public const string ChannelDevices = "/channels/{0}/devices";

		public const string ChannelDevicesDevice = "/channels/{0}/devices/{1}";
	}
}
