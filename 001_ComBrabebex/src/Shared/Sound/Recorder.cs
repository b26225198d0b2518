using Com.Brabebex.Shared.Sound.Ogg;
using Com.Brabebex.Shared.Sound.Speex;
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Com.Brabebex.Shared.Sound
{
    /// <summary>
    /// Records one clip at a time from the microphone and encodes it as Speex in Ogg, as the Player
    /// reads it: a page with the Speex header, a page with the comment packet, then audio pages.
    /// Progress and completion are posted to the context on which Instance was first touched.
    /// </summary>
    public class Recorder : IRecorderAsync, INativeRecorderPositionUpdateListener
    {
        private static readonly Recorder recorderInstance = new Recorder();
        // The Player decodes a packet into at most 320 samples, so a packet holds two frames.
        private const int FramesPerPacket = 2;
        private static readonly int SampleRate = NativeRecorderAndroid.SampleRate;

        private readonly SynchronizationContext syncContext;
        private volatile State state = State.Idle;
        private long recordedSamples;

        // The Ogg stream of the recording in progress.
        private OggStreamState oggStreamState;
        private OggPacket oggPacket;
        private OggPage oggPage;
        private MemoryStream output;

        public event Action<AudioEvent<Progress>> OnProgress;
        public event Action<AudioEvent<RecorderResult>> OnCompletion;

        public enum State
        {
            Idle,
            Recording,
            Stopping,
            Cancelling
        }

        public Recorder()
        {
            syncContext = SynchronizationContext.Current ?? new SynchronizationContext();
            Limit = TimeSpan.FromSeconds(60);
        }

        public static Recorder Instance
        {
            get { return recorderInstance; }
        }

        /// <summary>
        /// The longest clip: a recording that reaches it stops and completes by itself.
        /// </summary>
        public TimeSpan Limit { get; set; }

        public void StartAsync()
        {
            lock (this)
            {
                // A recording in progress is not restarted; the call is ignored.
                if (state != State.Idle)
                    return;
                state = State.Recording;
                recordedSamples = 0;
            }
            var thread = new Thread(Record) { IsBackground = true, Name = "Recorder" };
            thread.Start();
        }

        /// <summary>
        /// Ends the recording; OnCompletion carries what was recorded.
        /// </summary>
        public void StopAsync()
        {
            lock (this)
            {
                if (state == State.Recording)
                    state = State.Stopping;
            }
        }

        /// <summary>
        /// Ends the recording; OnCompletion carries an OperationCanceledException and no audio.
        /// </summary>
        public void CancelAsync()
        {
            lock (this)
            {
                if (state == State.Recording || state == State.Stopping)
                    state = State.Cancelling;
            }
        }

        /// <summary>
        /// Called every 100 ms of recorded audio on the thread the microphone reports to.
        /// </summary>
        public void PositionNotification()
        {
            if (state != State.Recording)
                return;
            var progress = new Progress(Elapsed(Interlocked.Read(ref recordedSamples)), Limit);
            syncContext.Post(_ =>
            {
                if (state == State.Recording && OnProgress != null)
                    OnProgress(new AudioEvent<Progress>(progress));
            }, null);
        }

        private static TimeSpan Elapsed(long samples)
        {
            return TimeSpan.FromMilliseconds(samples * 1000.0 / SampleRate);
        }

        private void Record()
        {
            var limit = Limit;
            RecorderResult result;
            INativeRecorder nativeRecorder = null;
            try
            {
                using (var encoder = new SpeexEncoder())
                {
                    BeginStream(encoder);
                    nativeRecorder = new NativeRecorderAndroid();
                    nativeRecorder.SetPositionUpdateListener(this);
                    nativeRecorder.SetPositionNotificationPeriod(SampleRate / 10);
                    nativeRecorder.StartRecording();

                    // Each packet is written once the next one is read, so that the last one can
                    // carry the end-of-stream flag.
                    var samples = new short[encoder.FrameSize * FramesPerPacket];
                    var packet = new byte[samples.Length];
                    int packetLength = -1;
                    long limitSamples = (long)(limit.TotalSeconds * SampleRate);
                    while (state == State.Recording && recordedSamples < limitSamples && Read(nativeRecorder, samples))
                    {
                        if (packetLength >= 0)
                            WritePacket(packet, packetLength, recordedSamples, false);
                        packetLength = packet.Length;
                        encoder.Encode(samples, samples.Length, packet, ref packetLength);
                        Interlocked.Add(ref recordedSamples, samples.Length);
                    }
                    nativeRecorder.Stop();
                    if (packetLength >= 0)
                        WritePacket(packet, packetLength, recordedSamples, true);
                    WritePages(true);
                    result = new RecorderResult(output.ToArray(), Elapsed(recordedSamples), limit);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message != null)
                    Console.WriteLine(ex.Message);
                else
                    Console.WriteLine("Unknown Error occured while recording");

                result = new RecorderResult(ex, limit);
            }
            finally
            {
                if (nativeRecorder != null)
                    nativeRecorder.Release();
                EndStream();
            }

            bool cancelled;
            lock (this)
            {
                cancelled = state == State.Cancelling;
                state = State.Idle;
            }
            FireOnCompletion(cancelled ? new RecorderResult(new OperationCanceledException(), limit) : result);
        }

        /// <summary>
        /// Fills samples from the microphone; false when it stopped giving any.
        /// </summary>
        private static bool Read(INativeRecorder nativeRecorder, short[] samples)
        {
            int count = 0;
            while (count < samples.Length)
            {
                int read = nativeRecorder.Read(samples, count, samples.Length - count);
                if (read <= 0)
                    return false;
                count += read;
            }
            return true;
        }

        /// <summary>
        /// Starts the Ogg stream with the Speex header and the comment packet, each on a page of its own.
        /// </summary>
        private void BeginStream(SpeexEncoder encoder)
        {
            output = new MemoryStream();
            oggPacket = new OggPacket();
            oggPage = new OggPage();
            oggStreamState = new OggStreamState();
            oggStreamState.Init(new Random().Next());

            var header = encoder.Header(FramesPerPacket);
            WritePacket(header, header.Length, 0, false);
            WritePages(true);

            // Comment packet: vendor length and vendor (little-endian, as on these machines), no
            // user comments.
            var vendor = Encoding.ASCII.GetBytes("Encoded with Speex");
            var comment = new byte[4 + vendor.Length + 4];
            BitConverter.GetBytes(vendor.Length).CopyTo(comment, 0);
            vendor.CopyTo(comment, 4);
            WritePacket(comment, comment.Length, 0, false);
            WritePages(true);
        }

        private void WritePacket(byte[] data, int count, long granulepos, bool last)
        {
            oggPacket.InternalStruct.b_o_s = oggPacket.InternalStruct.packetno == 0 ? 1 : 0;
            oggPacket.InternalStruct.e_o_s = last ? 1 : 0;
            oggPacket.InternalStruct.granulepos = granulepos;
            oggStreamState.PacketIn(oggPacket, data, count);
            oggPacket.InternalStruct.packetno++;
            WritePages(false);
        }

        /// <summary>
        /// Writes the full pages to the output, or with flush everything the stream holds.
        /// </summary>
        private void WritePages(bool flush)
        {
            while ((flush ? oggStreamState.Flush(oggPage) : oggStreamState.PageOut(oggPage)) != 0)
                oggPage.WriteTo(output);
        }

        private void EndStream()
        {
            if (oggStreamState != null)
                oggStreamState.Dispose();
            oggStreamState = null;
            output = null;
        }

        private void FireOnCompletion(RecorderResult recorderResult)
        {
            // The handler is invoked on the captured context, not on the recording thread.
            syncContext.Post(_ =>
            {
                if (OnCompletion != null)
                    OnCompletion(new AudioEvent<RecorderResult>(recorderResult));
            }, null);
        }
    }
}
