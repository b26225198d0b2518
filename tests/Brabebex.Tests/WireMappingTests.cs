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
		public void EnumsMapToTheirWireStringsBothWaysNullStaysNullAndOtherStringsAreRejected()
		{
			var domains = new[] { "BRABEBEX", "FACEBOOK", "TWITTER" };
			Assert.Equal(new[] { Domain.Brabebex, Domain.Facebook, Domain.Twitter }, domains.Select(x => x.DeserializeDomain()).ToArray());
			Assert.Equal(domains, domains.Select(x => ((Domain?)x.DeserializeDomain()).Serialize()));
			Assert.Equal("FEMALE", ((Gender?)Gender.Female).Serialize());
			Assert.Equal(Gender.Male, "MALE".DeserializeGender());
			Assert.Equal("ONLINE", ((OnlineStatus?)OnlineStatus.Online).Serialize());
			Assert.Equal(OnlineStatus.Offline, "OFFLINE".DeserializeOnlineStatus());
			var orientations = new[] { "BISEXUAL", "GAY", "HETERO", "NO_ANSWER", "OTHER" };
			Assert.Equal(new Orientation?[] { Orientation.Bi, Orientation.Gay, Orientation.Hetero, Orientation.NoAnswer, Orientation.Other },
				orientations.Select(x => x.DeserializeOrientation()));
			Assert.Equal(orientations, orientations.Select(x => x.DeserializeOrientation().Serialize()));
			var statuses = Enum.GetValues(typeof(RelationshipStatus)).Cast<RelationshipStatus?>().ToArray();
			Assert.Equal(statuses, statuses.Select(x => x.Serialize().DeserializeRelationshipStatus()));
			Assert.Equal("IN_A_RELATIONSHIP", ((RelationshipStatus?)RelationshipStatus.InARelationship).Serialize());
			var chatTypes = new[] { "PUBLIC", "GEO", "CHAT" };
			Assert.Equal(new[] { Chat.Type.Public, Chat.Type.GeoEnabled, Chat.Type.Private }, chatTypes.Select(x => x.DeserializeChatType()).ToArray());
			Assert.Equal(chatTypes, chatTypes.Select(x => x.DeserializeChatType().Serialize()));

			Assert.Null(((string)null).DeserializeGender());
			Assert.Throws<InvalidOperationException>(() => "male".DeserializeGender());
		}
	}
}
