/*
 * Streams 16-bit mono PCM at 8000 Hz to an Android AudioTrack and exposes it through
 * INativePlayer. The constructor builds the track in streaming mode with twice the minimum buffer
 * and throws if it did not initialize, so later calls work on a live track until Release. Callers
 * start the track with Play and feed it samples with Write. The track's periodic position
 * callbacks reach this object, which relays them to the one listener stored by
 * SetPositionUpdateListener.
 */
using System;
using System.Text;

namespace Com.Brabebex.Shared.Sound
{
    public class NativePlayerAndroid : Java.Lang.Object, INativePlayer, Android.Media.AudioTrack.IOnPlaybackPositionUpdateListener
    {
        Android.Media.AudioTrack audioPlayer;
        static int SampleRate = 8000;

        /// <summary>
        /// Byte count from AudioTrack.GetMinBufferSize for this rate and format; the track's own
        /// buffer is twice this.
        /// </summary>
        readonly int minBufferSize;
        INativePlayerPositionUpdateListener positionUpdateListener;


        public NativePlayerAndroid()
        {
            minBufferSize = Android.Media.AudioTrack.GetMinBufferSize(SampleRate, Android.Media.ChannelOut.Mono, Android.Media.Encoding.Pcm16bit);
            audioPlayer = new Android.Media.AudioTrack(Android.Media.Stream.Music, SampleRate, Android.Media.ChannelConfiguration.Mono, Android.Media.Encoding.Pcm16bit, minBufferSize * 2, Android.Media.AudioTrackMode.Stream);

            // A track that failed to allocate reports an uninitialized state instead of throwing,
            // so the state is checked here, and the track released.
            if (audioPlayer.State != Android.Media.AudioTrackState.Initialized)
            {
                audioPlayer.Release();
                throw new Exception("NativePlayer initialization failed");
            }
        }

        #region INativePlayer Members

        public void Stop()
        {
            audioPlayer.Stop();
        }

        public void Pause()
        {
            audioPlayer.Pause();
        }

        public void Play()
        {
            audioPlayer.Play();
        }

        /// <summary>
        /// Offset and size count shorts, not bytes; returns what AudioTrack.Write returns, the
        /// shorts accepted or a negative error code.
        /// </summary>
        public int Write(short[] audioData, int offsetInShorts, int sizeInShorts)
        {
            return audioPlayer.Write(audioData, offsetInShorts, sizeInShorts);
        }

        /// <summary>
        /// A later call replaces the stored listener; the track always reports to this object.
        /// </summary>
        public void SetPositionUpdateListener(INativePlayerPositionUpdateListener listener)
        {
            positionUpdateListener = listener;
            audioPlayer.SetPlaybackPositionUpdateListener(this);
        }

        /// <summary>
        /// The period is in frames; with one 16-bit channel a frame is one sample, so 160 means a
        /// notification every 20 ms at 8000 Hz.
        /// </summary>
        public void SetPositionNotificationPeriod(int period)
        {
            audioPlayer.SetPositionNotificationPeriod(period);
        }

        public PlaybackState PlaybackState
        {
            // Converts by numeric value, so PlaybackState must keep the same values as
            // AudioTrack's play states.
            get { return (PlaybackState)audioPlayer.PlayState; }
        }

        public void Release()
        {
            audioPlayer.Release();
        }

        public void Flush()
        {
            audioPlayer.Flush();
        }

        public int MinBufferSize
        {
            get { return minBufferSize; }
        }
        #endregion


        #region IOnPlaybackPositionUpdateListener Members

        public void OnMarkerReached(Android.Media.AudioTrack track)
        {
        }


        public void OnPeriodicNotification(Android.Media.AudioTrack track)
        {
            // With no listener set, notifications are ignored.
            if (positionUpdateListener != null) positionUpdateListener.PositionNotification();
        }

        #endregion
    }
}
