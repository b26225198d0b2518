using System;
using System.Collections.Generic;
using System.Json;
using System.Linq;

namespace Com.Brabebex
{
	/// <summary>
	/// The Graph "me" fields the sign-up reads. Relationship carries the Profile label
	/// ("In A Relationship"), not Graph's ("In a relationship").
	/// </summary>
	public class FacebookUser
	{
		public string ID;
		public string Email;
		public string Name;
		public string Gender;
		public string Relationship;
		public string Birthday;
	}

	public class FacebookImage
	{
		public int Height;
		public int Width;
		public string Source;
	}

	/// <summary>
	/// Reads the Graph answers the sign-up asks for: "me", "me/albums" and a photo.
	/// </summary>
	public static class FacebookParsers
	{
		/// <summary>
		/// Graph's relationship_status values and the Profile labels they stand for.
		/// </summary>
		private static readonly Dictionary<string, string> RelationshipLabels = new Dictionary<string, string> (StringComparer.OrdinalIgnoreCase) {
			{ "Single", "Single" },
			{ "In a relationship", "In A Relationship" },
			{ "Engaged", "Engaged" },
			{ "Married", "Married" },
			{ "It's complicated", "It's Complicated" },
			{ "In an open relationship", "Open Relationship" },
			{ "Separated", "Separated" },
			{ "Divorced", "Divorced" },
			{ "Widowed", "Widowed" }
		};

		public static FacebookUser ParseMeJson (string json)
		{
			var me = (JsonObject)JsonValue.Parse (json);
			string relationship = Text (me, "relationship_status");
			if (relationship != null) {
				RelationshipLabels.TryGetValue (relationship, out relationship);
			}
			return new FacebookUser () {
				ID = Text (me, "id"),
				Email = Text (me, "email"),
				Name = Text (me, "name"),
				Gender = Text (me, "gender"),
				Relationship = relationship,
				Birthday = Text (me, "birthday")
			};
		}

		/// <summary>
		/// The cover photo of the "Profile Pictures" album, or null when there is none.
		/// </summary>
		public static string GetProfileImageIdFromAlbumsJson (string json)
		{
			var albums = (JsonArray)JsonValue.Parse (json)["data"];
			var profile = albums.Cast<JsonObject> ().FirstOrDefault (album => Text (album, "name") == "Profile Pictures");
			return profile == null ? null : Text (profile, "cover_photo");
		}

		public static List<FacebookImage> ParseImagesJson (string json)
		{
			var images = (JsonArray)JsonValue.Parse (json)["images"];
			return images.Cast<JsonObject> ().Select (image => new FacebookImage () {
				Height = (int)image["height"],
				Width = (int)image["width"],
				Source = Text (image, "source")
			}).ToList ();
		}

		/// <summary>
		/// A field as text, numbers included; null when it is missing.
		/// </summary>
		private static string Text (JsonObject json, string key)
		{
			if (!json.ContainsKey (key) || json [key] == null) {
				return null;
			}
			var value = json [key];
			return value.JsonType == JsonType.String ? (string)value : value.ToString ();
		}
	}
}
