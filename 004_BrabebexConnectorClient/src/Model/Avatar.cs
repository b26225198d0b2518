/*
 * Data contract for an avatar's id, upload time and URL, plus the resource name used when posting
 * one.
 */
using System;
using System.Runtime.Serialization;

namespace Brabebex.Connector.Client.Model
{
	[DataContract]
	public sealed class Avatar
	{
		[DataMember (Name = "id")]
		public string ID { get; set; }

		[DataMember (Name = "uploadTime")]
		public Int64 UploadTime { get; set; }

		[DataMember (Name = "url")]
		public string Url { get; set; }

		public const string PostAvatar = "avatar";
	}
}
