/*
 * Plays one Ogg Speex clip at a time through the native track, decoding packets as the track asks
 * for more. StartAsync runs Prepare, which loads the whole clip into the Ogg sync state and reads
 * the header and comment packets, and then Start, which pre-fills the track and marks the clip
 * Playing, on a thread-pool thread. From then on each periodic position notification queues a
 * refill that decodes up to five packets. The end of the stream, a cancel or a failure ends the
 * clip with a PlayerResult. The state field, the Ogg objects and the decoder are shared across
 * threads, and decoding and start-up take the lock on this instance.
 */
using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Ogg;
using Com.Brabebex.Shared.Sound.Speex;
using System;
using System.Threading;

namespace Com.Brabebex.Shared.Sound
{
    public class Player : IPlayerAsync, INativePlayerPositionUpdateListener
    {
        /// <summary>
        /// Built when the type is first used; a failing native track leaves it in State.Error
        /// rather than throwing.
        /// </summary>
        private static readonly Player playerInstance = new Player();
        private INativePlayer nativePlayer;
        private State state;
        private SpeexDecoder decoder;
        private OggPacket oggPacket;
        private OggPage oggPage;
        private OggStreamState oggStreamState;
        private OggSyncState oggSyncState;
        /// <summary>
        /// Allocated on the first Prepare and reused by later clips: 640 bytes for one packet, 320
        /// samples for its decoded output.
        /// </summary>
        private byte[] inputBuf;
        private short[] outputBuf;

        /// <summary>
        /// Captured by the constructor from the constructing thread; completion events are posted
        /// to it.
        /// </summary>
        private SynchronizationContext syncContext;


        public event Action<AudioEvent<Progress>> OnProgress;
        public event Action<AudioEvent<PlayerResult>> OnCompletion;

        public enum State
        {
            Initializing,
            Ready,
            Playing,
            Paused,
            Error,
            Stopped
        }

        public Player()
        {
            try
            {
                nativePlayer = new NativePlayerAndroid();
                state = State.Initializing;
                syncContext = SynchronizationContext.Current;
            }
            catch (Exception ex) {
                if (ex.Message != null)
                    Console.WriteLine(ex.Message);
                else
                    Console.WriteLine("Unknown Error occured while Initializing recording");

                state = State.Error;
            }
        }

        public static Player Instance
        {
            get { return playerInstance; }
        }

        public State PlayerState
        {
            get { return state; }
        }



        public void StartAsync(byte[] audio)
        {
            // This early check only avoids queuing work; the same check under the lock decides.
            if (state == State.Playing || state == State.Paused)
                return;

            ThreadPool.QueueUserWorkItem(_ =>
            {
                // Priority is set back in finally because the pool thread is reused by other work.
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                try
                {
                    // One clip is prepared and started at a time, and one that started meanwhile is
                    // not replaced either.
                    lock (this)
                    {
                        if (state == State.Playing || state == State.Paused)
                            return;
                        Prepare(audio);
                        Start();
                    }
                }
                catch (Exception ex)
                {
                    if (ex.Message != null)
                        Console.WriteLine(ex.Message);
                    else
                        Console.WriteLine("Unknown Error occured in StartAsync()");

                    // Failures from Prepare, such as a bad header, or from Start end here with
                    // State.Error and a completion carrying the exception.
                    state = State.Error;
                    FireOnCompletion(new PlayerResult(ex));
                }
                finally
                {
                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                }
            });

        }

        public void CancelAsync()
        {
            Stop(true);
        }

        public void PauseAsync()
        {
            Pause();
        }

        public void ResumeAsync()
        {
            Resume();
        }




        /// <summary>
        /// Called through NativePlayerAndroid each 160 played frames. Decoding runs on a pool
        /// thread so the track's callback returns at once, and it stops at the first packet that
        /// yields no samples or ends the stream.
        /// </summary>
        public void PositionNotification()
        {
            if (state != State.Playing && state != State.Paused)
                return;

            ThreadPool.QueueUserWorkItem(
                _ =>
                {
                    for (int i = 0; i < 5; i++)
                        if (DecodeNextPacket() <= 0)
                            break;
                }
                );
        }

        private void Prepare(byte[] audio)
        {
            // Empty audio only sets State.Error; Start then sees a state other than Ready and
            // completes with InvalidOperationException.
            if (state == State.Playing || state == State.Paused || audio.Length == 0)
            {
                Console.WriteLine("Prepare() method called on illegal state {0} or audio length {1}", state, audio.Length);
                state = State.Error;
            }
            else
            {

                // 160 samples is one 20 ms frame at 8000 Hz; it sizes both buffers and the
                // notification period.
                int frameSize = 160;
                // The decoder is kept across clips; Release drops it and the next Prepare makes a
                // new one.
                if (decoder == null)
                    decoder = new SpeexDecoder();


                // The Ogg objects are recreated for each clip, so no page or packet from an
                // earlier clip carries over.
                oggPacket = new OggPacket();
                oggPage = new OggPage();

                oggStreamState = new OggStreamState();


                oggSyncState = new OggSyncState();

                if (inputBuf == null)
                    inputBuf = new byte[frameSize * 4];

                if (outputBuf == null)
                    outputBuf = new short[frameSize * 2];

                nativePlayer.SetPositionUpdateListener(this);
                nativePlayer.SetPositionNotificationPeriod(frameSize);

                // The whole clip goes into the sync state at once and no bytes are added later, so
                // once PageOut stops returning 1, playback finishes.
                oggSyncState.SetBuffer(audio);
                oggSyncState.Wrote(audio.Length);

                if (!ReadOggHeader())
                    throw new FormatException("OFF format failed");



                Console.WriteLine("PREPARED AND Ready FRAME {0}", frameSize);

                state = State.Ready;
                Console.WriteLine("State.Ready");

            }
        }

        /// <summary>
        /// Consumes the first two pages, each expected to yield one whole packet: the Speex header,
        /// then the comment packet. The packets are only consumed, not parsed; nothing from them is
        /// passed to the decoder.
        /// </summary>
        private bool ReadOggHeader()
        {
            if (oggSyncState.PageOut(oggPage) != 1)
            {
                Console.WriteLine("There is a hole in the header packet data.");
                return false;
            }


            // Init and Reset bind the stream to this clip's serial number before any page is fed
            // to it.
            oggStreamState.Init(oggPage.Serialno());
            oggStreamState.Reset();

            if (oggStreamState.PageIn(oggPage) == -1)
            {
                Console.WriteLine("We got an error while reading the header page.");
                return false;
            }

            if (oggStreamState.PacketOut(oggPacket) != 1)
            {
                Console.WriteLine("There is a hole in the header packet data.");
                return false;
            }


            if (oggSyncState.PageOut(oggPage) != 1)
            {
                Console.WriteLine("There is a hole in the comments packet data.");
                return false;
            }

            if (oggStreamState.PageIn(oggPage) == -1)
            {
                Console.WriteLine("We got an error while reading the comments page.");
                return false;
            }
            if (oggStreamState.PacketOut(oggPacket) != 1)
            {
                Console.WriteLine("There is a hole in the comments packet data.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A playing or paused clip is first stopped with a normal completion, then the native
        /// track is released.
        /// </summary>
        public void Release()
        {
            if (state == State.Playing || state == State.Paused)
                Stop(false);
            decoder = null;
            if (nativePlayer != null)
                nativePlayer.Release();
        }

        public void Start()
        {
            if (state == State.Ready)
            {
                nativePlayer.Play();

                int count = 0;
                int decoded = 0;
                // Pre-fills before the first notification: if each packet decodes to 160 samples
                // and MinBufferSize is 1280, eight packets are written.
                while (count < nativePlayer.MinBufferSize)
                {
                    decoded = DecodeNextPacket();
                    // A negative count means end of stream or a failed packet; at end of stream
                    // while pre-filling, DecodeNextPacket leaves stopping to this method.
                    if (decoded < 0)
                        break;
                    count += decoded;
                }

                // A packet that failed to play, or a cancel, has ended the clip and reported it.
                if (state == State.Error)
                    return;
                // Count 0 here means the stream ended before any samples were decoded, which is
                // reported as a FormatException.
                if (count == 0)
                {
                    state = State.Stopped;
                    nativePlayer.Stop();
                    nativePlayer.Flush();
                    FireOnCompletion(new PlayerResult(new FormatException()));
                }
                else
                {
                    // A clip shorter than the pre-fill is at its end already: it plays out and
                    // completes.
                    lock (this)
                    {
                        state = State.Playing;
                        if (decoded < 0)
                            Stop();
                    }
                    Console.WriteLine("Playing.");
                }
            }
            else
            {
                // A Start without a successful Prepare lands here.
                Console.WriteLine("Start() called on illegal state {0}", state);
                state = State.Error;
                FireOnCompletion(new PlayerResult(new InvalidOperationException()));

            }
        }

        /// <summary>
        /// fromCancel is true only from CancelAsync; Release, Start and DecodeNextPacket pass
        /// false.
        /// </summary>
        private void Stop(bool fromCancel = false)
        {
            try
            {
                Console.WriteLine("Stop(), PlaybackState: {0}", nativePlayer.PlaybackState);
                // Only a Playing or Paused player is stopped normally; any other state reports an
                // InvalidOperationException through OnCompletion.
                if (nativePlayer != null && (state == State.Playing || state == State.Paused) &&
                    (nativePlayer.PlaybackState == PlaybackState.Playing ||
                     nativePlayer.PlaybackState == PlaybackState.Paused ||
                     nativePlayer.PlaybackState == PlaybackState.Stopped))
                {
                    // State changes before the track stops, so any DecodeNextPacket called
                    // afterwards returns -1 without writing.
                    state = State.Stopped;
                    nativePlayer.Stop();
                    // A cancel drops what is queued; at end of stream the track plays it out.
                    if (fromCancel)
                    {
                        nativePlayer.Flush();
                        FireOnCompletion(new PlayerResult(new OperationCanceledException()));
                    }
                    else
                        FireOnCompletion(new PlayerResult());
                }
                else
                {
                    Console.WriteLine("Stop() called on illegal state");
                    state = State.Error;
                    FireOnCompletion(new PlayerResult(new InvalidOperationException()));
                }
            }
            catch (Exception ex)
            {
                if (ex.Message != null)
                    Console.WriteLine(ex.Message);
                else
                    Console.WriteLine("Unknown Error occured in Stop()");

                FireOnCompletion(new PlayerResult(ex));
            }
        }

        public void Pause()
        {
            try
            {

                // Only a playing clip is paused; a paused state would keep StartAsync from playing.
                if (nativePlayer != null && state == State.Playing)
                {
                    Console.WriteLine("Resume(), PlaybackState: {0}", nativePlayer.PlaybackState);

                    state = State.Paused;
                    nativePlayer.Pause();
                }
            }
            catch (Exception ex)
            {
                if (ex.Message != null)
                    Console.WriteLine(ex.Message);
                else
                    Console.WriteLine("Unknown Error occured in Resume()");

                FireOnCompletion(new PlayerResult(ex));
            }
        }

        /// <summary>
        /// Sets Playing whatever the previous state, starts the track and writes two packets at
        /// once so it has data before the next notification. End of stream met here goes through
        /// DecodeNextPacket's own Stop, since the state is already Playing.
        /// </summary>
        public void Resume()
        {
            try
            {
                if (nativePlayer != null)
                {
                    Console.WriteLine("Resume(), PlaybackState: {0}", nativePlayer.PlaybackState);


                    state = State.Playing;
                    nativePlayer.Play();
                    for (int i = 0; i < 2; i++) DecodeNextPacket();
                }
            }
            catch (Exception ex)
            {
                if (ex.Message != null)
                    Console.WriteLine(ex.Message);
                else
                    Console.WriteLine("Unknown Error occured in Resume()");

                FireOnCompletion(new PlayerResult(ex));
            }
        }

        /// <summary>
        /// Returns the samples written for one packet, or -1 at end of stream, after a stop or on
        /// failure. The lock keeps refills queued by consecutive notifications from interleaving
        /// their Ogg reads and track writes.
        /// </summary>
        private int DecodeNextPacket()
        {
            lock (this)
            {
                // Notifications queued before the clip stopped or failed decode nothing more.
                if (state == State.Stopped || state == State.Error)
                    return -1;
                bool finish = true;

                // A packet from the current page is used first; failing that, the next page is fed
                // in and one more packet is tried. No page, or no packet from it, ends playback.
                if ((oggStreamState != null && oggStreamState.PacketOut(oggPacket) != 1))
                {
                    if (oggSyncState.PageOut(oggPage) == 1)
                    {
                        oggStreamState.PageIn(oggPage);
                        if (oggStreamState.PacketOut(oggPacket) == 1)
                            finish = false;
                    }
                }
                else
                    finish = false;


                if (finish)
                {
                    Console.WriteLine("PLAYBACK FINISH");
                    // End of stream stops playback and raises the normal completion event; while
                    // pre-filling or paused, Start or Resume stops it instead.
                    if (state == State.Playing)
                        Stop();
                    return -1;
                }

                int count = 0;

                int offset = 0;
                // offset is passed by reference and afterwards used as the packet's byte count for
                // Decode.
                oggPacket.FillBuffer(inputBuf, ref offset);
                try
                {
                    // In: the capacity of 320 samples; out: the samples actually decoded, which
                    // are written and returned.
                    int length = outputBuf.Length;
                    decoder.Decode(inputBuf, offset, outputBuf, ref length);
                    count = length;
                    nativePlayer.Write(outputBuf, 0, length);
                }
                catch (Exception ex)
                {
                    if (ex.Message != null)
                        Console.WriteLine(ex.Message);
                    else
                        Console.WriteLine("Unknown Error occured in Resume()");

                    // A packet that cannot be played ends the clip, with this error as its only
                    // completion.
                    state = State.Error;
                    nativePlayer.Stop();
                    nativePlayer.Flush();
                    FireOnCompletion(new PlayerResult(ex));
                    return -1;
                }
                return count;
            }
        }

        /// <summary>
        /// Posts rather than calls, so handlers run on the captured context after this method
        /// returns; with no subscribers nothing is posted.
        /// </summary>
        private void FireOnCompletion(PlayerResult playerResult)
        {
            if (OnCompletion != null)
                syncContext.Post(
                    (obj) => OnCompletion(
                            new AudioEvent<PlayerResult>(playerResult))
                            , null);
        }
    }
}
