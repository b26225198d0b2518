using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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

		[Fact]
		public void AHistoryPageIsTheOneAskedForAlsoWhileAnotherIsOnItsWay()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				var music = ann.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music");
				music.SendBit(new byte[] { 1 }, TimeSpan.FromSeconds(1));
				music.SendBit(new byte[] { 2 }, TimeSpan.FromSeconds(2));
				var all = music.QueryHistory().ToList();
				Assert.Equal(all[all.Count - 2].ID, music.QueryHistory(1, 1).Single().ID);
				music.EnterChat();
				var latest = music.QueryHistoryAsync();
				Assert.Equal(all[all.Count - 2].ID, music.QueryHistoryAsync(1, 1).Result.Single().ID);
				Assert.Equal(all.Last().ID, latest.Result.Last().ID);
			}
		}

		[Fact]
		public void ASessionConnectedWhileTheServerIsDownEndsAtOnce()
		{
			_f.Server.Stop();
			try
			{
				var session = _f.NewService().Connect(Credentials.None);
				Thread.Sleep(1000);
				Assert.True(Task.Run(() => session.Dispose()).Wait(5000));
			}
			finally
			{
				_f.Server.Start();
			}
		}
	}
}
