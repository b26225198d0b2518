using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brabebex.Connector;
using Com.Brabebex.Gui.Panels;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// Private chats between two users, each signed in on a device of their own, with the server running.
	/// </summary>
	[Collection("Server")]
	public class PrivateChatTests
	{
		readonly ServerFixture _f;

		public PrivateChatTests(ServerFixture fixture)
		{
			_f = fixture;
		}

		static HostDevice LogIn(Credentials credentials, string microphoneWav)
		{
			var app = SignUpTests.LoginPanel(microphoneWav);
			app.Do("tap LoginLoginTabButton", "type LoginLoginEmailEdit " + credentials.userEMail, "type LoginLoginPasswordEdit secret", "tap LoginLoginEmailOkButton");
			app.WaitFor("#StreamChatNameText", "\"You are logged in.\"");
			return app;
		}

		[Fact]
		public void AChatStartedFromABitCarriesBitsBothWays()
		{
			var wav = Path.Combine(Path.GetTempPath(), "brabebex-private-chat.wav");
			Process.Start(new ProcessStartInfo("espeak-ng", "-w \"" + wav + "\" \"Hello, this is a private message.\"") { UseShellExecute = false }).WaitForExit();
			var service = _f.NewService();
			var ann = _f.SignUp(service, "Ann");
			var bea = _f.SignUp(service, "Bea");
			using (var session = service.Connect(bea))
				session.QueryAvailableChats(Chat.Type.Public).First(x => x.Name == "Lobby").SendBit(new byte[] { 1, 2, 3 }, TimeSpan.FromSeconds(1.5));

			using (var a = LogIn(ann, wav))
			using (var b = LogIn(bea, wav))
			{
				a.WaitFor("#StreamUserNameText \"Bea\"");
				a.Do("tap StreamStartChatButton");
				a.WaitFor("#PrivateChatUserNameText \"Bea\"", "#PrivateChatRecordButton");
				a.Do("tap PrivateChatRecordButton", "wait 2000", "tap PrivateChatRecordButton");
				a.WaitFor("#PrivateChatItemCurBitImage image");

				b.Do("menu", "row list 2");
				b.WaitFor("#PrivateChatsItemUserName \"Ann\"");
				b.Do("row PrivateChatsListView 0");
				b.WaitFor("#PrivateChatUserNameText \"Ann\"", "#PrivateChatItemOppBitImage image");
				b.Do("row PrivateChatListView 1");
				b.WaitFor("#PrivateChatItemOppPlayImage image PrivateChatPause");
				var speaker = new FileInfo(Path.Combine(b.Folder, "speaker.wav"));
				Assert.True(ServerFixture.WaitFor(() => { speaker.Refresh(); return speaker.Exists && speaker.Length > 16000; }));
				b.Do("tap PrivateChatRecordButton", "wait 2000", "tap PrivateChatRecordButton");

				a.WaitFor("#PrivateChatItemOppBitImage image");
			}
		}

		sealed class OldBit : Bit
		{
			readonly DateTime _time;
			public OldBit(int daysAgo) { _time = DateTime.UtcNow.AddDays(-daysAgo); }
			public override DateTime DateTime { get { return _time; } }
			public override string ID { get { return "b1"; } }
			public override Location Location { get { return null; } }
			public override Chat Chat { get { return null; } }
			public override User User { get { return null; } }
			public override Avatar Avatar { get { return null; } }
			public override TimeSpan Duration { get { return TimeSpan.Zero; } }
			public override Avatar QueryAvatar() { return null; }
			public override byte[] QueryAudio() { return null; }
			public override User QuerySender() { return null; }
			public override Task<byte[]> QueryAudioAsync() { return null; }
		}

		[Fact]
		public void BitsOlderThanSixDaysGetATimeHeaderAtEachNewDate()
		{
			var items = new[] { 9, 9, 8 }.Select(days => new ChatItem(new OldBit(days), false)).ToList();
			items[0].RefreshStroke(StrokeType.Null, DateTime.MinValue);
			for (var i = 1; i < items.Count; i++)
				items[i].RefreshStroke(items[i - 1].StrokeType, items[i - 1].BitTime);
			Assert.Equal(new[] { true, false, true }, items.Select(x => x.StrokeIsVisible));
		}
	}
}
