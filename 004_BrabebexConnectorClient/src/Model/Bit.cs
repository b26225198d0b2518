/*
 * Data contract for a recorded bit: id, record time in epoch milliseconds, duration in seconds,
 * URL, comment, author, optional avatar and optional geo data. The author travels under the wire
 * name "author".
 */
using System;
using System.Runtime.Serialization;

namespace Brabebex.Connector.Client.Model
{
	[DataContract]
	public sealed class Bit
	{
		[DataMember (Name = "id")]
		public string ID { get; set; }

		[DataMember (Name = "recordTime")]
		public Int64 RecordTime { get; set; }

		[DataMember (Name = "duration")]
		public double Duration { get; set; }

		[DataMember (Name = "url")]
		public string Url { get; set; }

		[DataMember (Name = "comment")]
		public string Comment { get; set; }

		[DataMember (Name = "author")]
		public User User { get; set; }

		[DataMember (Name = "avatar")]
		public Avatar Avatar { get; set; }

		[DataMember (Name = "geoInformation")]
		public GeoData GeoData { get; set; }

		public const string PostBit = "bit";
	}
}
