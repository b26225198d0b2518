using System;
using System.Linq;
using Brabebex.Connector;
using Brabebex.Connector.Client;
using Brabebex.Connector.Client.Model;
using Xunit;

namespace Brabebex.Tests
{
	public class WireMappingTests
	{
		[Fact]
		public void DomainMapsToItsWireStringsAndRejectsOthers()
		{
			Assert.Equal(new[] { "BRABEBEX", "FACEBOOK", "TWITTER" },
				new[] { Domain.Brabebex, Domain.Facebook, Domain.Twitter }.Select(x => x.Serialize()));
			Assert.Equal(Domain.Twitter, "TWITTER".DeserializeDomain());
			Assert.Null(((Domain?)null).Serialize());
			Assert.Throws<InvalidOperationException>(() => ((string)null).DeserializeDomain());
		}

		[Fact]
		public void ProfileEnumsMapToTheirWireStringsBothWays()
		{
			Assert.Equal("FEMALE", ((Gender?)Gender.Female).Serialize());
			Assert.Equal(Gender.Male, "MALE".DeserializeGender());
			Assert.Null(((string)null).DeserializeGender());
			Assert.Throws<InvalidOperationException>(() => "male".DeserializeGender());

			Assert.Equal("ONLINE", ((OnlineStatus?)OnlineStatus.Online).Serialize());
			Assert.Equal(OnlineStatus.Offline, "OFFLINE".DeserializeOnlineStatus());

			var orientations = new[] { "BISEXUAL", "GAY", "HETERO", "NO_ANSWER", "OTHER" };
			Assert.Equal(new Orientation?[] { Orientation.Bi, Orientation.Gay, Orientation.Hetero, Orientation.NoAnswer, Orientation.Other },
				orientations.Select(x => x.DeserializeOrientation()));
			Assert.Equal(orientations, orientations.Select(x => x.DeserializeOrientation().Serialize()));

			var statuses = Enum.GetValues(typeof(RelationshipStatus)).Cast<RelationshipStatus?>().ToArray();
			Assert.Equal(statuses, statuses.Select(x => x.Serialize().DeserializeRelationshipStatus()));
			Assert.Equal("IN_A_RELATIONSHIP", ((RelationshipStatus?)RelationshipStatus.InARelationship).Serialize());
			Assert.Equal(RelationshipStatus.ItsComplicated, "ITS_COMPLICATED".DeserializeRelationshipStatus());
		}

		[Fact]
		public void ChatTypesMapToTheServerChannelTypes()
		{
			Assert.Equal("PUBLIC", Chat.Type.Public.Serialize());
			Assert.Equal("GEO", Chat.Type.GeoEnabled.Serialize());
			Assert.Equal("CHAT", Chat.Type.Private.Serialize());
			Assert.Equal(new[] { Chat.Type.Public, Chat.Type.GeoEnabled, Chat.Type.Private },
				new[] { "PUBLIC", "GEO", "CHAT" }.Select(x => x.DeserializeChatType()).ToArray());
			Assert.Throws<InvalidOperationException>(() => "PRIVATE".DeserializeChatType());
		}
	}
}
