using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Ogg;
using Com.Brabebex.Shared.Sound.Speex.LowLevel;
using System;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Speex
{
    /// <summary>
    /// Reads a Speex header from an Ogg packet; no native memory is held between calls, so disposal
    /// has nothing to release.
    /// </summary>
    public class SpeexHeader :
        DisposableStructWrapper<speex_header>
    {
        public void FromPacket(OggPacket oggPacket)
        {
            IntPtr nativeHeader = SpeexNative.speex_packet_to_header(oggPacket.InternalStruct.packet, (int)oggPacket.InternalStruct.bytes);
            InternalStruct = (speex_header)Marshal.PtrToStructure(nativeHeader, typeof(speex_header));
            // The native header is freed right after it is copied to a managed struct, so nativeHeader
            // must not be used past this line.
            SpeexNative.speex_header_free(nativeHeader);
        }

        protected override void DisposeOverride() { }
    }
}
