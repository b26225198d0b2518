using System;

namespace Com.Brabebex.Shared.Sound.Ogg.Native
{
	/// <summary>
	/// Mirrors native libogg structs field by field; the field order and types must match the
	/// native layout exactly. For the 64-bit ABI of these machines: C long is long, size_t is UIntPtr.
	/// </summary>
	public struct ogg_iovec_t
	{
		public IntPtr iov_base;
		public UIntPtr iov_len;
	}

	public struct ogg_packet
	{
		public IntPtr packet;
		public long bytes;
		public long b_o_s;
		public long e_o_s;
		public long granulepos;
		public long packetno;
	}

	public struct ogg_page
	{
		public IntPtr header;
		public long header_len;
		public IntPtr body;
		public long body_len;
	}

	public unsafe struct ogg_stream_state
	{
		public IntPtr body_data;
		public long body_storage;
		public long body_fill;
		public long body_returned;
		public IntPtr lacing_vals;
		public IntPtr granule_vals;
		public long lacing_storage;
		public long lacing_fill;
		public long lacing_packet;
		public long lacing_returned;
		/// <summary>
		/// A fixed 282-byte buffer inline in the struct, so the layout matches the native one.
		/// </summary>
		public fixed byte header[282];
		public int header_fill;
		public int e_o_s;
		public int b_o_s;
		public long serialno;
		public long pageno;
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
		public long endbyte;
		public int endbit;
		public IntPtr buffer;
		public IntPtr ptr;
		public long storage;
	}
}
