using System;
using System.IO;
using System.Text.RegularExpressions;
using Brabebex.Connector;
using Brabebex.Connector.Client;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// Pushes from the server's push stand-in to the app, with the server running.
	/// </summary>
	[Collection("Server")]
	public class PushTests
	{
		readonly ServerFixture _f;

		public PushTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		/// <summary>The app on the stream as this user, once its push token has reached the server.</summary>
		AppDevice OnTheStream(Credentials user)
		{
			var app = new AppDevice(user: user);
			app.WaitFor("activity Com.Brabebex.Gui.MainActivity", "#StreamChatNameText");
			var deviceId = File.ReadAllText(Path.Combine(app.Folder, "android_id"));
			Assert.True(ServerFixture.WaitFor(() => { try { return _f.Server.PushTokenOf(deviceId) != null; } catch (Exception) { return false; } }));
			return app;
		}

		[Fact]
		public void ABitInAPrivateChatNotifiesTheOtherUserAndOpensThePrivateChats()
		{
			var service = _f.NewService();
			var bea = _f.SignUp(service, "Bea");
			string beaId;
			using (var session = service.Connect(bea))
				beaId = ((UserClient)session.User).ID;

			using (var app = OnTheStream(bea))
			using (var abe = _f.SignIn("Abe"))
			{
				abe.CreateChat("Abe and Bea", Chat.Type.Private, abe.User, abe.FindUserById(beaId)).SendBit(new byte[] { 1, 2 }, TimeSpan.FromSeconds(1));

				app.WaitFor("notification 1 Brabebex: 1 new bits in your private chats", "#CommonMissedBitsCountText \"1\"");
				app.Device.Menu();
				Assert.Matches(new Regex("#SlidingMenuRowTitle \"Private chats\"\\s+TextView #SlidingMenuRowMissedBits \"1\""), app.WaitFor("#SlidingMenuRowMissedBits \"1\""));

				app.Device.OpenNotification(1);
				app.WaitFor("#PrivateChatsRootView", "Abe");
			}
		}

		[Fact]
		public void AContactWhoSignsUpNotifiesAndOpensAChatWithThem()
		{
			var service = _f.NewService();
			var ada = _f.SignUp(service, "Ada");
			var cal = "cal" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
			var evesPhone = "+44" + Guid.NewGuid().GetHashCode().ToString("x");
			using (var session = service.Connect(ada))
				session.PublishContacts(new[] { new Contact { Name = "Cal", EMails = { cal } }, new Contact { Name = "Eve", Phones = { evesPhone } } });

			using (var app = OnTheStream(ada))
			{
				_f.NewService().Register(new Profile { Domain = Domain.Brabebex, Login = cal, EMail = cal, Name = "Cal" }, "secret");

				app.WaitFor("notification 3 Brabebex: Cal joined Brabebex");
				app.Device.OpenNotification(3);
				app.WaitFor("#PrivateChatUserNameText \"Cal\"");

				// the sign-up's ask-phone step sets the phone after the account exists
				using (var eve = _f.SignIn("Eve"))
				{
					var profile = eve.User.Profile;
					profile.Phone = evesPhone;
					eve.User.UpdateProfile(profile);
				}
				app.WaitFor("notification 3 Brabebex: Eve joined Brabebex");
			}
		}
	}
}
