// Stand-in for Android.OS.Bundle and Environment.
using System.Collections.Generic;

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> _values;

		public Bundle()
		{
			_values = new Dictionary<string, object>();
		}

		public Bundle(Bundle other)
		{
			_values = new Dictionary<string, object>(other._values);
		}

		public ICollection<string> KeySet()
		{
			return _values.Keys;
		}

		public bool ContainsKey(string key)
		{
			return _values.ContainsKey(key);
		}

		public Java.Lang.Object Get(string key)
		{
			object value;
			if (!_values.TryGetValue(key, out value) || value == null)
				return null;
			if (value is string)
				return (string)value;
			if (value is int)
				return (int)value;
			if (value is bool)
				return (bool)value;
			return value as Java.Lang.Object ?? new Java.Lang.String(value.ToString());
		}

		T Read<T>(string key, T defaultValue)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		internal void Put(string key, object value)
		{
			_values[key] = value;
		}

		internal void PutAll(Bundle other)
		{
			foreach (var pair in other._values)
				_values[pair.Key] = pair.Value;
		}

		public void PutBoolean(string key, bool value) { Put(key, value); }
		public void PutBooleanArray(string key, bool[] value) { Put(key, value); }
		public void PutInt(string key, int value) { Put(key, value); }
		public void PutString(string key, string value) { Put(key, value); }
		public void PutStringArray(string key, string[] value) { Put(key, value); }

		public bool GetBoolean(string key) { return Read(key, false); }
		public bool[] GetBooleanArray(string key) { return Read<bool[]>(key, null); }
		public int GetInt(string key) { return Read(key, 0); }
		public int GetInt(string key, int defaultValue) { return Read(key, defaultValue); }
		public string GetString(string key) { return Read<string>(key, null); }
		public string GetString(string key, string defaultValue) { return Read(key, defaultValue); }
		public string[] GetStringArray(string key) { return Read<string[]>(key, null); }
	}

	public enum BuildVersionCodes
	{
		Gingerbread = 9,
		JellyBean = 16
	}

	/// <summary>The device runs Android 4.1.</summary>
	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt
			{
				get { return BuildVersionCodes.JellyBean; }
			}
		}
	}

	public static class Environment
	{
		/// <summary>
		/// The "sdcard" folder inside the device folder.
		/// </summary>
		public static Java.IO.File ExternalStorageDirectory
		{
			get
			{
				var path = System.IO.Path.Combine(Host.Device.Current.Folder, "sdcard");
				System.IO.Directory.CreateDirectory(path);
				return new Java.IO.File(path);
			}
		}
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		readonly string _path;

		public File(string path)
		{
			_path = path;
		}

		public string AbsolutePath
		{
			get { return System.IO.Path.GetFullPath(_path); }
		}

		public override string ToString()
		{
			return _path;
		}
	}
}
