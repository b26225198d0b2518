// Stand-in for Android.Util, Android.Net.Uri and Android.Provider.Settings. Log writes to the device
// log, a file in the device folder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Android.Util
{
	public static class Log
	{
		static void Write(string level, string tag, string message)
		{
			Host.Device.WriteLog(level + "/" + tag + ": " + message);
		}

		public static int Verbose(string tag, string msg) { Write("V", tag, msg); return 0; }
		public static int Debug(string tag, string msg) { Write("D", tag, msg); return 0; }
		public static int Info(string tag, string msg) { Write("I", tag, msg); return 0; }
		public static int Warn(string tag, string msg) { Write("W", tag, msg); return 0; }
		public static int Error(string tag, string msg) { Write("E", tag, msg); return 0; }

		public static int Error(string tag, string msg, Java.Lang.Throwable tr)
		{
			Write("E", tag, msg + "\n" + tr);
			return 0;
		}
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density = 1.5f;
	}

	public static class TypedValue
	{
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			return unit == ComplexUnitType.Px ? value : value * metrics.Density;
		}
	}

	public interface IAttributeSet : Runtime.IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(string namespaceUri, string name);
	}

	public class AndroidRuntimeException : Java.Lang.RuntimeException
	{
		public AndroidRuntimeException(string message) : base(message)
		{
		}
	}

	public static class Patterns
	{
		public static readonly Java.Util.Regex.Pattern EmailAddress = new Java.Util.Regex.Pattern(
			"^[a-zA-Z0-9+._%\\-]{1,256}@[a-zA-Z0-9][a-zA-Z0-9\\-]{0,64}(\\.[a-zA-Z0-9][a-zA-Z0-9\\-]{0,25})+$");
	}
}

namespace Java.Util.Regex
{
	public sealed class Pattern : Java.Lang.Object
	{
		readonly System.Text.RegularExpressions.Regex _regex;

		internal Pattern(string pattern)
		{
			_regex = new System.Text.RegularExpressions.Regex(pattern);
		}

		public Matcher Matcher(string input)
		{
			return new Matcher(_regex.IsMatch(input ?? ""));
		}
	}

	public sealed class Matcher : Java.Lang.Object
	{
		readonly bool _matches;

		internal Matcher(bool matches)
		{
			_matches = matches;
		}

		public bool Matches()
		{
			return _matches;
		}
	}
}

namespace Android.Net
{
	public sealed class Uri : Java.Lang.Object
	{
		readonly System.Uri _uri;
		readonly string _text;

		Uri(string text)
		{
			_text = text;
			System.Uri.TryCreate(text, UriKind.Absolute, out _uri);
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		/// <summary>A file's address: file:///path.</summary>
		public static Uri FromFile(Java.IO.File file)
		{
			return new Uri("file://" + System.Uri.EscapeUriString(file.AbsolutePath));
		}

		public string Path
		{
			get { return _uri == null ? null : System.Uri.UnescapeDataString(_uri.AbsolutePath); }
		}

		public string Scheme
		{
			get { return _uri == null ? null : _uri.Scheme; }
		}

		public string Host
		{
			get { return _uri == null ? null : _uri.Host; }
		}

		public string GetQueryParameter(string key)
		{
			if (_uri == null)
				return null;
			foreach (var pair in _uri.Query.TrimStart('?').Split('&'))
			{
				var at = pair.IndexOf('=');
				var name = System.Uri.UnescapeDataString(at < 0 ? pair : pair.Substring(0, at));
				if (name == key)
					return at < 0 ? "" : System.Uri.UnescapeDataString(pair.Substring(at + 1).Replace('+', ' '));
			}
			return null;
		}

		public override string ToString()
		{
			return _text;
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(Content.ContentResolver resolver, string name)
			{
				return name == AndroidId ? Host.Device.Current.AndroidId : null;
			}
		}
	}
}
