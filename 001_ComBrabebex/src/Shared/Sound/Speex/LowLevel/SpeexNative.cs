/*
 * P/Invoke bindings into libspeex.so, all using the Cdecl convention. The allocate calls return an
 * int slot. The encoder and decoder calls take that slot, and the deallocate calls release it.
 * Buffers are passed as managed arrays with their lengths, and the ref ints carry sizes back.
 * speex_packet_to_header parses a header packet into native memory, which speex_header_free
 * releases and whose layout speex_header mirrors.
 */
using System;
using System.Runtime.InteropServices;

namespace Com.Brabebex.Shared.Sound.Speex.LowLevel
{
	public static class SpeexNative
	{
		const string LibName = "libspeex.so";

		/// <summary>
		/// The returned int is the slot that the other encoder calls take, and it goes to
		/// SpeexEncoder_deallocate when the encoder is done.
		/// </summary>
		[DllImport (LibName, EntryPoint = "SpeexEncoder_allocate", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexEncoder_allocate (int quality);

		[DllImport (LibName, EntryPoint = "SpeexEncoder_deallocate", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexEncoder_deallocate (int slot);

		/// <summary>
		/// The frame size comes back through the ref parameter and is read after the call.
		/// </summary>
		[DllImport (LibName, EntryPoint = "SpeexEncoder_getFrameSize", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexEncoder_getFrameSize (int slot, ref int frameSize);

		[DllImport (LibName, EntryPoint = "SpeexEncoder_encode", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexEncoder_encode (int slot, short[] input_frame, int input_frame_length, byte[] output_frame, ref int output_frame_length);

		/// <summary>
		/// Writes the Speex header packet of this encoder's stream; output_length is capacity in and
		/// bytes written out.
		/// </summary>
		[DllImport (LibName, EntryPoint = "SpeexEncoder_getHeader", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexEncoder_getHeader (int slot, int frames_per_packet, byte[] output, ref int output_length);

		[DllImport (LibName, EntryPoint = "SpeexDecoder_allocate", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexDecoder_allocate ();

		[DllImport (LibName, EntryPoint = "SpeexDecoder_deallocate", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexDecoder_deallocate (int slot);

		[DllImport (LibName, EntryPoint = "SpeexDecoder_decode", CallingConvention = CallingConvention.Cdecl)]
		public static extern int SpeexDecoder_decode (int slot, byte[] input_frame, int input_frame_length, short[] output_frame, ref int output_frame_length);

		[DllImport (LibName, EntryPoint = "speex_packet_to_header", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr speex_packet_to_header (IntPtr ptr, int size);

		[DllImport (LibName, EntryPoint = "speex_header_free", CallingConvention = CallingConvention.Cdecl)]
		public static extern void speex_header_free (IntPtr ptr);
	}

	/// <summary>
	/// Laid out to match the native header that speex_packet_to_header returns, with the string and
	/// the version as fixed buffers of 8 and 20 bytes. The field order and sizes must not change.
	/// </summary>
	public unsafe struct speex_header
	{
		public fixed byte speex_string[8];
		public fixed byte speex_version[20];
		public int speex_version_id;
		public int header_size;
		public int rate;
		public int mode;
		public int mode_bitstream_version;
		public int nb_channels;
		public int bitrate;
		public int frame_size;
		public int vbr;
		public int frames_per_packet;
		public int extra_headers;
		public int reserved1;
		public int reserved2;
	}
}
