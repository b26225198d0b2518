// Part of the backend stand-in: reads the multipart/form-data bodies of the bit and avatar uploads.
using System;
using System.Collections.Generic;
using System.Text;

namespace Brabebex.Server
{
	sealed class Multipart
	{
		public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

		public Multipart(string contentType, byte[] body)
		{
			var at = contentType == null ? -1 : contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (at < 0)
				throw new HttpError(400, "Expected multipart/form-data");
			var boundary = Encoding.ASCII.GetBytes("--" + contentType.Substring(at + 9).Trim('"'));

			var start = IndexOf(body, boundary, 0);
			while (start >= 0)
			{
				var partStart = start + boundary.Length + 2;
				var end = IndexOf(body, boundary, partStart);
				if (end < 0)
					break;
				var headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), partStart);
				if (headersEnd > 0 && headersEnd < end)
				{
					var headers = Encoding.UTF8.GetString(body, partStart, headersEnd - partStart);
					var content = new byte[end - 2 - (headersEnd + 4)];
					Array.Copy(body, headersEnd + 4, content, 0, content.Length);
					var name = Attribute(headers, "name");
					if (Attribute(headers, "filename") != null)
						Files[name] = content;
					else
						Fields[name] = Encoding.UTF8.GetString(content);
				}
				start = end;
			}
		}

		static string Attribute(string headers, string attribute)
		{
			var key = " " + attribute + "=\"";
			var at = headers.IndexOf(key, StringComparison.OrdinalIgnoreCase);
			if (at < 0)
				return null;
			at += key.Length;
			return headers.Substring(at, headers.IndexOf('"', at) - at);
		}

		static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (var i = from; i <= data.Length - pattern.Length; i++)
			{
				var j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
					j++;
				if (j == pattern.Length)
					return i;
			}
			return -1;
		}
	}
}
