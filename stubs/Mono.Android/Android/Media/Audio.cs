// Stand-in for Android.Media's AudioTrack and AudioRecord: the phone's speaker and microphone.
// The microphone reads 16-bit mono PCM in real time from the WAV file the host names; the speaker plays
// in real time into speaker.wav in the device folder. Both give periodic position notices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.OS;

namespace Android.Media
{
	public enum Encoding { Pcm16bit = 2 }
	public enum ChannelOut { Mono = 4 }
	public enum ChannelIn { Mono = 16 }
	public enum ChannelConfiguration { Mono = 2 }
	public enum Stream { Music = 3 }
	public enum AudioTrackMode { Stream = 1 }
	public enum AudioSource { Mic = 1 }
	public enum AudioTrackState { Uninitialized = 0, Initialized = 1 }
	public enum State { Uninitialized = 0, Initialized = 1 }
	public enum PlayState { Stopped = 1, Paused = 2, Playing = 3 }
	public enum RecordState { Stopped = 1, Recording = 3 }

	/// <summary>
	/// A real-time clock in audio frames, with position notices every period frames to a looper.
	/// </summary>
	abstract class AudioClock
	{
		protected readonly object Lock = new object();
		readonly Looper _looper = Looper.MyLooper() == Looper.MainLooper ? null : Looper.MyLooper();
		protected readonly int SampleRate;
		int _period;
		long _nextNotice;
		Action _notice;

		protected AudioClock(int sampleRate)
		{
			SampleRate = sampleRate;
		}

		protected void SetNotice(Action notice)
		{
			lock (Lock)
				_notice = notice;
		}

		public void SetPeriod(int periodInFrames)
		{
			lock (Lock)
			{
				_period = periodInFrames;
				_nextNotice = Position + periodInFrames;
			}
		}

		protected abstract long Position { get; }

		/// <summary>Call with Lock held after the position moved.</summary>
		protected void Moved()
		{
			while (_period > 0 && _notice != null && Position >= _nextNotice)
			{
				_nextNotice += _period;
				var notice = _notice;
				(_looper ?? Looper.MainLooper).Post(notice, 0, null);
			}
		}
	}

	public class AudioTrack : Java.Lang.Object
	{
		public interface IOnPlaybackPositionUpdateListener : Runtime.IJavaObject
		{
			void OnMarkerReached(AudioTrack track);
			void OnPeriodicNotification(AudioTrack track);
		}

		sealed class Output : AudioClock
		{
			readonly AudioTrack _track;
			readonly Queue<short> _buffer = new Queue<short>();
			readonly int _capacity;
			long _played;
			bool _draining;
			Thread _thread;

			public Output(AudioTrack track, int sampleRate, int bufferBytes) : base(sampleRate)
			{
				_track = track;
				_capacity = Math.Max(bufferBytes / 2, sampleRate / 10);
			}

			protected override long Position
			{
				get { return _played; }
			}

			public void Listen(IOnPlaybackPositionUpdateListener listener)
			{
				SetNotice(() => listener.OnPeriodicNotification(_track));
			}

			/// <summary>Blocks while the buffer is full, unless the track is stopped: a paused track keeps its data.</summary>
			public int Write(short[] data, int offset, int size)
			{
				lock (Lock)
				{
					for (var i = 0; i < size; i++)
					{
						while (_buffer.Count >= _capacity && _track.PlayState != PlayState.Stopped)
							Monitor.Wait(Lock);
						if (_buffer.Count >= _capacity)
							return i;
						_buffer.Enqueue(data[offset + i]);
					}
					return size;
				}
			}

			public void Start()
			{
				lock (Lock)
				{
					_draining = false;
					if (_thread != null)
						return;
					_thread = new Thread(Play) { IsBackground = true, Name = "AudioTrack" };
					_thread.Start();
				}
			}

			public void Drain()
			{
				lock (Lock)
				{
					_draining = true;
					Monitor.PulseAll(Lock);
				}
			}

			public void Flush()
			{
				lock (Lock)
				{
					_buffer.Clear();
					Monitor.PulseAll(Lock);
				}
			}

			/// <summary>Every 20 ms the samples due since the start go to the speaker.</summary>
			void Play()
			{
				var clock = System.Diagnostics.Stopwatch.StartNew();
				long due = 0;
				while (true)
				{
					Thread.Sleep(20);
					short[] chunk;
					lock (Lock)
					{
						if (_track.PlayState != PlayState.Playing && !(_draining && _buffer.Count > 0))
						{
							_thread = null;
							Monitor.PulseAll(Lock);
							return;
						}
						var target = clock.ElapsedMilliseconds * SampleRate / 1000;
						var count = (int)Math.Min(target - due, _buffer.Count);
						due = Math.Max(due + count, target - SampleRate / 10);
						chunk = new short[count];
						for (var i = 0; i < count; i++)
							chunk[i] = _buffer.Dequeue();
						_played += count;
						Moved();
						Monitor.PulseAll(Lock);
					}
					Speaker.Write(chunk, SampleRate);
				}
			}
		}

		readonly Output _output;

		public AudioTrack(Stream streamType, int sampleRateInHz, ChannelConfiguration channelConfig, Encoding audioFormat, int bufferSizeInBytes, AudioTrackMode mode)
		{
			_output = new Output(this, sampleRateInHz, bufferSizeInBytes);
			State = AudioTrackState.Initialized;
			PlayState = PlayState.Stopped;
		}

		public static int GetMinBufferSize(int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat)
		{
			return sampleRateInHz / 5;
		}

		public AudioTrackState State { get; private set; }

		public PlayState PlayState { get; private set; }

		public void Play()
		{
			PlayState = PlayState.Playing;
			_output.Start();
		}

		/// <summary>What was written and not yet played stays, for Play to go on with; Flush drops it.</summary>
		public void Pause()
		{
			PlayState = PlayState.Paused;
		}

		/// <summary>What was written is still played out, then the track stops.</summary>
		public void Stop()
		{
			PlayState = PlayState.Stopped;
			_output.Drain();
		}

		public void Flush()
		{
			_output.Flush();
		}

		public void Release()
		{
			Stop();
			State = AudioTrackState.Uninitialized;
		}

		public int Write(short[] audioData, int offsetInShorts, int sizeInShorts)
		{
			return _output.Write(audioData, offsetInShorts, sizeInShorts);
		}

		public void SetPlaybackPositionUpdateListener(IOnPlaybackPositionUpdateListener listener)
		{
			_output.Listen(listener);
		}

		public int SetPositionNotificationPeriod(int periodInFrames)
		{
			_output.SetPeriod(periodInFrames);
			return 0;
		}
	}

	public class AudioRecord : Java.Lang.Object
	{
		public interface IOnRecordPositionUpdateListener : Runtime.IJavaObject
		{
			void OnMarkerReached(AudioRecord recorder);
			void OnPeriodicNotification(AudioRecord recorder);
		}

		sealed class Input : AudioClock
		{
			readonly AudioRecord _record;
			short[] _samples = new short[0];
			System.Diagnostics.Stopwatch _clock;
			long _read;
			long _captured;

			public Input(AudioRecord record, int sampleRate) : base(sampleRate)
			{
				_record = record;
			}

			protected override long Position
			{
				get { return _captured; }
			}

			public void Listen(IOnRecordPositionUpdateListener listener)
			{
				SetNotice(() => listener.OnPeriodicNotification(_record));
			}

			public void Start(short[] samples)
			{
				lock (Lock)
				{
					_samples = samples;
					_clock = System.Diagnostics.Stopwatch.StartNew();
					_read = _captured = 0;
				}
			}

			/// <summary>Blocks until the samples asked for have been "spoken" into the microphone.</summary>
			public int Read(short[] data, int offset, int size)
			{
				while (true)
				{
					lock (Lock)
					{
						if (_record.RecordingState != RecordState.Recording)
							return 0;
						_captured = _clock.ElapsedMilliseconds * SampleRate / 1000;
						Moved();
						if (_captured - _read >= size)
						{
							for (var i = 0; i < size; i++, _read++)
								data[offset + i] = _read < _samples.Length ? _samples[_read] : (short)0;
							return size;
						}
					}
					Thread.Sleep(5);
				}
			}
		}

		readonly Input _input;

		public AudioRecord(AudioSource audioSource, int sampleRateInHz, ChannelIn channelConfig, Encoding audioFormat, int bufferSizeInBytes)
		{
			_input = new Input(this, sampleRateInHz);
			SampleRate = sampleRateInHz;
			State = State.Initialized;
			RecordingState = RecordState.Stopped;
		}

		int SampleRate { get; set; }

		public static int GetMinBufferSize(int sampleRateInHz, ChannelIn channelConfig, Encoding audioFormat)
		{
			return sampleRateInHz / 5;
		}

		public State State { get; private set; }

		public RecordState RecordingState { get; private set; }

		public void StartRecording()
		{
			_input.Start(Microphone.Read(SampleRate));
			RecordingState = RecordState.Recording;
		}

		public void Stop()
		{
			RecordingState = RecordState.Stopped;
		}

		public void Release()
		{
			Stop();
			State = State.Uninitialized;
		}

		public int Read(short[] audioData, int offsetInShorts, int sizeInShorts)
		{
			return _input.Read(audioData, offsetInShorts, sizeInShorts);
		}

		public void SetRecordPositionUpdateListener(IOnRecordPositionUpdateListener listener)
		{
			_input.Listen(listener);
		}

		public int SetPositionNotificationPeriod(int periodInFrames)
		{
			_input.SetPeriod(periodInFrames);
			return 0;
		}
	}

	/// <summary>The host's WAV file: 16-bit PCM, mixed to mono and resampled to the rate asked for.</summary>
	static class Microphone
	{
		public static short[] Read(int sampleRate)
		{
			var device = Host.Device.Current;
			if (device == null || device.MicrophoneWav == null || !File.Exists(device.MicrophoneWav))
				return new short[0];
			using (var reader = new BinaryReader(File.OpenRead(device.MicrophoneWav)))
			{
				reader.ReadBytes(12);
				int channels = 1, rate = sampleRate;
				while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
				{
					var id = new string(reader.ReadChars(4));
					var length = reader.ReadInt32();
					if (id == "fmt ")
					{
						reader.ReadInt16();
						channels = reader.ReadInt16();
						rate = reader.ReadInt32();
						reader.ReadBytes(length - 8);
					}
					else if (id == "data")
					{
						var frames = Math.Min(length, (int)(reader.BaseStream.Length - reader.BaseStream.Position)) / 2 / channels;
						var source = new short[frames];
						for (var i = 0; i < frames; i++)
						{
							var sum = 0;
							for (var c = 0; c < channels; c++)
								sum += reader.ReadInt16();
							source[i] = (short)(sum / channels);
						}
						var result = new short[(long)frames * sampleRate / rate];
						for (var i = 0; i < result.Length; i++)
							result[i] = source[(long)i * rate / sampleRate];
						return result;
					}
					else
					{
						reader.ReadBytes(length);
					}
				}
			}
			return new short[0];
		}
	}

	/// <summary>speaker.wav in the device folder: everything played, in order.</summary>
	static class Speaker
	{
		static readonly object _lock = new object();

		public static string File
		{
			get { return Path.Combine(Host.Device.Current.Folder, "speaker.wav"); }
		}

		public static void Write(short[] samples, int sampleRate)
		{
			if (samples.Length == 0 || Host.Device.Current == null)
				return;
			lock (_lock)
			{
				using (var stream = new FileStream(File, FileMode.OpenOrCreate, FileAccess.ReadWrite))
				{
					var writer = new BinaryWriter(stream);
					if (stream.Length < 44)
					{
						writer.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
						writer.Write(36);
						writer.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
						writer.Write(16);
						writer.Write((short)1);
						writer.Write((short)1);
						writer.Write(sampleRate);
						writer.Write(sampleRate * 2);
						writer.Write((short)2);
						writer.Write((short)16);
						writer.Write(System.Text.Encoding.ASCII.GetBytes("data"));
						writer.Write(0);
					}
					stream.Seek(0, SeekOrigin.End);
					foreach (var sample in samples)
						writer.Write(sample);
					var dataLength = (int)stream.Length - 44;
					stream.Seek(4, SeekOrigin.Begin);
					writer.Write(36 + dataLength);
					stream.Seek(40, SeekOrigin.Begin);
					writer.Write(dataLength);
					writer.Flush();
				}
			}
		}
	}
}
