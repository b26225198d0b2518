// Stand-in for the Facebook Android SDK's C# port, Com.Facebook.Android.Facebook: a plain sign-in for
// the identity the host gives, <device folder>/facebook.json ({"id", "name", "email", "gender",
// "birthday" (MM/dd/yyyy), "relationship_status", "picture": an image file in the device folder}).
// Nothing goes to the network: signing in succeeds when the file is there, and the Graph requests
// "me", "me/albums" and the picture's id are answered from it in Graph's JSON shape.
using System;
using System.Collections.Generic;
using System.IO;
using System.Json;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Facebook.Android
{
	public class Facebook
	{
		public interface IDialogListener
		{
			void OnComplete(Bundle values);
			void OnFacebookError(FacebookError e);
		}

		public interface IServiceListener
		{
			void OnComplete(Bundle values);
		}

		static readonly string[] MeFields = { "id", "name", "email", "gender", "birthday", "relationship_status" };

		readonly string _appId;
		string _accessToken;
		global::Android.Host.Device _device;

		public Facebook(string appId)
		{
			_appId = appId;
		}

		/// <summary>
		/// Signed in on this device; a session lasts as long as the device's process.
		/// </summary>
		public bool IsSessionValid
		{
			get { return _accessToken != null && _device == global::Android.Host.Device.Current; }
		}

		/// <summary>
		/// Signs in as the host's identity after the current message, as when the sign-in dialog
		/// closes; without an identity on the device the listener gets an error.
		/// </summary>
		public void Authorize(Activity activity, string[] permissions, IDialogListener listener)
		{
			new Handler(Looper.MainLooper).Post(() =>
			{
				try
				{
					Identity();
				}
				catch (FacebookError e)
				{
					listener.OnFacebookError(e);
					return;
				}
				_accessToken = _appId + "|" + Guid.NewGuid().ToString("N");
				_device = global::Android.Host.Device.Current;
				var values = new Bundle();
				values.PutString("access_token", _accessToken);
				values.PutString("expires_in", "0");
				listener.OnComplete(values);
			});
		}

		/// <summary>
		/// Signing in here needs no other activity, so there is no result to take.
		/// </summary>
		public void AuthorizeCallback(int requestCode, int resultCode, Intent data)
		{
		}

		/// <summary>
		/// Tokens of this stand-in do not expire: nothing to extend.
		/// </summary>
		public bool ExtendAccessTokenIfNeeded(Context context, IServiceListener serviceListener)
		{
			return true;
		}

		/// <summary>
		/// Answers a Graph request from the identity file; a FacebookError when signed out or for an
		/// unknown path.
		/// </summary>
		internal string Request(string graphPath)
		{
			if (!IsSessionValid)
				throw new FacebookError("Not signed in: there is no access token");
			var me = Identity();
			var id = (string)me["id"];
			var picture = me.ContainsKey("picture") ? Path.Combine(global::Android.Host.Device.Current.Folder, (string)me["picture"]) : null;
			if (graphPath == "me")
				return new JsonObject(MeFields.Where(me.ContainsKey).Select(x => new KeyValuePair<string, JsonValue>(x, me[x]))).ToString();
			if (graphPath == "me/albums")
			{
				var albums = new JsonArray();
				if (picture != null)
					albums.Add(new JsonObject { { "id", id + "01" }, { "name", "Profile Pictures" }, { "cover_photo", id + "02" } });
				return new JsonObject { { "data", albums } }.ToString();
			}
			if (graphPath == id + "02" && picture != null)
			{
				var size = new global::Android.Graphics.BitmapFactory.Options { InJustDecodeBounds = true };
				using (var file = File.OpenRead(picture))
					global::Android.Graphics.BitmapFactory.DecodeStream(file, null, size);
				var image = new JsonObject { { "height", size.OutHeight }, { "width", size.OutWidth }, { "source", new Uri(picture).AbsoluteUri } };
				return new JsonObject { { "id", graphPath }, { "images", new JsonArray(image) } }.ToString();
			}
			throw new FacebookError("No Graph object " + graphPath);
		}

		static JsonObject Identity()
		{
			var file = Path.Combine(global::Android.Host.Device.Current.Folder, "facebook.json");
			if (!File.Exists(file))
				throw new FacebookError("No Facebook account on this device");
			try
			{
				return (JsonObject)JsonValue.Parse(File.ReadAllText(file));
			}
			catch (Exception e)
			{
				throw new FacebookError("facebook.json: " + e.Message);
			}
		}
	}

	public class FacebookError : Exception
	{
		public FacebookError(string message) : base(message)
		{
		}
	}
}
