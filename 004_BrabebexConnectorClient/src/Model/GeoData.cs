/*
 * Holds latitude and longitude in degrees, sent as "lt" and "lg", plus the tracking resource name.
 */
using System.Runtime.Serialization;

namespace Brabebex.Connector.Client.Model
{
	[DataContract]
	public sealed class GeoData
	{
		[DataMember(Name = "lt")]
		public double LatitudeDegrees { get; set; }

		[DataMember (Name = "lg")]
		public double LongitudeDegrees { get; set; }

		public const string Track = "track";
	}
}
