/*
 * Wraps libogg's sync state, which splits raw Ogg bytes into pages. The constructor initializes it
 * and disposal clears it. Bytes enter through SetBuffer, which copies them into libogg's buffer,
 * and must be committed with Wrote before PageOut can return pages from them.
 */
using Com.Brabebex.Shared.Sound.Common;
using Com.Brabebex.Shared.Sound.Ogg.Native;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Ogg
{
    class OggSyncState :
        DisposableStructWrapper<ogg_sync_state>
    {
        public OggSyncState()
        {
            Errors.CheckOggError(NativeMethods.ogg_sync_init(ref InternalStruct));
        }

        private void Clear()
        {
            NativeMethods.ogg_sync_clear(ref InternalStruct);
        }

        protected override void DisposeOverride()
        {
            Clear();
        }

        public void SetBuffer(byte[] buffer)
        {
            IntPtr data = NativeMethods.ogg_sync_buffer(ref InternalStruct, buffer.Length);
            Marshal.Copy(buffer, 0, data, buffer.Length);
        }

        public int PageOut(OggPage oggPage)
        {
            // Returns libogg's result: 1 when a page was filled, 0 when more data is needed, -1
            // when bytes were skipped to regain sync.
            return NativeMethods.ogg_sync_pageout(ref InternalStruct, ref oggPage.InternalStruct);
        }

        public void Wrote(int count)
        {
            Errors.CheckOggError(NativeMethods.ogg_sync_wrote(ref InternalStruct, count));
        }

    }
}
