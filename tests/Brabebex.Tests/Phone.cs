using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Host;
using Com.Brabebex.Shared.Sound;
using Xunit;

namespace Brabebex.Tests
{
	/// <summary>
	/// One headless device for the sound tests, kept for the whole run (the Player and Recorder
	/// singletons bind to its UI thread): its microphone reads a sentence spoken by espeak-ng.
	/// The Recorder and Player are driven from the UI thread, as the panels do.
	/// </summary>
	public static class Phone
	{
		static readonly Lazy<Device> _device = new Lazy<Device>(() =>
		{
			var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phone");
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			var wav = Path.Combine(folder, "speech.wav");
			var espeak = Process.Start(new ProcessStartInfo("espeak-ng", "-w \"" + wav + "\" \"Hello, this is a short voice message for the sound test. One, two, three, four, five.\"") { UseShellExecute = false });
			espeak.WaitForExit();
			Assert.True(File.Exists(wav), "espeak-ng made no WAV");
			var device = Device.StartHeadless(Path.Combine(folder, "device"), wav);
			// the Player singleton may still play an earlier app's clip, now onto this device's speaker
			device.Run(() =>
			{
				if (Player.Instance.PlayerState == Player.State.Playing || Player.Instance.PlayerState == Player.State.Paused)
					Player.Instance.CancelAsync();
			});
			return device;
		});

		public static Device Device
		{
			get { return _device.Value; }
		}

		public static string Speaker
		{
			get { return Path.Combine(Device.Folder, "speaker.wav"); }
		}

		public sealed class Recording
		{
			public RecorderResult Result;
			public readonly List<Progress> Progress = new List<Progress>();
			public bool EventsOnUiThread = true;
		}

		/// <summary>
		/// Records with the given limit; after stopAfter (if given) calls stop on the UI thread.
		/// </summary>
		public static Recording Record(TimeSpan limit, TimeSpan? stopAfter = null, Action<Recorder> stop = null)
		{
			var recording = new Recording();
			var done = new ManualResetEventSlim();
			var ui = Device.Run(() => Thread.CurrentThread);
			Action<AudioEvent<Progress>> progress = e =>
			{
				recording.EventsOnUiThread &= Thread.CurrentThread == ui;
				recording.Progress.Add(e.Result);
			};
			Action<AudioEvent<RecorderResult>> completion = e =>
			{
				recording.EventsOnUiThread &= Thread.CurrentThread == ui;
				recording.Result = e.Result;
				done.Set();
			};
			Device.Run(() =>
			{
				Recorder.Instance.OnProgress += progress;
				Recorder.Instance.OnCompletion += completion;
				Recorder.Instance.Limit = limit;
				Recorder.Instance.StartAsync();
			});
			try
			{
				if (stopAfter != null)
				{
					Thread.Sleep(stopAfter.Value);
					Device.Run(() => stop(Recorder.Instance));
				}
				Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "the recording did not complete");
			}
			finally
			{
				Device.Run(() =>
				{
					Recorder.Instance.OnProgress -= progress;
					Recorder.Instance.OnCompletion -= completion;
				});
			}
			return recording;
		}

		/// <summary>
		/// Plays a clip from a silent speaker and returns its completions once the speaker has played it out.
		/// </summary>
		public static List<PlayerResult> Play(byte[] audio, int starts = 1)
		{
			File.Delete(Speaker);
			var results = new List<PlayerResult>();
			var done = new ManualResetEventSlim();
			Action<AudioEvent<PlayerResult>> completion = e =>
			{
				results.Add(e.Result);
				done.Set();
			};
			Device.Run(() =>
			{
				Player.Instance.OnCompletion += completion;
				for (var i = 0; i < starts; i++)
					Player.Instance.StartAsync(audio);
			});
			try
			{
				Assert.True(done.Wait(TimeSpan.FromSeconds(20)), "the playback did not complete");
				// the track plays out what it holds after the decoder reached the end
				for (long length = -1; length != SpeakerLength(); Thread.Sleep(500))
					length = SpeakerLength();
			}
			finally
			{
				Device.Run(() => Player.Instance.OnCompletion -= completion);
			}
			return results;
		}

		static long SpeakerLength()
		{
			return File.Exists(Speaker) ? new FileInfo(Speaker).Length : 0;
		}

		/// <summary>16-bit mono PCM samples of a WAV file, and its rate.</summary>
		public static short[] ReadWav(string path, out int rate)
		{
			rate = 0;
			using (var reader = new BinaryReader(File.OpenRead(path)))
			{
				reader.ReadBytes(12);
				while (true)
				{
					var id = Encoding.ASCII.GetString(reader.ReadBytes(4));
					var length = reader.ReadInt32();
					if (id == "fmt ")
						rate = BitConverter.ToInt32(reader.ReadBytes(length), 4);
					else if (id != "data")
						reader.ReadBytes(length);
					else
					{
						var samples = new short[Math.Min(length, reader.BaseStream.Length - reader.BaseStream.Position) / 2];
						for (var i = 0; i < samples.Length; i++)
							samples[i] = reader.ReadInt16();
						return samples;
					}
				}
			}
		}

		/// <summary>Loudness: the RMS of each 100 ms of the first seconds.</summary>
		public static double[] Envelope(short[] samples, int rate, double seconds)
		{
			var window = rate / 10;
			return Enumerable.Range(0, (int)(seconds * 10))
				.Select(w => Math.Sqrt(samples.Skip(w * window).Take(window).Select(s => (double)s * s).DefaultIfEmpty(0).Average()))
				.ToArray();
		}

		public static double Correlation(double[] a, double[] b)
		{
			double ma = a.Average(), mb = b.Average();
			var cov = a.Zip(b, (x, y) => (x - ma) * (y - mb)).Sum();
			return cov / Math.Sqrt(a.Sum(x => (x - ma) * (x - ma)) * b.Sum(y => (y - mb) * (y - mb)));
		}
	}
}
