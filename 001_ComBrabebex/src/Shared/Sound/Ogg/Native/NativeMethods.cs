using System;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Ogg.Native
{
    /// <summary>
    /// P/Invoke into the system libogg (Debian's libogg0). A C long is a .NET long here: these
    /// machines are 64-bit, where long is 8 bytes.
    /// </summary>
    static class NativeMethods
    {
        const string LibName = "libogg.so.0";

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_sync_init(ref ogg_sync_state oy);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_sync_clear(ref ogg_sync_state oy);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ogg_sync_buffer(ref ogg_sync_state oy, long size);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_sync_wrote(ref ogg_sync_state oy, long bytes);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_sync_pageout(ref ogg_sync_state oy, ref ogg_page og);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_init(ref ogg_stream_state os, int serialno);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_reset(ref ogg_stream_state os);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_clear(ref ogg_stream_state os);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_pagein(ref ogg_stream_state os, ref ogg_page og);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_packetout(ref ogg_stream_state os, ref ogg_packet op);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_packetin(ref ogg_stream_state os, ref ogg_packet op);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_pageout(ref ogg_stream_state os, ref ogg_page og);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_stream_flush(ref ogg_stream_state os, ref ogg_page og);

        [DllImport(LibName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ogg_page_serialno(ref ogg_page og);
    }
}
