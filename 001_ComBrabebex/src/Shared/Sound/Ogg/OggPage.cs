using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Ogg.Native;
using System.IO;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Ogg
{
    /// <summary>
    /// One Ogg page; its header and body point into the buffer of the sync or stream state that
    /// produced it, so nothing is owned here.
    /// </summary>
    class OggPage :
        DisposableStructWrapper<ogg_page>
    {
        public int Serialno()
        {
            return NativeMethods.ogg_page_serialno(ref InternalStruct);
        }

        /// <summary>
        /// Writes the page as it goes into an Ogg file: header, then body.
        /// </summary>
        public void WriteTo(Stream stream)
        {
            var bytes = new byte[InternalStruct.header_len + InternalStruct.body_len];
            Marshal.Copy(InternalStruct.header, bytes, 0, (int)InternalStruct.header_len);
            Marshal.Copy(InternalStruct.body, bytes, (int)InternalStruct.header_len, (int)InternalStruct.body_len);
            stream.Write(bytes, 0, bytes.Length);
        }

        protected override void DisposeOverride() { }
    }
}
