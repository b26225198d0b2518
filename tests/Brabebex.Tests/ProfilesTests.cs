using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Brabebex.Connector;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// Profiles, my profile, a channel's people and inviting friends, through the Android stand-in with the
	/// server running.
	/// </summary>
	[Collection("Server")]
	public class ProfilesTests
	{
		readonly ServerFixture _f;

		public ProfilesTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		AppDevice SignedInApp(Credentials user = null)
		{
			var app = new AppDevice(user: user ?? _f.SignUp(_f.NewService(), "Me"));
			app.WaitFor("#StreamChatNameText \"Lobby\"");
			return app;
		}

		[Fact]
		public void AnotherUsersProfileBlocksAndReportsThemThenUnblocksAndTheMenuShowsMyOwn()
		{
			using (var ann = _f.SignIn("Ann"))
			{
				ann.QueryAvailableChats(Chat.Type.Public).First().SendBit(new byte[] { 1, 2, 3 }, TimeSpan.FromSeconds(2.5));
				using (var app = SignedInApp())
				{
					var d = app.Device;
					app.WaitFor("#StreamUserProfileButton");
					d.Tap("StreamUserProfileButton");
					app.WaitFor("#ProfileUserNameText \"Ann\"", "#ProfileBlockButton");
					var reports = _f.Server.Reports.Count;
					d.Tap("ProfileBlockButton");
					d.PressDialog(1);
					d.PressDialog(1);
					app.WaitFor("#ProfileUnblockButton", "\"Thank you. Your report was sent.\"");
					Assert.Equal("REPORT_HARASSMENT", _f.Server.Reports.Skip(reports).Single()[2]);
					d.Tap("ProfileUnblockButton");
					app.WaitFor("#ProfileBlockButton", "\"The user is unblocked.\"");

					d.Menu();
					d.Row("list", 3);
					app.WaitFor("#ProfileUserNameText \"Me\"", "#ProfileEditProfileButton");
				}
			}
		}

		[Fact]
		public void MyProfileSavesANewNameAndOrientationToTheServer()
		{
			var me = _f.SignUp(_f.NewService(), "Me");
			using (var app = SignedInApp(me))
			{
				var d = app.Device;
				d.Menu();
				d.Row("list", 3);
				d.Tap("ProfileEditProfileButton");
				app.WaitFor("#MyProfileNameText \"Me\"");
				d.Type("MyProfileNameText", "Neo");
				d.Tap("MyProfileSexualOrientationLayout");
				d.PressDialog(1);
				d.Tap("MyProfileSaveChangesButton");
				app.WaitFor("\"Your profile is saved.\"");

				d.PickedFile = Path.Combine(app.Folder, "me.png");
				File.WriteAllBytes(d.PickedFile, new byte[] { 0x89, 0x50, 0x4e, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 200, 0, 0, 0, 100, 8 });
				d.Tap("MyProfileAddPhotoButton");
				app.WaitFor("#ProfileGalleryItemImage image bitmap");
				d.Back();
				app.WaitFor("#ProfileUserImage image bitmap");
			}
			using (var session = _f.NewService().Connect(me))
			{
				Assert.Equal("Neo", session.User.Profile.Name);
				Assert.Equal(Orientation.Hetero, session.User.Profile.Orientation);
			}
		}

		[Fact]
		public void TheChannelsPeopleAreBothSignedInUsersAndOneOpensTheirProfile()
		{
			var ann = "Ann" + Guid.NewGuid().ToString("N").Substring(0, 6);
			var me = "Me" + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (var session = _f.SignIn(ann))
			{
				session.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music").EnterChat();
				using (var app = SignedInApp(_f.SignUp(_f.NewService(), me)))
				{
					app.Device.Menu();
					app.Device.Row("list", 1);
					app.WaitFor("#ChannelItemChannelName \"Music\"");
					app.Device.Row("ChannelsListView", 1);
					app.WaitFor("#StreamChatNameText \"Music\"");
					app.Device.Tap("StreamChannelUsersButton");
					var screen = app.WaitFor("#ChannelUsersChannelNameView \"Music\"", "\"" + ann + "\"", "\"" + me + "\"");
					// the people's rows in the server's order: the one above Ann's name is hers
					app.Device.Row("ChannelUsersGridView", Regex.Matches(screen.Substring(0, screen.IndexOf(ann)), "row ").Count - 1);
					app.WaitFor("#ProfileUserNameText \"" + ann + "\"");
				}
			}
		}

		[Fact]
		public void InvitingTwoContactsStartsAnSmsAndAnEmail()
		{
			using (var app = SignedInApp())
			{
				var d = app.Device;
				File.WriteAllText(Path.Combine(app.Folder, "contacts.txt"), "Bob|+15550001|\nCarl||carl@example.org\n");
				d.Menu();
				d.Row("list", 1);
				d.Tap("ChannelsInviteFriendButton");
				d.Tap("InviteWithPhonebook");
				app.WaitFor("#ContactName \"Bob\"", "#ContactName \"Carl\"");
				d.Row("ContactsListView", 0);
				d.Row("ContactsListView", 1);
				d.Tap("SendInvitesButton");
				Assert.Collection(d.StartedIntents,
					x => Assert.Equal("smsto:+15550001", x.Data.ToString()),
					x => Assert.Equal(new[] { "carl@example.org" }, x.Extras.GetStringArray(Intent.ExtraEmail)));
			}
		}
	}
}
