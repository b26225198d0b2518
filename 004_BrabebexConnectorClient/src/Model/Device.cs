using System.Runtime.Serialization;

namespace Brabebex.Connector.Client.Model
{
	/// <summary>
	/// Device description sent with registration and sign-up; BrabebexServiceClient sets id, client
	/// version, push token and platform only.
	/// </summary>
	[DataContract]
	public sealed class Device
	{
		[DataMember(Name = "id")]
		public string DeviceID { get; set; }

		[DataMember(Name = "clientVersion")]
		public string ClientVersion { get; set; }

		[DataMember(Name = "platform")]
		public string Platform { get; set; }

		[DataMember(Name = "platformVersion")]
		public string PlatformVersion { get; set; }

		[DataMember(Name = "manufacturer")]
		public string Manufacturer { get; set; }

		[DataMember(Name = "model")]
		public string Model { get; set; }

		/// <summary>
		/// May be null when no push token is known.
		/// </summary>
		[DataMember (Name= "pushToken")]
		public string PushToken { get; set; }

		public const string ResourceConnect = "connect";
	}
}
