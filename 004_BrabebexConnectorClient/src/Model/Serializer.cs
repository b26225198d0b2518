/*
 * Converts enum values to and from their upper-case wire strings through small lookup tables, one
 * per enum. Each conversion scans its table with First, so any value or string missing from a
 * table throws InvalidOperationException. Null nullable inputs map to null, except in domain
 * deserialization.
 */
using System;
using System.Linq;

namespace Brabebex.Connector.Client.Model
{

	public static class DomainSerializationExtension
	{
		/// <summary>
		/// Each enum value and each string appears once, so lookups are unambiguous in both
		/// directions, and row order does not matter.
		/// </summary>
		static readonly Tuple<string, Domain>[] domainMappings = {
			Tuple.Create("BRABEBEX", Domain.Brabebex),
			Tuple.Create("FACEBOOK", Domain.Facebook),
			Tuple.Create("TWITTER", Domain.Twitter)
		};

		/// <summary>
		/// A null domain serializes to null; otherwise the lookup is the same as for the
		/// non-nullable overload.
		/// </summary>
		public static string Serialize(this Domain? domain)
		{
			return domain == null ? null : domain.Value.Serialize();
		}

		public static string Serialize(this Domain domain)
		{
			return domainMappings.First(x => x.Item2 == domain).Item1;
		}

		/// <summary>
		/// There is no null check: a null or unknown string, such as lower-case "brabebex", matches
		/// no row and First throws.
		/// </summary>
		public static Domain DeserializeDomain(this string domain)
		{
			return domainMappings.First(x => x.Item1 == domain).Item2;
		}
	}

	public static class GenderSerializationExtension
	{
		static readonly Tuple<string, Gender>[] genderMappings = {
			Tuple.Create("MALE", Gender.Male),
			Tuple.Create("FEMALE", Gender.Female)
		};

		public static string Serialize(this Gender? gender)
		{
			// Matching is exact and case-sensitive, so "MALE" yields Gender.Male but "Male"
			// throws.
			return gender == null ? null : genderMappings.First(x => x.Item2 == gender.Value).Item1;
		}

		public static Gender? DeserializeGender(this string gender)
		{
			return gender == null ? ((Gender?) null) : genderMappings.First(x => x.Item1 == gender).Item2;
		}
	}

	public static class OnlineStatusSerializationExtension
	{

		/// <summary>
		/// Only these two statuses map, so any other status string from the server throws when
		/// deserialized.
		/// </summary>
		static readonly Tuple<string, OnlineStatus>[] onlineStatusMappings = {
			Tuple.Create("ONLINE", OnlineStatus.Online),
			Tuple.Create("OFFLINE", OnlineStatus.Offline)
		};

		public static string Serialize(this OnlineStatus? onlineStatus)
		{
			return onlineStatus == null ? null : onlineStatusMappings.First(x => x.Item2 == onlineStatus.Value).Item1;
		}

		public static OnlineStatus? DeserializeOnlineStatus(this string onlineStatus)
		{
			return onlineStatus == null ? ((OnlineStatus?) null) : onlineStatusMappings.First(x => x.Item1 == onlineStatus).Item2;
		}

	}

	public static class OrientationSerializationExtension
	{
		/// <summary>
		/// Wire names need not match enum names: Orientation.Bi travels as "BISEXUAL" and NoAnswer
		/// as "NO_ANSWER".
		/// </summary>
		static readonly Tuple<string, Orientation>[] orientationMappings = {
			Tuple.Create("BISEXUAL", Orientation.Bi),
			Tuple.Create("GAY", Orientation.Gay),
			Tuple.Create("HETERO", Orientation.Hetero),
			Tuple.Create("NO_ANSWER", Orientation.NoAnswer),
			Tuple.Create("OTHER", Orientation.Other)
		};

		public static string Serialize(this Orientation? orientation)
		{
			return orientation == null ? null : orientationMappings.First(x => x.Item2 == orientation.Value).Item1;
		}

		public static Orientation? DeserializeOrientation(this string orientation)
		{
			return orientation == null ? ((Orientation?) null) : orientationMappings.First(x => x.Item1 == orientation).Item2;
		}

	}

	public static class RelationshipSerializationExtension
	{

		/// <summary>
		/// Every RelationshipStatus member needs a row here, or serializing that member throws.
		/// </summary>
		static readonly Tuple<string, RelationshipStatus>[] relashionshipStatusMappings = {
			Tuple.Create("DIVORCED", RelationshipStatus.Divorced),
			Tuple.Create("ENGAGED", RelationshipStatus.Engaged),
			Tuple.Create("IN_A_RELATIONSHIP", RelationshipStatus.InARelationship),
			Tuple.Create("ITS_COMPLICATED", RelationshipStatus.ItsComplicated),
			Tuple.Create("MARRIED", RelationshipStatus.Married),
			Tuple.Create("OPEN_RELATIONSHIP", RelationshipStatus.OpenRelationship),
			Tuple.Create("SEPARATED", RelationshipStatus.Separated),
			Tuple.Create("SINGLE", RelationshipStatus.Single),
			Tuple.Create("WIDOWED", RelationshipStatus.Widowed)
		};

		public static string Serialize(this RelationshipStatus? relationshipStatus)
		{
			return relationshipStatus == null
				? null
				: relashionshipStatusMappings.First(x => x.Item2 == relationshipStatus.Value).Item1;
		}

		public static RelationshipStatus? DeserializeRelationshipStatus(this string relationshipStatus)
		{
			return relationshipStatus == null
				? ((RelationshipStatus?) null)
				: relashionshipStatusMappings.First(x => x.Item1 == relationshipStatus).Item2;
		}

	}
}
