using System;
using System.Linq;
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
				app.Device.Row("TutorialPager", 3);
				app.WaitFor("#TutorialIndicator page 4/4", "#TutorialStep4Text", "#TutorialSkipButton \"Close\"");
				app.Device.Tap("TutorialSkipButton");
				app.WaitFor("activity Com.Brabebex.Gui.MainActivity", "#StreamChatNameText \"Lobby\"", "\"00:02.5\"");

				app.Stop();
				app.Start();
				app.WaitFor("activity Com.Brabebex.Gui.MainActivity", "#StreamChatNameText \"Lobby\"");
				Assert.Single(app.Log.Split('\n').Where(x => x.Contains("cmp=Com.Brabebex.Gui.TutorialActivity")));
			}
		}
	}
}
