using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Ogg.Native;
using System;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Ogg
{
    /// <summary>
    /// Owns a libogg stream state, which joins pages into packets when reading and packs packets
    /// into pages when writing; disposing clears the native state.
    /// </summary>
    class OggStreamState :
        DisposableStructWrapper<ogg_stream_state>
    {
        public void Init(int serialno)
        {
            Errors.CheckOggError(NativeMethods.ogg_stream_init(ref InternalStruct, serialno));
        }

        public void Reset()
        {
            Errors.CheckOggError(NativeMethods.ogg_stream_reset(ref InternalStruct));
        }

        /// <summary>
        /// Returns 0 when the page was taken, -1 when it belongs to another stream or is corrupt.
        /// </summary>
        public int PageIn(OggPage oggPage)
        {
            return NativeMethods.ogg_stream_pagein(ref InternalStruct, ref oggPage.InternalStruct);
        }

        /// <summary>
        /// Returns 1 when a packet was produced, 0 when more pages are needed, -1 on a gap.
        /// </summary>
        public int PacketOut(OggPacket oggPacket)
        {
            return NativeMethods.ogg_stream_packetout(ref InternalStruct, ref oggPacket.InternalStruct);
        }

        /// <summary>
        /// Adds a packet of count bytes of data, with the flags and numbers set in oggPacket; the
        /// stream keeps a copy of the bytes.
        /// </summary>
        public void PacketIn(OggPacket oggPacket, byte[] data, int count)
        {
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                oggPacket.InternalStruct.packet = handle.AddrOfPinnedObject();
                oggPacket.InternalStruct.bytes = count;
                Errors.CheckOggError(NativeMethods.ogg_stream_packetin(ref InternalStruct, ref oggPacket.InternalStruct));
            }
            finally
            {
                oggPacket.InternalStruct.packet = IntPtr.Zero;
                handle.Free();
            }
        }

        /// <summary>
        /// Returns non-zero when a full page was produced.
        /// </summary>
        public int PageOut(OggPage oggPage)
        {
            return NativeMethods.ogg_stream_pageout(ref InternalStruct, ref oggPage.InternalStruct);
        }

        /// <summary>
        /// Like PageOut, but also puts what is left into a last, shorter page.
        /// </summary>
        public int Flush(OggPage oggPage)
        {
            return NativeMethods.ogg_stream_flush(ref InternalStruct, ref oggPage.InternalStruct);
        }

        protected override void DisposeOverride()
        {
            NativeMethods.ogg_stream_clear(ref InternalStruct);
        }
    }
}
