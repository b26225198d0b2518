using System;
using System.IO;
using System.Linq;
using Android.OS;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// Crash reports and the analytics and view-server calls, through the app with the server running.
	/// </summary>
	[Collection("Server")]
	public class CrashTests
	{
		readonly ServerFixture _f;

		public CrashTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		[Fact]
		public void AnExceptionOnTheUiThreadIsKeptOfferedAtTheNextStartAndSent()
		{
			using (var app = new AppDevice())
			{
				app.WaitFor("activity Com.Brabebex.Gui.TutorialActivity");
				new Handler(Looper.MainLooper).Post(() => { throw new InvalidOperationException("Crash for the test"); });
				Assert.True(ServerFixture.WaitFor(() => app.Device.Crashed != null));
				var traces = Path.Combine(app.Folder, "files", "crashes");
				Assert.Single(Directory.GetFiles(traces));

				app.Stop();
				app.Start();
				app.WaitFor("#TutorialSkipButton");
				app.Device.Tap("TutorialSkipButton");
				app.WaitFor("activity Com.Brabebex.Gui.MainActivity", "\"Crash report\"", "[0] <Send>");
				app.Device.PressDialog(0);
				Assert.True(ServerFixture.WaitFor(() => _f.Server.Crashes.Any(x => x["raw"].Contains("Crash for the test")
					&& x["device_id"] == File.ReadAllText(Path.Combine(app.Folder, "android_id")))));
				Assert.True(ServerFixture.WaitFor(() => Directory.GetFiles(traces).Length == 0));
			}
		}

		[Fact]
		public void TheFirstStartLogsTheAnalyticsSessionAndTheFirstEntryInTheStream()
		{
			// a new process: the stream's first entry is still to come
			Com.Brabebex.Gui.Panels.StreamPanel.FirstEnteringFlurry = true;
			using (var app = new AppDevice())
			{
				app.WaitFor("#TutorialSkipButton");
				app.Device.Tap("TutorialSkipButton");
				app.WaitFor("activity Com.Brabebex.Gui.MainActivity");
				Assert.Contains("FlurryAgent.onStartSession", app.Log);
				Assert.Contains("logEvent(Ljava/lang/String;Z)V on com/flurry/android/FlurryAgent (\"First enter in Stream\", True)", app.Log);
				Assert.Contains("ViewServer.get", app.Log);
			}
		}
	}
}
