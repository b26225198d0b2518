/*
 * Captures 16-bit mono PCM at 8000 Hz from the microphone through an Android AudioRecord and
 * exposes it through INativeRecorder. The constructor sizes the capture buffer at four times the
 * minimum and throws if the recorder did not initialize. Callers call StartRecording and then pull
 * samples with Read. Periodic position callbacks are relayed to the single listener set by
 * SetPositionUpdateListener.
 */
using System;
using System.Text;

namespace Com.Brabebex.Shared.Sound
{
    public class NativeRecorderAndroid : Java.Lang.Object, INativeRecorder, Android.Media.AudioRecord.IOnRecordPositionUpdateListener
    {
        Android.Media.AudioRecord audioRecorder;
        /// <summary>
        /// Public and mutable, but read only when a recorder is constructed, so a change affects
        /// recorders built afterwards.
        /// </summary>
        public static int SampleRate = 8000;
        readonly int minBufferSize;
        INativeRecorderPositionUpdateListener positionUpdateListener;

        public NativeRecorderAndroid()
        {
            minBufferSize = Android.Media.AudioRecord.GetMinBufferSize(SampleRate, Android.Media.ChannelIn.Mono, Android.Media.Encoding.Pcm16bit);
            audioRecorder = new Android.Media.AudioRecord(Android.Media.AudioSource.Mic, SampleRate, Android.Media.ChannelIn.Mono, Android.Media.Encoding.Pcm16bit, minBufferSize * 4);

            // Construction does not throw when the microphone cannot be opened, so the state is
            // checked here, and the recorder released.
            if (audioRecorder.State != Android.Media.State.Initialized)
            {
                audioRecorder.Release();
                throw new Exception("NativePlayer initialization failed");
            }
        }

        #region INativeRecorder Members

        public void Stop()
        {
            audioRecorder.Stop();
        }

        public void StartRecording()
        {
            audioRecorder.StartRecording();
        }

        /// <summary>
        /// Counts are in shorts; returns the shorts read or a negative error code from
        /// AudioRecord.Read.
        /// </summary>
        public int Read(short[] audioData, int offsetInShorts, int sizeInShorts)
        {
            return audioRecorder.Read(audioData, offsetInShorts, sizeInShorts);
        }

        public void SetPositionUpdateListener(INativeRecorderPositionUpdateListener listener)
        {
            positionUpdateListener = listener;
            audioRecorder.SetRecordPositionUpdateListener(this);
        }

        public void SetPositionNotificationPeriod(int period)
        {
            audioRecorder.SetPositionNotificationPeriod(period);
        }

        public void Release()
        {
            audioRecorder.Release();
        }

        public int MinBufferSize
        {
            get { return minBufferSize; }
        }

        public RecordingState RecordingState 
        {
            // Converted by numeric value, so RecordingState must match AudioRecord's recording
            // states.
            get { return (RecordingState)audioRecorder.RecordingState; }
        }
        #endregion


        #region IOnRecordPositionUpdateListener Members

        public void OnMarkerReached(Android.Media.AudioRecord recorder)
        {
        }

        public void OnPeriodicNotification(Android.Media.AudioRecord recorder)
        {
            // With no listener set, notifications are ignored.
            if (positionUpdateListener != null) positionUpdateListener.PositionNotification();
        }
        #endregion
        
    }
}
