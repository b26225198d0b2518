using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Ogg.Native;
using System;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Ogg
{
    /// <summary>
    /// One Ogg packet; after PacketOut its data lives in the stream state's buffer until the next
    /// call on that stream, so nothing is owned here.
    /// </summary>
    public class OggPacket :
        DisposableStructWrapper<ogg_packet>
    {
        /// <summary>
        /// Copies the packet's bytes into buffer at offset and moves offset past them; returns the
        /// number of bytes copied.
        /// </summary>
        public int FillBuffer(byte[] buffer, ref int offset)
        {
            int count = (int)InternalStruct.bytes;
            if (offset + count > buffer.Length)
                throw new ArgumentException(string.Format("Ogg packet of {0} bytes does not fit", count));
            Marshal.Copy(InternalStruct.packet, buffer, offset, count);
            offset += count;
            return count;
        }

        protected override void DisposeOverride() { }
    }
}
