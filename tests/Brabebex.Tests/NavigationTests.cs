using System.IO;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// The sliding menu, Back and the settings screen, through the Android stand-in with the server running.
	/// </summary>
	[Collection("Server")]
	public class NavigationTests
	{
		readonly ServerFixture _f;

		public NavigationTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		[Fact]
		public void TheMenuOpensEachPanelBackWalksBackAndTwiceOnTheStreamLeaves()
		{
			using (var app = new AppDevice(user: _f.SignUp(_f.NewService(), "Me")))
			{
				var panels = new[] { "#StreamChatNameText \"Lobby\"", "#ChannelsListView", "#PrivateChatsRootView", "#ProfileEditProfileButton", "#WiFiOnlyCheckbox" };
				app.WaitFor(panels[0]);
				for (var row = 1; row < panels.Length; row++)
				{
					app.MenuRow(row);
					app.WaitFor(panels[row]);
					app.Device.Wait(100);
					Assert.DoesNotContain("#list", app.Screen);
				}
				for (var row = panels.Length - 2; row >= 0; row--)
				{
					app.Device.Back();
					app.WaitFor(panels[row]);
				}

				var deviceId = File.ReadAllText(Path.Combine(app.Folder, "android_id"));
				Assert.True(ServerFixture.WaitFor(() => _f.Server.IsConnected(deviceId)));
				app.Device.Back();
				app.Device.Wait(2600);
				app.Device.Back();
				app.WaitFor("\"Press back again to close the app.\"", "activity Com.Brabebex.Gui.MainActivity");
				app.Device.Back();
				app.WaitFor("activity (none)");
				Assert.True(ServerFixture.WaitFor(() => !_f.Server.IsConnected(deviceId)));
			}
		}

		[Fact]
		public void TheSettingsSurviveARestartAndLogOutLeavesAGuest()
		{
			using (var app = new AppDevice(user: _f.SignUp(_f.NewService(), "Me")))
			{
				var d = app.Device;
				app.WaitFor("#StreamChatNameText \"Lobby\"");
				app.MenuRow(4);
				Assert.Matches("#LogoutLayout\\s+TextView \"Log out\"", app.WaitFor("#LogoutLayout"));
				d.Tap("WiFiLayout");
				d.Tap("WorkInBackgroundLayout");
				d.PressDialog(1);
				d.Tap("NotificationsLayout");
				d.PressDialog(1);
				d.PressDialog(3);

				app.Stop();
				app.Start();
				d = app.Device;
				app.WaitFor("#StreamChatNameText \"Lobby\"");
				app.MenuRow(4);
				app.WaitFor("\"Use Wi-Fi only\" [x]", "#CurrentBackgroundStatus \"Off\"", "#CurrentNotificationsStatus \"New private message, A friend joined\"");

				d.Tap("LogoutLayout");
				app.WaitFor("\"You are logged out.\"");
				d.Tap("AlertDialogPositive1Button");
				app.MenuRow(0);
				d.Tap("StreamRecordButton");
				app.WaitFor("\"Registration needed\"", "\"You need an account to do this. Sign up now?\"", "#AlertDialogPositive1Button \"Register\"");
			}
		}
	}
}
