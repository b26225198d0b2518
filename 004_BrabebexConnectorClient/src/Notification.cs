/*
 * Data contract for a pushed notification: a signed type code that is -1 until set, and a
 * string-keyed body of arbitrary values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brabebex.Connector.Client
{
    [DataContract]
	internal class Notification
	{
		[DataMember(
			Name = "type"
		)]
		internal SByte Type = -1;

		[DataMember(
			Name = "body"
		)]
		internal IDictionary<String, Object> Body;
	}
}
