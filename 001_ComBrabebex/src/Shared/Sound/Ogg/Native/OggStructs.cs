using System;

namespace Com.Brabebex.Shared.Sound.Ogg.Native
{
	/// <summary>
	/// Mirrors native libogg structs field by field; the field order and types must match the
	/// native layout exactly.
	/// </summary>
	public struct ogg_iovec_t
	{
		public IntPtr iov_base;
		public uint iov_len;
	}

	public struct ogg_packet
	{
		public IntPtr packet;
		public int bytes;
		public int b_o_s;
		public int e_o_s;
		public long granulepos;
		public long packetno;
	}

	public struct ogg_page
	{
		public IntPtr header;
		public int header_len;
		public IntPtr body;
		public int body_len;
	}

	public unsafe struct ogg_stream_state
	{
		public IntPtr body_data;
		public int body_storage;
		public int body_fill;
		public int body_returned;
		public IntPtr lacing_vals;
		public IntPtr granule_vals;
		public int lacing_storage;
		public int lacing_fill;
		public int lacing_packet;
		public int lacing_returned;
		/// <summary>
		/// A fixed 282-byte buffer inline in the struct, so the layout matches the native one.
		/// </summary>
		public fixed byte header[282];
		public int header_fill;
		public int e_o_s;
		public int b_o_s;
		public int serialno;
		public int pageno;
		public long packetno;
		public long granulepos;
	}

	public struct ogg_sync_state
	{
		public IntPtr data;
		public int storage;
		public int fill;
		public int returned;
		public int unsynced;
		public int headerbytes;
		public int bodybytes;
	}

	public struct oggpack_buffer
	{
		public int endbyte;
		public int endbit;
		public IntPtr buffer;
		public IntPtr ptr;
		public int storage;
	}
}
