/*
 * Holds one native Speex decoder, identified by the slot number the native allocator returns.
 * Decode passes data straight through and checks the native return code. Close frees the slot once
 * and marks it -1, so further Close or Dispose calls do nothing.
 */
using System;
using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Speex.LowLevel;

namespace Com.Brabebex.Shared.Sound.Speex
{
    class SpeexDecoder : IDisposable
    {
        private static int NotInitialized = -1;
        private int slot = NotInitialized;

        public SpeexDecoder()
        {
            slot = SpeexNative.SpeexDecoder_allocate();
        }

        public void Decode(byte[] inData, int inCount, short[] outData, ref int outCount)
        {

            // On entry outCount is the capacity of outData in samples; it is overwritten with the
            // number of samples produced.
            int ret = SpeexNative.SpeexDecoder_decode(slot, inData, inCount, outData, ref outCount);

            Errors.CheckSpeexError(ret);
        }

        public void Dispose()
        {
            Close();
        }

        public void Close()
        {
            if (slot != NotInitialized)
            {
                SpeexNative.SpeexDecoder_deallocate(slot);
                slot = NotInitialized;
            }
        }
    }
}
