/*
 * Holds one native Speex encoder allocated at quality 8 and reads its frame size once, at
 * construction. Encode passes data through with an error check, and Header asks the native side
 * for the stream header packet. Close frees the slot once and marks it -1, so later Close or
 * Dispose calls do nothing.
 */
using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Speex.LowLevel;
using System;

namespace Com.Brabebex.Shared.Sound.Speex
{
    class SpeexEncoder : IDisposable
    {
        private static int NotInitialized = -1;
        private readonly int quality = 8;
        private int slot = NotInitialized;
        private readonly int frameSize;



        public SpeexEncoder()
        {
            slot = SpeexNative.SpeexEncoder_allocate(quality);


            Errors.CheckSpeexError(SpeexNative.SpeexEncoder_getFrameSize(slot, ref frameSize));
        }



        /// <summary>
        /// Samples per frame as reported by the native encoder, fixed after construction.
        /// </summary>
        public int FrameSize
        {
            get { return frameSize; }
        }

        public void Encode(short[] inData, int inCount, byte[] outData, ref int outCount)
        {

            int ret = SpeexNative.SpeexEncoder_encode(slot, inData, inCount, outData, ref outCount);

            Errors.CheckSpeexError(ret);
        }

        /// <summary>
        /// The Speex header packet (80 bytes) of a stream whose packets hold framesPerPacket frames.
        /// </summary>
        public byte[] Header(int framesPerPacket)
        {
            // length goes in as the buffer size, 80; the length written back is not used, so the
            // full 80-byte array is always returned.
            var header = new byte[80];
            int length = header.Length;
            Errors.CheckSpeexError(SpeexNative.SpeexEncoder_getHeader(slot, framesPerPacket, header, ref length));
            return header;
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            if (slot != NotInitialized)
            {
                SpeexNative.SpeexEncoder_deallocate(slot);
                slot = NotInitialized;
            }
        }
    }
}
