using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Com.Brabebex.Shared.Sound;
using Com.Brabebex.Shared.Sound.Ogg;
using Com.Brabebex.Shared.Sound.Speex;
using Xunit;

namespace Brabebex.Tests
{
	[CollectionDefinition("Sound", DisableParallelization = true)]
	public class SoundCollection
	{
	}

	/// <summary>
	/// Voice clips through Recorder.Instance and Player.Instance as the panels use them, on the
	/// stand-in's microphone (a spoken WAV) and speaker (speaker.wav), in real time.
	/// </summary>
	[Collection("Sound")]
	public class SoundTests
	{
		[Fact]
		public void RecordsTwoSecondsEncodesDecodesAndPlaysThem()
		{
			var recording = Phone.Record(TimeSpan.FromSeconds(60), TimeSpan.FromSeconds(2), r => r.StopAsync());
			var result = recording.Result;
			Assert.False(result.HasError, result.Error?.ToString());
			Assert.InRange(result.Duration.TotalSeconds, 1.7, 2.4);
			Assert.True(recording.EventsOnUiThread);
			Assert.InRange(recording.Progress.Count, 10, 25);
			Assert.Equal(TimeSpan.FromSeconds(60), recording.Progress.Last().Limit);

			// an Ogg Speex clip: header page, comment page, audio pages up to the end-of-stream page
			var pages = Pages(result.Audio);
			Assert.Equal("Speex   ", Encoding.ASCII.GetString(result.Audio, pages[0].Body, 8));
			Assert.Equal(80, pages[0].Length);
			var header = new SpeexHeader();
			var packet = new OggPacket();
			var pinned = GCHandle.Alloc(result.Audio, GCHandleType.Pinned);
			packet.InternalStruct.packet = pinned.AddrOfPinnedObject() + pages[0].Body;
			packet.InternalStruct.bytes = pages[0].Length;
			header.FromPacket(packet);
			pinned.Free();
			Assert.Equal(8000, header.InternalStruct.rate);
			Assert.Equal(2, header.InternalStruct.frames_per_packet);
			Assert.True(pages.Count >= 3);
			Assert.True(pages.Last().EndOfStream);
			Assert.Equal(result.Duration.TotalSeconds, pages.Last().Granule / 8000.0, 3);

			var played = Assert.Single(Phone.Play(result.Audio));
			Assert.False(played.HasError, played.Error?.ToString());
			int rate;
			var speaker = Phone.ReadWav(Phone.Speaker, out rate);
			Assert.InRange(speaker.Length / (double)rate, result.Duration.TotalSeconds - 0.1, result.Duration.TotalSeconds + 0.1);

			// not silence, and loud where the speech was loud
			int micRate;
			var microphone = Phone.ReadWav(Phone.Device.MicrophoneWav, out micRate);
			var heard = Phone.Envelope(speaker, rate, 1.8);
			var said = Phone.Envelope(microphone, micRate, 1.8);
			Assert.InRange(heard.Max() / said.Max(), 0.5, 2);
			Assert.True(Phone.Correlation(said, heard) > 0.8, "correlation " + Phone.Correlation(said, heard));
		}

		[Fact]
		public void StopsRecordingAtTheLimit()
		{
			var started = DateTime.UtcNow;
			var result = Phone.Record(TimeSpan.FromSeconds(1)).Result;
			Assert.False(result.HasError, result.Error?.ToString());
			Assert.InRange(result.Duration.TotalSeconds, 1, 1.05);
			Assert.InRange((DateTime.UtcNow - started).TotalSeconds, 1, 6);
			Assert.Equal(TimeSpan.FromSeconds(1), result.Limit);
			Assert.True(Pages(result.Audio).Last().EndOfStream);
		}

		[Fact]
		public void PlaysAClipAloneAfterAPauseWhileStoppedACancelledClipOrQuickStarts()
		{
			var clip = Phone.Record(TimeSpan.FromSeconds(1)).Result;
			Action<int> play = starts =>
			{
				Assert.False(Assert.Single(Phone.Play(clip.Audio, starts)).HasError);
				int rate;
				var seconds = Phone.ReadWav(Phone.Speaker, out rate).Length / (double)rate;
				Assert.InRange(seconds, clip.Duration.TotalSeconds - 0.1, clip.Duration.TotalSeconds + 0.1);
			};
			Phone.Device.Run(() => Player.Instance.PauseAsync());
			play(1);
			// nothing more of a cancelled clip is heard, now or with the next one
			Phone.Device.Run(() => Player.Instance.StartAsync(clip.Audio));
			Thread.Sleep(300);
			Phone.Device.Run(() => Player.Instance.CancelAsync());
			var heard = new FileInfo(Phone.Speaker).Length;
			Thread.Sleep(300);
			Assert.InRange(new FileInfo(Phone.Speaker).Length - heard, 0, 1600);
			play(1);
			// the first of three quick starts plays
			play(3);
		}

		[Fact]
		public void ACorruptPacketEndsTheClipWithAFormatErrorAlone()
		{
			var audio = Phone.Record(TimeSpan.FromSeconds(1)).Result.Audio;
			var page = Pages(audio)[2];
			// a narrowband mode of 9 is no valid Speex packet; the page's CRC is made again
			audio[page.Body] = 0x48;
			Array.Clear(audio, page.Start + 22, 4);
			uint crc = 0;
			for (var i = page.Start; i < page.Body + page.Length; i++)
			{
				crc ^= (uint)audio[i] << 24;
				for (var b = 0; b < 8; b++)
					crc = (crc & 0x80000000) != 0 ? crc << 1 ^ 0x04c11db7 : crc << 1;
			}
			BitConverter.GetBytes(crc).CopyTo(audio, page.Start + 22);
			Assert.IsType<FormatException>(Assert.Single(Phone.Play(audio)).Error);
		}

		sealed class Page
		{
			public int Start;
			public int Body;
			public int Length;
			public long Granule;
			public bool EndOfStream;
		}

		static List<Page> Pages(byte[] ogg)
		{
			var pages = new List<Page>();
			for (var at = 0; at < ogg.Length; )
			{
				Assert.Equal("OggS", Encoding.ASCII.GetString(ogg, at, 4));
				int segments = ogg[at + 26];
				var page = new Page { Start = at, Body = at + 27 + segments, EndOfStream = (ogg[at + 5] & 4) != 0, Granule = BitConverter.ToInt64(ogg, at + 6) };
				for (var i = 0; i < segments; i++)
					page.Length += ogg[at + 27 + i];
				pages.Add(page);
				at = page.Body + page.Length;
			}
			return pages;
		}
	}
}
