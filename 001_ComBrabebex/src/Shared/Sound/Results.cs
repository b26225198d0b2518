/*
 * Carries the outcomes of audio operations: elapsed time against a limit, a recording's audio or
 * its error, a playback's optional error, and an EventArgs wrapper that delivers any of them
 * through events.
 */
using System;

namespace Com.Brabebex.Shared.Sound
{
    public class Progress
    {
        public TimeSpan Elapsed { get; private set; }
        public TimeSpan Limit { get; private set; }

        public Progress(TimeSpan elapsed, TimeSpan limit)
        {
            this.Elapsed = elapsed;
            this.Limit = limit;
        }
    }

    public class RecorderResult
    {
        public TimeSpan Duration { get; private set; }
        public TimeSpan Limit { get; private set; }
        public byte[] Audio { get; private set; }
        public Exception Error { get; private set; }
        /// <summary>
        /// True only after the error constructor was given a non-null exception.
        /// </summary>
        public bool HasError { get { return Error != null; } }

        public RecorderResult(byte[] audio, TimeSpan duration, TimeSpan limit)
        {
            this.Audio = audio;
            this.Duration = duration;
            this.Limit = limit;
        }

        /// <summary>
        /// Leaves Audio null and Duration zero.
        /// </summary>
        public RecorderResult(Exception error, TimeSpan limit)
        {
            this.Error = error;
            this.Limit = limit;
        }
    }

    public class PlayerResult
    {
        /// <summary>
        /// Player also reports a cancel this way, with OperationCanceledException, so HasError is
        /// true for a cancelled clip.
        /// </summary>
        public Exception Error { get; private set; }
        public bool HasError { get { return Error != null; } }

        public PlayerResult(Exception error)
        {
            this.Error = error;
        }

        public PlayerResult()
        {

        }
    }

    public class AudioEvent<TResult> : EventArgs
    {
        public TResult Result { get; private set; }

        public AudioEvent(TResult result)
        {
            this.Result = result;
        }
    }
}
