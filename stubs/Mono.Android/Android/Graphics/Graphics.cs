// Stand-in for Android.Graphics: plain objects, no pixels. A Bitmap keeps its size, read from the PNG or
// JPEG it was decoded from; canvas drawing is a no-op; drawables are blank placeholders.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int _argb;

		public Color(int argb)
		{
			_argb = argb;
		}

		public static Color Argb(int alpha, int red, int green, int blue)
		{
			return new Color(alpha << 24 | red << 16 | green << 8 | blue);
		}

		public static Color ParseColor(string colorString)
		{
			var hex = colorString.TrimStart('#');
			var value = uint.Parse(hex, NumberStyles.HexNumber);
			return new Color((int)(hex.Length <= 6 ? value | 0xff000000 : value));
		}

		public static Color Black { get { return new Color(unchecked((int)0xff000000)); } }
		public static Color Transparent { get { return new Color(0); } }

		public override string ToString()
		{
			return "#" + _argb.ToString("X8");
		}
	}

	public class Bitmap : Java.Lang.Object
	{
		public enum Config
		{
			Argb8888 = 5
		}

		internal Bitmap(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }

		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			return new Bitmap(width, height);
		}

		public void Recycle()
		{
		}

		public override string ToString()
		{
			return Width + "x" + Height;
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; }
			public bool InDither { get; set; }
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}

		public static Bitmap DecodeStream(Stream stream)
		{
			return DecodeStream(stream, null, null);
		}

		/// <summary>
		/// Reads the image's size from a PNG or JPEG header; anything else gives null, as Android does.
		/// </summary>
		public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
		{
			var data = new MemoryStream();
			stream.CopyTo(data);
			var bytes = data.ToArray();
			int width, height;
			if (!ReadSize(bytes, out width, out height))
				return null;
			var sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
			if (opts != null)
			{
				opts.OutWidth = width / sample;
				opts.OutHeight = height / sample;
				if (opts.InJustDecodeBounds)
					return null;
			}
			return new Bitmap(width / sample, height / sample);
		}

		static bool ReadSize(byte[] b, out int width, out int height)
		{
			width = height = 0;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
				height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
				return true;
			}
			if (b.Length > 4 && b[0] == 0xff && b[1] == 0xd8)
			{
				var at = 2;
				while (at + 9 < b.Length && b[at] == 0xff)
				{
					var marker = b[at + 1];
					var length = b[at + 2] << 8 | b[at + 3];
					if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
					{
						height = b[at + 5] << 8 | b[at + 6];
						width = b[at + 7] << 8 | b[at + 8];
						return true;
					}
					at += 2 + length;
				}
			}
			return false;
		}

		/// <summary>
		/// A blank PNG of the given size: the placeholder for missing art.
		/// </summary>
		internal static byte[] BlankPng(int width, int height)
		{
			var raw = new MemoryStream();
			using (var deflate = new DeflateStream(raw, CompressionMode.Compress, true))
			{
				var row = new byte[1 + width * 4];
				for (var y = 0; y < height; y++)
					deflate.Write(row, 0, row.Length);
			}
			var zlib = new MemoryStream();
			zlib.WriteByte(0x78);
			zlib.WriteByte(0x9c);
			raw.WriteTo(zlib);
			var adler = Adler32(width, height);
			zlib.Write(BigEndian(adler), 0, 4);

			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			header.Write(BigEndian((uint)width), 0, 4);
			header.Write(BigEndian((uint)height), 0, 4);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			Chunk(png, "IDAT", zlib.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static uint Adler32(int width, int height)
		{
			uint a = 1, b = 0;
			var length = (long)height * (1 + width * 4);
			for (long i = 0; i < length; i++)
				b = (b + a) % 65521;
			return b << 16 | a;
		}

		static byte[] BigEndian(uint value)
		{
			return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			png.Write(BigEndian((uint)data.Length), 0, 4);
			var body = new byte[4 + data.Length];
			for (var i = 0; i < 4; i++)
				body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			png.Write(body, 0, body.Length);
			png.Write(BigEndian(Crc32(body)), 0, 4);
		}

		static uint Crc32(byte[] data)
		{
			var crc = 0xffffffffu;
			foreach (var d in data)
			{
				crc ^= d;
				for (var k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xedb88320u ^ (crc >> 1) : crc >> 1;
			}
			return crc ^ 0xffffffffu;
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public Canvas()
		{
		}

		public Canvas(Bitmap bitmap)
		{
		}

		public Rect ClipBounds
		{
			get { return new Rect(); }
		}

		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }
		public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
		public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1
	}

	public class Paint : Java.Lang.Object
	{
		public enum Style
		{
			Fill = 0,
			Stroke = 1
		}

		public Paint()
		{
		}

		public Paint(PaintFlags flags)
		{
			AntiAlias = (flags & PaintFlags.AntiAlias) != 0;
		}

		public bool AntiAlias { get; set; }
		public bool FilterBitmap { get; set; }
		public bool Dither { get; set; }
		public Color Color { get; set; }

		public Xfermode SetXfermode(Xfermode xfermode)
		{
			return xfermode;
		}

		public void SetStyle(Style style)
		{
		}
	}

	public class Xfermode : Java.Lang.Object
	{
	}

	public static class PorterDuff
	{
		public enum Mode
		{
			SrcIn = 5
		}
	}

	public class PorterDuffXfermode : Xfermode
	{
		public PorterDuffXfermode(PorterDuff.Mode mode)
		{
		}
	}

	public class Matrix : Java.Lang.Object
	{
		public bool PostScale(float sx, float sy) { return true; }
		public bool PostTranslate(float dx, float dy) { return true; }
	}

	public class Rect : Java.Lang.Object
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	public class RectF : Java.Lang.Object
	{
		public RectF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public RectF(Rect r) : this(r.Left, r.Top, r.Right, r.Bottom)
		{
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
		public float Width() { return Right - Left; }
		public float Height() { return Bottom - Top; }
		public float CenterX() { return (Left + Right) / 2; }
		public float CenterY() { return (Top + Bottom) / 2; }
	}

	public enum Format
	{
		Translucent = -3
	}
}

namespace Android.Graphics.Drawables
{
	/// <summary>A blank placeholder; Name says which resource it stands for.</summary>
	public class Drawable : Java.Lang.Object
	{
		internal string Name { get; set; }

		public override string ToString()
		{
			return Name ?? GetType().Name;
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Name = color.ToString();
		}
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap)
		{
			Bitmap = bitmap;
			Name = "bitmap " + bitmap;
		}

		public Bitmap Bitmap { get; private set; }
	}
}
