using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Brabebex.Connector;
using Brabebex.Connector.Client;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// The connector's jobs through BrabebexServiceClient and RestSharpClientFactory, against the backend stand-in.
	/// </summary>
	[Collection("Server")]
	public class ConnectorTests
	{
		readonly ServerFixture _f;

		public ConnectorTests(ServerFixture fixture)
		{
			_f = fixture;
			TinyIoC.TinyIoCContainer.Current.Register<ILocationProvider>(fixture.Location);
		}

		static string Id(User user)
		{
			return ((UserClient)user).ID;
		}

		static Exception Innermost(Exception e)
		{
			while (e.InnerException != null)
				e = e.InnerException;
			return e;
		}

		[Fact]
		public void RegisterThenConnectSignsInAsTheNewUser()
		{
			var service = _f.NewService();
			var credentials = _f.SignUp(service, "Ann");
			using (var session = service.Connect(credentials))
			{
				Assert.Equal("Ann", session.User.Profile.Name);
				Assert.Equal(credentials.userEMail, session.User.Profile.Login);
			}
		}

		[Fact]
		public void GuestListsPublicChannelsOnly()
		{
			using (var session = _f.NewService().Connect(Credentials.None))
			{
				Assert.Null(session.User);
				Assert.Equal(new[] { "Lobby", "Music" }, session.QueryAvailableChats(Chat.Type.Public).Select(x => x.Name).ToArray());
				Assert.Throws<AggregateException>(() => session.QueryAvailableChats(Chat.Type.GeoEnabled));
			}
		}

		[Fact]
		public void LoginRefusesAWrongPasswordAndAnUnknownUserEvenOnADeviceThatLoggedInBefore()
		{
			var service = _f.NewService();
			var credentials = _f.SignUp(service, "Bob");
			using (var session = service.Connect(credentials))
				Assert.NotNull(session.User);

			var wrong = Record.Exception(() => service.Connect(new Credentials { userDomain = Domain.Brabebex, userEMail = credentials.userEMail, userPassword = "nope" }));
			Assert.Contains("Invalid password", Innermost(wrong).Message);
			var unknown = Record.Exception(() => service.Connect(new Credentials { userDomain = Domain.Brabebex, userEMail = "nobody@example.org", userPassword = "secret" }));
			Assert.Contains("Invalid user ID", Innermost(unknown).Message);
		}

		[Fact]
		public void GeoChannelsUnlockNearATrackedLocation()
		{
			_f.Location.Move(0, 0);
			using (var ann = _f.SignIn("Ann"))
			{
				Assert.Empty(ann.QueryAvailableChats(Chat.Type.GeoEnabled));
				Assert.Equal(2, ann.QueryAvailableChats(Chat.Type.GeoDisabled).Count());

				_f.Location.Move(50.09, 14.42);
				Assert.Equal(50.09, _f.Server.LocationOf(ann.DeviceID).LatitudeDegrees);
				var unlocked = ann.QueryAvailableChats(Chat.Type.GeoEnabled).Single();
				Assert.Equal("Old Town", unlocked.Name);
				Assert.InRange(unlocked.DistanceInMeters.Value, 100, 1000);
				Assert.Equal("Harbour", ann.QueryAvailableChats(Chat.Type.GeoDisabled).Single().Name);
			}
		}

		[Fact]
		public void PrivateChatIsListedForBothUsersWithItsSubscribers()
		{
			using (var ann = _f.SignIn("Ann"))
			using (var bob = _f.SignIn("Bob"))
			{
				var chat = ann.CreateChat("Ann and Bob", Chat.Type.Private, ann.User, ann.FindUserById(Id(bob.User)));
				Assert.Equal(Chat.Type.Private, chat.ChatType);
				Assert.Equal(chat.ID, bob.QueryAvailableChats(Chat.Type.Private).Single().ID);
				Assert.Equal(chat.ID, ann.QueryAvailableChats(Chat.Type.Private).Single().ID);
				Assert.Equal(new[] { "Ann", "Bob" }, chat.QuerySubscribers().Select(x => x.Profile.Name).OrderBy(x => x).ToArray());
			}
		}

		[Fact]
		public void EnteringAChatMakesTheUserAParticipant()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				var music = ann.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music");
				music.EnterChat();
				Assert.Contains(ann.User.Profile.Login, music.QueryParticipants().Select(x => x.Profile.Login));
			}
		}

		[Fact]
		public void ASentBitIsReadBackWithItsAudio()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				var lobby = ann.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Lobby");
				var audio = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
				var sent = lobby.SendBit(audio, TimeSpan.FromSeconds(2.5));
				Assert.Equal("Ann", sent.User.Profile.Name);

				var read = lobby.QueryHistory().Single(x => x.ID == sent.ID);
				Assert.Equal(2.5, read.Duration.TotalSeconds);
				Assert.Equal("Ann", read.User.Profile.Name);
				Assert.Equal(audio, read.QueryAudio());
			}
		}

		[Fact]
		public void ASecondSessionInTheChannelGetsTheNewBit()
		{
			using (var ann = _f.SignIn("Ann"))
			using (var guest = _f.NewService().Connect(Credentials.None))
			{
				var received = new ManualResetEvent(false);
				Bit bit = null;
				guest.OnChatBitEvent += (sender, e) => { bit = e.Bit; received.Set(); };
				guest.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music").EnterChat();
				Assert.True(ServerFixture.WaitFor(() => _f.Server.IsConnected(guest.DeviceID)));

				var sent = ann.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music").SendBit(new byte[] { 1, 2, 3 }, TimeSpan.FromSeconds(1));
				Assert.True(received.WaitOne(10000));
				Assert.Equal(sent.ID, bit.ID);
				Assert.Equal("Ann", bit.User.Profile.Name);
				Assert.Equal(new byte[] { 1, 2, 3 }, bit.QueryAudio());
			}
		}

		[Fact]
		public void AnotherUserSeesAnUpdatedProfile()
		{
			using (var ann = _f.SignIn("Ann"))
			using (var bob = _f.SignIn("Bob"))
			{
				var profile = ann.User.Profile;
				profile.Name = "Annie";
				profile.Orientation = Orientation.Gay;
				profile.BirthDate = new DateTime(1990, 5, 17);
				ann.User.UpdateProfile(profile);

				var seen = bob.FindUserById(Id(ann.User)).Profile;
				Assert.Equal("Annie", seen.Name);
				Assert.Equal(Orientation.Gay, seen.Orientation);
				Assert.Equal(new DateTime(1990, 5, 17), seen.BirthDate);
			}
		}

		[Fact]
		public void AvatarsAreUploadedMadeCurrentDownloadedAndDeleted()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				var first = ann.User.CreateNewAvatar(new byte[] { 1, 2, 3 }, true);
				var second = ann.User.CreateNewAvatar(new byte[] { 4, 5 });
				second.SetDefault();

				var avatars = ann.User.QueryAvatars().ToList();
				Assert.Equal(new[] { first.ID, second.ID }, avatars.Select(x => x.ID).ToArray());
				Assert.Equal(second.ID, avatars.Single(x => x.IsDefault).ID);
				Assert.Equal(new byte[] { 4, 5 }, avatars[1].QueryAvatarBody());

				first.Delete();
				Assert.Equal(second.ID, ann.User.QueryAvatars().Single().ID);
			}
		}

		[Fact]
		public void BlockingIsKeptOnTheServerAndAReportIsRecorded()
		{
			var service = _f.NewService();
			var credentials = _f.SignUp(service, "Ann");
			using (var ann = service.Connect(credentials))
			using (var bob = _f.SignIn("Bob"))
			{
				var bobSeen = ann.FindUserById(Id(bob.User));
				bobSeen.BlockUser();
				Assert.True(bobSeen.IsBlocked);
				using (var annElsewhere = _f.NewService().Connect(credentials))
					Assert.Equal(Id(bob.User), Id(annElsewhere.GetBlockedUsers().Single()));

				bobSeen.UnblockUser();
				Assert.False(bobSeen.IsBlocked);
				Assert.Empty(ann.GetBlockedUsers());

				bobSeen.Report(TypeReport.Harrassment);
				Assert.Contains(_f.Server.Reports, x => x[0] == Id(ann.User) && x[1] == Id(bob.User) && x[2] == "REPORT_HARASSMENT");
			}
		}

		[Fact]
		public void ContactsAndThePushTokenReachTheServerAndTheUserStaysSignedIn()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				ann.PublishContacts(new[] { new Contact { Name = "Carl", EMails = new List<string> { "carl@example.org" }, Phones = new List<string> { "+420123" } } });
				ann.PublishPushToken("push-token-1");

				Assert.Equal("push-token-1", _f.Server.PushTokenOf(ann.DeviceID));
				Assert.Equal("carl@example.org", _f.Server.ContactsOf(Id(ann.User)).Single().EMails.Single());
				Assert.Empty(ann.QueryAvailableChats(Chat.Type.Private));
			}
		}

		[Fact]
		public void LoggingOffLeavesAGuest()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				ann.Logoff();
				Assert.Null(ann.User);
				Assert.Throws<AggregateException>(() => ann.QueryAvailableChats(Chat.Type.Private));
				Assert.Equal(2, ann.QueryAvailableChats(Chat.Type.Public).Count());
			}
		}

		[Fact]
		public void OfflineServesWhatWasFetchedAndReplaysTheLoginWhenTheServerIsBack()
		{
			var deviceId = Guid.NewGuid().ToString("N");
			var service = _f.NewService(deviceId);
			var credentials = _f.SignUp(service, "Ann");
			string userId;
			using (var online = service.Connect(credentials))
			{
				userId = Id(online.User);
				online.QueryAvailableChats(Chat.Type.Public).ToList();
				online.Logoff();
			}
			// the caches write their index to disk once they have been idle for five seconds
			var index = Path.Combine(Path.GetTempPath(), deviceId, userId, "queries", "index", "value");
			Assert.True(ServerFixture.WaitFor(() => File.Exists(index) && File.ReadAllText(index).Contains("channels/public")));

			_f.Server.Stop();
			Session offline;
			try
			{
				offline = _f.NewService(deviceId).Connect(credentials);
				Assert.Equal("Ann", offline.User.Profile.Name);
				var music = offline.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music");
				music.EnterChat();
			}
			finally
			{
				_f.Server.Start();
			}
			using (offline)
			using (var guest = _f.NewService().Connect(Credentials.None))
			{
				offline.QueryAvailableChats(Chat.Type.Private).ToList();
				var music = guest.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music");
				Assert.Contains(credentials.userEMail, music.QueryParticipants().Select(x => x.Profile.Login));
			}
		}
	}
}
