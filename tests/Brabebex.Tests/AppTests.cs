using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Brabebex.Connector;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// The app's start, through the Android stand-in as a user starts it, with the server running.
	/// </summary>
	[Collection("Server")]
	public class AppTests
	{
		readonly ServerFixture _f;

		public AppTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		[Fact]
		public void AFreshDeviceShowsTheTutorialThenTheStreamAndTheNextStartGoesStraightThere()
		{
			using (var author = _f.SignIn("Ann"))
				author.QueryAvailableChats(Chat.Type.Public).First().SendBit(new byte[] { 1, 2, 3 }, TimeSpan.FromSeconds(2.5));

			using (var app = new AppDevice())
			{
				app.WaitFor("activity Com.Brabebex.Gui.TutorialActivity", "#TutorialSkipButton");
				Assert.Contains("START Intent { act=android.intent.action.MAIN cmp=Com.Brabebex.SplashActivity }", app.Log);
				// a tapped thumbnail is the selected one
				app.Device.Row("TutorialBitsGallery", 2);
				Assert.Equal(3, Regex.Matches(app.Screen.Split(new[] { "#GallerySelectionItemImage" }, StringSplitOptions.None)[0], "#GalleryItemImage").Count);
				app.Device.Row("TutorialPager", 3);
				app.WaitFor("#TutorialIndicator page 4/4", "#TutorialStep4Text", "#TutorialSkipButton \"Close\"");
				app.Device.Tap("TutorialSkipButton");
				app.WaitFor("activity Com.Brabebex.Gui.MainActivity", "#StreamChatNameText \"Lobby\"", "\"00:02.5\"");

				app.Stop();
				app.Start();
				app.WaitFor("activity Com.Brabebex.Gui.MainActivity", "#StreamChatNameText \"Lobby\"");
				Assert.Single(app.Log.Split('\n').Where(x => x.Contains("cmp=Com.Brabebex.Gui.TutorialActivity")));

				// Back during the start closes the app with its service stopped
				var deviceId = File.ReadAllText(Path.Combine(app.Folder, "android_id"));
				var logged = app.Log.Length;
				app.Stop();
				app.Start();
				app.Device.Back();
				app.Device.Wait(1500);
				Assert.Contains("activity (none)", app.Screen);
				Assert.DoesNotContain("cmp=Com.Brabebex.Gui.MainActivity", app.Log.Substring(logged));
				Assert.True(ServerFixture.WaitFor(() => !_f.Server.IsConnected(deviceId)));
			}
		}
	}
}
