/*
 * Maps chat types to and from their server strings through one table of three pairs. First throws
 * InvalidOperationException for anything missing from the table, and string matching is exact, so
 * "public" fails.
 */
using System;
using System.Linq;

namespace Brabebex.Connector.Client
{
	internal static class ChatTypeSerializationExtension
	{
		static readonly Tuple<string, Chat.Type>[] chatTypeMappings = new Tuple<string, Chat.Type>[] 
		{
			Tuple.Create("PUBLIC", Chat.Type.Public),
			Tuple.Create("GEO", Chat.Type.GeoEnabled),
			Tuple.Create("CHAT", Chat.Type.Private),
		};

		public static string Serialize(this Chat.Type type)
		{
			return chatTypeMappings.First(x => x.Item2 == type).Item1;
		}

		public static Chat.Type DeserializeChatType(this string type)
		{
			return chatTypeMappings.First(x => x.Item1 == type).Item2;
		}
	}
}
