using System;

namespace Com.Brabebex.Shared.Sound.Common
{
    /// <summary>
    /// Turns the result codes of the native Ogg and Speex calls into exceptions.
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// libogg returns 0 on success and -1 on failure.
        /// </summary>
        public static void CheckOggError(int result)
        {
            if (result != 0)
                throw new InvalidOperationException(string.Format("Ogg call failed ({0})", result));
        }

        /// <summary>
        /// The native Speex layer (001_ComBrabebex/native) returns 0 on success or a negative code.
        /// </summary>
        public static void CheckSpeexError(int result)
        {
            switch (result)
            {
                case 0:
                    return;
                case -1:
                    throw new InvalidOperationException("Speex slot not allocated");
                case -2:
                    throw new ArgumentException("Speex call with a bad buffer or length");
                case -3:
                    throw new ArgumentException("Speex output buffer too small");
                case -4:
                    throw new FormatException("Corrupt Speex packet");
                default:
                    throw new InvalidOperationException(string.Format("Speex call failed ({0})", result));
            }
        }
    }
}
