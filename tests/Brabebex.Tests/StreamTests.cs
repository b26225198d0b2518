using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Host;
using Brabebex.Connector;
using Com.Brabebex.Shared.Sound;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// The stream through the Android stand-in with the server running: hearing a channel's bits, and
	/// recording one and sending it.
	/// </summary>
	[Collection("Server")]
	public class StreamTests
	{
		readonly ServerFixture _f;

		public StreamTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		[Fact]
		public void TheStreamPlaysTheChannelsBitsInTurnPausesResumesAndPlaysANewOneLive()
		{
			var wav = Speech("Hello from the channel, one two three four");
			var clip = Clip(wav, 2.5);
			var seconds = clip.Duration.TotalSeconds;
			using (var ann = _f.SignIn("Ann"))
			using (var bob = _f.SignIn("Bob"))
			using (var app = new AppDevice())
			{
				// a picture 200x100 (as far as the stand-in's decoder reads)
				ann.User.CreateNewAvatar(new byte[] { 0x89, 0x50, 0x4e, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 200, 0, 0, 0, 100, 8 }, true);
				Lobby(ann).EnterChat();
				Lobby(ann).SendBit(clip.Audio, TimeSpan.FromSeconds(2.5));
				Lobby(bob).SendBit(clip.Audio, TimeSpan.FromSeconds(2.4));
				var first = Lobby(ann).QueryHistory().Count() - 2;
				var people = Lobby(ann).QueryParticipants().Count();
				app.WaitFor("#TutorialSkipButton");
				app.Device.Tap("TutorialSkipButton");
				app.WaitFor("#StreamChatNameText \"Lobby\"", "#StreamPeopleInCountText \"" + people + "\"", "\"00:02.5\"", "\"00:02.4\"");

				app.Device.Row("StreamBitsGallery", first);
				app.WaitFor("#StreamUserNameText \"Ann\"", "#StreamUserImage image bitmap 200x100");
				app.WaitFor("#StreamUserNameText \"Bob\"");
				Thread.Sleep(700);
				app.Device.Tap("StreamBottomButton");
				app.WaitFor("\"Channel paused\"", "#StreamBottomButton \"Play\"");
				var paused = Heard(app);
				Thread.Sleep(1000);
				Assert.Equal(paused, Heard(app));
				app.Device.Tap("StreamBottomButton");
				Assert.InRange(PlayedOut(app, 2 * seconds), 2 * seconds - 0.1, 2 * seconds + 0.1);
				int rate, micRate;
				var said = Phone.Envelope(Phone.ReadWav(wav, out micRate), micRate, seconds);
				var heard = Phone.Envelope(Phone.ReadWav(Path.Combine(app.Folder, "speaker.wav"), out rate), rate, seconds);
				Assert.True(Phone.Correlation(said, heard) > 0.8);

				using (var cid = _f.SignIn("Cid"))
					Lobby(cid).SendBit(clip.Audio, TimeSpan.FromSeconds(2.3));
				app.WaitFor("#StreamUserNameText \"Cid\"", "\"00:02.3\"");
				Assert.InRange(PlayedOut(app, 3 * seconds), 3 * seconds - 0.1, 3 * seconds + 0.1);
			}
		}

		[Fact]
		public void AGuestSignsUpThenRecordsABitThatReachesTheChannelButNotATooShortOrDiscardedOne()
		{
			using (var dan = _f.SignIn("Dan"))
			using (var app = new AppDevice(Speech("Hello everybody in the lobby, this is my first bit, how are you all doing today")))
			{
				Bit received = null;
				dan.OnChatBitEvent += (sender, e) => received = e.Bit;
				Lobby(dan).EnterChat();
				app.WaitFor("#TutorialSkipButton");
				app.Device.Tap("TutorialSkipButton");
				app.WaitFor("#StreamChatNameText \"Lobby\"");
				app.Device.Tap("StreamRecordButton");
				app.WaitFor("\"Registration needed\"", "Sign up now?");
				app.Device.Tap("AlertDialogPositive1Button");
				app.Device.Tap("LoginSignUpEmailButton");
				app.Device.Type("LoginSignUpEmailEdit", "eve" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org");
				app.Device.Type("LoginSignUpNameEdit", "Eve");
				app.Device.Type("LoginSignUpPasswordEdit", "secret1");
				app.Device.Tap("LoginSignUpEmailOkButton");
				app.WaitFor("#AskPhoneSkipButton");
				app.Device.Tap("AskPhoneSkipButton");
				app.WaitFor("\"Thanks for signing up!\"");

				var recording = Stopwatch.StartNew();
				app.Device.Tap("StreamRecordButton");
				app.WaitFor("#StreamRecordingTimeText \"00:01\"", "#StreamBottomButton \"Discard\"");
				Thread.Sleep(Math.Max(0, 2000 - (int)recording.ElapsedMilliseconds));
				app.Device.Tap("StreamRecordButton");
				Assert.True(ServerFixture.WaitFor(() => received != null));
				Assert.Equal("Eve", received.User.Profile.Name);
				Assert.InRange(received.Duration.TotalSeconds, 1.8, 2.3);
				app.WaitFor("#StreamUserNameText \"Eve\"");

				app.Device.Press("StreamRecordButton");
				Thread.Sleep(500);
				app.Device.Release("StreamRecordButton");
				app.WaitFor("\"Bit too short\"");
				app.Device.Tap("AlertDialogPositive1Button");
				app.Device.Tap("StreamRecordButton");
				app.WaitFor("#StreamRecordingTimeText \"00:01\"");
				app.Device.Tap("StreamBottomButton");
				app.WaitFor("#StreamBottomButton \"Pause\"");
				Thread.Sleep(1000);
				using (var guest = _f.NewService().Connect(Credentials.None))
					Assert.Equal(received.ID, Lobby(guest).QueryHistory().Last().ID);
			}
		}

		static Chat Lobby(Session session)
		{
			return session.QueryAvailableChats(Chat.Type.Public).First(x => x.Name == "Lobby");
		}

		static double Heard(AppDevice app)
		{
			var speaker = new FileInfo(Path.Combine(app.Folder, "speaker.wav"));
			return speaker.Exists ? (speaker.Length - 44) / 16000.0 : 0;
		}

		/// <summary>The seconds on the speaker once it has about that many and then goes quiet.</summary>
		static double PlayedOut(AppDevice app, double seconds)
		{
			Assert.True(ServerFixture.WaitFor(() => Heard(app) > seconds - 0.1));
			for (double last = -1; last != Heard(app); Thread.Sleep(500))
				last = Heard(app);
			return Heard(app);
		}

		/// <summary>A WAV of espeak-ng saying the text.</summary>
		static string Speech(string text)
		{
			var wav = Path.Combine(Path.GetTempPath(), "brabebex-speech-" + Guid.NewGuid().ToString("N") + ".wav");
			Process.Start(new ProcessStartInfo("espeak-ng", "-w \"" + wav + "\" \"" + text + "\"") { UseShellExecute = false }).WaitForExit();
			return wav;
		}

		/// <summary>The first seconds of a WAV as the app records them, on a headless device.</summary>
		static RecorderResult Clip(string wav, double seconds)
		{
			var device = Device.StartHeadless(wav + ".device", wav);
			RecorderResult result = null;
			Action<AudioEvent<RecorderResult>> completion = e => result = e.Result;
			device.Run(() => { Recorder.Instance.OnCompletion += completion; Recorder.Instance.StartAsync(); });
			Thread.Sleep(TimeSpan.FromSeconds(seconds));
			device.Run(() => Recorder.Instance.StopAsync());
			Assert.True(ServerFixture.WaitFor(() => result != null));
			device.Run(() => Recorder.Instance.OnCompletion -= completion);
			device.Stop();
			return result;
		}
	}
}
