using System;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Locations;
using Brabebex.Connector;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// Channels and location through the Android stand-in as a user goes, with the server running.
	/// </summary>
	[Collection("Server")]
	public class ChannelsTests
	{
		readonly ServerFixture _f;

		public ChannelsTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		[Fact]
		public void AvailableAndLockedChannelsFollowThePositionAndPickingOneSwitchesTheStream()
		{
			int people;
			using (var bob = _f.SignIn("Bob"))
			{
				var music = bob.QueryAvailableChats(Chat.Type.Public).Single(x => x.Name == "Music");
				music.SendBit(new byte[] { 1, 2, 3 }, TimeSpan.FromSeconds(1.5));
				people = music.QueryParticipants().Count() + 1;
			}
			using (var app = SignedIn("Kim"))
			{
				Place(app, 50.0920, 14.4213);
				app.MenuRow(1);
				var screen = app.WaitFor("\"Lobby\"", "\"Music\"", "\"Old Town\"", "#ChannelItemDistText \"500 m\"");
				Assert.DoesNotContain("Harbour", screen);
				app.Device.Tap("ChannelsLockedButton");
				Assert.DoesNotContain("Old Town", app.WaitFor("\"Harbour\""));
				app.Device.Row("ChannelsListView", 0);
				app.WaitFor("\"Channel locked\"");
				app.Device.Tap("AlertDialogPositive1Button");
				Assert.DoesNotContain("Channel locked", app.Screen);
				app.Device.Tap("ChannelsAvailableButton");
				app.Device.Row("ChannelsListView", 1);
				app.WaitFor("#StreamChatNameText \"Music\"", "\"00:01.5\"", "#StreamPeopleInCountText \"" + people + "\"");
			}
		}

		[Fact]
		public void APositionNearALockedChannelUnlocksItAndTheLocationLogListsIt()
		{
			using (var app = SignedIn("Quinn"))
			{
				app.MenuRow(1);
				Assert.DoesNotContain("Harbour", app.WaitFor("\"Lobby\"", "\"Music\""));
				app.Device.Tap("ChannelsLockedButton");
				app.WaitFor("\"Harbour\"");
				app.Device.Tap("ChannelsAvailableButton");
				// the unlock reaches the app as a push
				var deviceId = File.ReadAllText(Path.Combine(app.Folder, "android_id"));
				Assert.True(ServerFixture.WaitFor(() => _f.Server.PushTokenOf(deviceId) != null));
				Place(app, 53.5551, 9.9661);
				app.WaitFor("\"Harbour\"", "#ChannelItemDistText \"1 km\"");
				app.Device.Tap("ChannelsLockedButton");
				Assert.DoesNotContain("Harbour", app.WaitFor("\"Old Town\""));
				app.MenuRow(4);
				app.Device.Tap("InvisibleButton");
				app.WaitFor("activity Com.Brabebex.LocationLogActivity", "Lat: 53.55510, Lon: 9.96610");
				Device.SetLocation(53.5461, 9.9661);
				app.WaitFor("Lat: 53.55510, Lon: 9.96610", "Lat: 53.54610, Lon: 9.96610");
			}
		}

		[Fact]
		public void WithNoProviderEnabledTheEnableLocationsScreenShowsOnce()
		{
			Device.SetLocationProviders();
			try
			{
				using (var app = new AppDevice())
				{
					app.WaitFor("activity Com.Brabebex.EnableLocationsActivity", "\"Open settings\"");
					app.Device.Tap("EnableLocationsPositiveButton");
					Assert.Equal(Android.Provider.Settings.ActionLocationSourceSettings, app.Device.StartedIntents.Last().Action);
					app.Device.Back();
					app.WaitFor("activity Com.Brabebex.Gui.TutorialActivity");
					app.Stop();
					app.Start();
					app.WaitFor("activity Com.Brabebex.Gui.TutorialActivity");
					app.Device.Wait(300);
					Assert.Single(app.Log.Split('\n'), x => x.Contains("cmp=Com.Brabebex.EnableLocationsActivity"));
				}
			}
			finally
			{
				Device.SetLocationProviders(LocationManager.GpsProvider, LocationManager.NetworkProvider, LocationManager.PassiveProvider);
			}
		}

		/// <summary>A device of a new user signed in by e-mail, past the tutorial, on the stream.</summary>
		AppDevice SignedIn(string name)
		{
			var app = new AppDevice(user: _f.SignUp(_f.NewService(), name));
			app.WaitFor("#StreamChatNameText \"Lobby\"");
			return app;
		}

		/// <summary>The device takes the position; the location log has it once the server has it.</summary>
		static void Place(AppDevice app, double latitude, double longitude)
		{
			Device.SetLocation(latitude, longitude);
			var log = Path.Combine(app.Folder, "sdcard", "location.log");
			Assert.True(ServerFixture.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains(string.Format("Lat: {0:f5}, Lon: {1:f5}", latitude, longitude))));
		}
	}
}
