using System;
using System.IO;
using System.Linq;
using Brabebex.Connector;
using Brabebex.Connector.Client;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// Signing up and logging in through the login panel, on devices of the stand-in with the server running.
	/// </summary>
	[Collection("Server")]
	public class SignUpTests
	{
		readonly ServerFixture _f;

		public SignUpTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		/// <summary>A guest on a fresh device asks for the private chats and takes the prompt to register.</summary>
		public static HostDevice LoginPanel(string microphoneWav = null)
		{
			var app = new HostDevice(microphoneWav);
			app.WaitFor("#TutorialSkipButton");
			app.Do("tap TutorialSkipButton");
			app.WaitFor("#StreamChatNameText");
			app.Do("menu", "row list 2", "tap AlertDialogPositive1Button");
			return app;
		}

		Session Connect(string login, string password)
		{
			return _f.NewService().Connect(new Credentials { userDomain = Domain.Brabebex, userEMail = login, userPassword = password });
		}

		static void Submit(HostDevice app, string button, string message)
		{
			app.Do("tap " + button);
			app.WaitFor("\"" + message + "\"");
			app.Do("tap AlertDialogPositive1Button");
		}

		[Fact]
		public void AnEMailSignUpKeepsThePhoneAndContactsAndLogsInOnAnotherDevice()
		{
			var login = "zed" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
			string folder;
			using (var app = LoginPanel())
			{
				folder = app.Folder;
				File.WriteAllText(Path.Combine(folder, "contacts.txt"), "Bob|+4411|bob@example.org\nCarl|+4422|\n");
				app.Do("tap LoginSignUpEmailButton", "type LoginSignUpEmailEdit " + login, "type LoginSignUpPasswordEdit secret1");
				Submit(app, "LoginSignUpEmailOkButton", "Please enter your name.");
				app.Do("type LoginSignUpNameEdit Zed", "tap LoginSignUpEmailOkButton");
				app.WaitFor("#AskPhoneNumberEdit");
				app.Do("type AskPhoneNumberEdit +4455", "tap AskPhoneOkButton");
				app.WaitFor("#StreamChatNameText");
			}
			using (var zed = Connect(login, "secret1"))
			{
				Assert.Equal("+4455", zed.User.Profile.Phone);
				var id = ((UserClient)zed.User).ID;
				Assert.True(ServerFixture.WaitFor(() => _f.Server.ContactsOf(id).Count == 2));
				Assert.Equal(new[] { "Bob +4411 bob@example.org", "Carl +4422 " }, _f.Server.ContactsOf(id).Select(x => x.Name + " " + string.Join(",", x.Phones) + " " + string.Join(",", x.EMails)));
			}
			using (var app = new HostDevice(null, folder))
			{
				app.WaitFor("#StreamChatNameText");
				app.Do("menu", "row list 2");
				app.WaitFor("#PrivateChatsRootView");
			}

			using (var app = LoginPanel())
			{
				app.Do("tap LoginSignUpEmailButton", "type LoginSignUpEmailEdit " + login, "type LoginSignUpNameEdit Zed", "type LoginSignUpPasswordEdit secret2");
				Submit(app, "LoginSignUpEmailOkButton", "An account with this e-mail already exists.");
				app.Do("tap LoginLoginTabButton", "type LoginLoginEmailEdit " + login, "type LoginLoginPasswordEdit secret2");
				Submit(app, "LoginLoginEmailOkButton", "Wrong e-mail or password.");
				app.Do("type LoginLoginPasswordEdit secret1", "tap LoginLoginEmailOkButton");
				app.WaitFor("#StreamChatNameText", "\"You are logged in.\"");
			}
		}

		[Fact]
		public void FacebookAndTwitterSignUpsGiveUsers()
		{
			var id = Guid.NewGuid().ToString("N").Substring(0, 8);
			using (var app = LoginPanel())
			{
				File.WriteAllText(Path.Combine(app.Folder, "facebook.json"), "{\"id\": \"" + id + "\", \"name\": \"Fay\", \"email\": \"fay" + id + "@example.org\", \"gender\": \"male\", \"picture\": \"me.png\"}");
				// a PNG's header: 640 x 480
				var picture = new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 2, 128, 0, 0, 1, 224, 8, 2, 0, 0, 0 };
				File.WriteAllBytes(Path.Combine(app.Folder, "me.png"), picture);
				app.Do("tap LoginSignUpFacebookButton");
				app.WaitFor("#AskPhoneNumberEdit");
				app.Do("tap AskPhoneSkipButton");
				app.WaitFor("#StreamChatNameText");
				Assert.True(ServerFixture.WaitFor(() => { using (var fay = Connect("fay" + id + "@example.org", id)) return fay.User.Avatar != null; }));
				using (var fay = Connect("fay" + id + "@example.org", id))
				{
					Assert.Equal(Gender.Male, fay.User.Profile.Gender);
					Assert.Equal(picture, fay.User.Avatar.QueryAvatarBody());
				}
			}
			using (var app = LoginPanel())
			{
				File.WriteAllText(Path.Combine(app.Folder, "twitter.json"), "{\"user_id\": \"" + id + "\", \"screen_name\": \"tweety\"}");
				app.Do("tap LoginSignUpTwitterButton");
				app.WaitFor("#AskPhoneNumberEdit");
				using (var tweety = Connect(id, id))
					Assert.Equal("tweety", tweety.User.Profile.Name);
			}
		}
	}
}
