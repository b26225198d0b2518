// Stand-in for Android.Content: Context, Intent, IntentFilter, BroadcastReceiver, shared preferences
// and the dialog interfaces. Every context of the app shares the one device of Android.Host.Device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Host;
using Android.OS;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0
	}

	[Flags]
	public enum ActivityFlags
	{
		NoHistory = 0x40000000,
		SingleTop = 0x20000000,
		NewTask = 0x10000000,
		ClearTop = 0x04000000,
		FromBackground = 0x00000004
	}

	public abstract class Context : Java.Lang.Object
	{
		public const string LocationService = "location";
		public const string NotificationService = "notification";
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";

		protected Context()
		{
		}

		protected Context(IntPtr handle, Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public virtual Res.Resources Resources
		{
			get { return Device.Current.Resources; }
		}

		public virtual Context ApplicationContext
		{
			get { return Device.Current.Application; }
		}

		public virtual string PackageName
		{
			get { return Device.Current.PackageName; }
		}

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public string GetString(int resId, params Java.Lang.Object[] formatArgs)
		{
			return Resources.GetString(resId, formatArgs);
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			return Device.GetSystemService(this, name);
		}

		public virtual void StartActivity(Intent intent)
		{
			Device.Current.StartActivity(this, intent, -1);
		}

		public virtual ComponentName StartService(Intent service)
		{
			Device.Current.StartService(this, service);
			return null;
		}

		public virtual void SendBroadcast(Intent intent)
		{
			Device.Current.SendBroadcast(this, intent);
		}

		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			Device.Current.RegisterReceiver(receiver, filter);
			return null;
		}

		public virtual void UnregisterReceiver(BroadcastReceiver receiver)
		{
			Device.Current.UnregisterReceiver(receiver);
		}

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			return Device.Current.GetSharedPreferences(name);
		}

		/// <summary>The app's private files: "files" in the device folder.</summary>
		public Java.IO.File FilesDir
		{
			get
			{
				var path = Path.Combine(Device.Current.Folder, "files");
				Directory.CreateDirectory(path);
				return new Java.IO.File(path);
			}
		}

		public ContentResolver ContentResolver
		{
			get { return new ContentResolver(); }
		}
	}

	/// <summary>
	/// The content providers: only the address book, read from contacts.txt in the device folder, one
	/// entry a line as "name|phone|e-mail" (either may be empty).
	/// </summary>
	public class ContentResolver : Java.Lang.Object
	{
		public Database.ICursor Query(Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			var file = Path.Combine(Device.Current.Folder, "contacts.txt");
			var column = uri == Provider.ContactsContract.CommonDataKinds.Phone.ContentUri ? 1 : 2;
			var rows = (File.Exists(file) ? File.ReadAllLines(file) : new string[0])
				.Select(x => x.Split('|'))
				.Where(x => x.Length > column && x[column].Trim().Length > 0)
				.Select(x => new[] { x[0].Trim(), x[column].Trim() });
			return new Database.Rows(new[] { Provider.ContactsContract.Contacts.InterfaceConsts.DisplayName, "data1" }, rows.ToList());
		}
	}

	public sealed class ComponentName : Java.Lang.Object
	{
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionView = "android.intent.action.VIEW";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionPick = "android.intent.action.PICK";

		Bundle _extras;

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		public Intent(Intent other)
		{
			Action = other.Action;
			Data = other.Data;
			Component = other.Component;
			Flags = other.Flags;
			Type = other.Type;
			if (other._extras != null)
				_extras = new Bundle(other._extras);
		}

		public string Action { get; set; }

		public Net.Uri Data { get; set; }

		public string Type { get; set; }

		public ActivityFlags Flags { get; set; }

		/// <summary>
		/// The class the intent names, if it names one.
		/// </summary>
		public Type Component { get; set; }

		public Bundle Extras
		{
			get { return _extras == null ? null : new Bundle(_extras); }
		}

		Bundle Writable
		{
			get { return _extras ?? (_extras = new Bundle()); }
		}

		public Intent SetClass(Context packageContext, Type type)
		{
			Component = type;
			return this;
		}

		public Intent SetAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent SetFlags(ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public Intent PutExtras(Bundle extras)
		{
			Writable.PutAll(extras);
			return this;
		}

		public Intent PutExtra(string name, string value) { Writable.Put(name, value); return this; }
		public Intent PutExtra(string name, string[] value) { Writable.Put(name, value); return this; }
		public Intent PutExtra(string name, int value) { Writable.Put(name, value); return this; }
		public Intent PutExtra(string name, bool value) { Writable.Put(name, value); return this; }
		public Intent PutExtra(string name, long value) { Writable.Put(name, value); return this; }

		public string GetStringExtra(string name)
		{
			return _extras == null ? null : _extras.GetString(name);
		}

		public override string ToString()
		{
			var parts = new List<string>();
			if (Action != null) parts.Add("act=" + Action);
			if (Data != null) parts.Add("dat=" + Data);
			if (Type != null) parts.Add("typ=" + Type);
			if (Component != null) parts.Add("cmp=" + Component.FullName);
			if (_extras != null) parts.Add("extras={" + string.Join(", ", _extras.KeySet().Select(k => k + "=" + FormatExtra(_extras.Get(k)))) + "}");
			return "Intent { " + string.Join(" ", parts) + " }";
		}

		static string FormatExtra(Java.Lang.Object value)
		{
			return value == null ? "null" : value.ToString();
		}
	}

	public class IntentFilter : Java.Lang.Object
	{
		readonly List<string> _actions = new List<string>();

		public IntentFilter(string action)
		{
			_actions.Add(action);
		}

		public bool HasAction(string action)
		{
			return _actions.Contains(action);
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver()
		{
		}

		protected BroadcastReceiver(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract void OnReceive(Context context, Intent intent);
	}

	public interface ISharedPreferences : Runtime.IJavaObject
	{
		bool Contains(string key);
		string GetString(string key, string defValue);
		int GetInt(string key, int defValue);
		long GetLong(string key, long defValue);
		bool GetBoolean(string key, bool defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor : Runtime.IJavaObject
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutLong(string key, long value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor Remove(string key);
		ISharedPreferencesEditor Clear();
		bool Commit();
	}

	/// <summary>
	/// Preferences kept as an XML file in the device folder's shared_prefs.
	/// </summary>
	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		readonly string _file;
		readonly Dictionary<string, string> _values = new Dictionary<string, string>();

		public SharedPreferences(string file)
		{
			_file = file;
			if (File.Exists(file))
				foreach (var entry in XDocument.Load(file).Root.Elements())
					_values[(string)entry.Attribute("name")] = entry.Value;
		}

		public bool Contains(string key)
		{
			lock (_values)
				return _values.ContainsKey(key);
		}

		string Read(string key)
		{
			string value;
			lock (_values)
				return _values.TryGetValue(key, out value) ? value : null;
		}

		public string GetString(string key, string defValue) { return Read(key) ?? defValue; }
		public int GetInt(string key, int defValue) { var v = Read(key); return v == null ? defValue : int.Parse(v); }
		public long GetLong(string key, long defValue) { var v = Read(key); return v == null ? defValue : long.Parse(v); }
		public bool GetBoolean(string key, bool defValue) { var v = Read(key); return v == null ? defValue : bool.Parse(v); }

		public ISharedPreferencesEditor Edit()
		{
			return new Editor(this);
		}

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences _owner;
			readonly List<Action<Dictionary<string, string>>> _changes = new List<Action<Dictionary<string, string>>>();

			public Editor(SharedPreferences owner)
			{
				_owner = owner;
			}

			ISharedPreferencesEditor Change(Action<Dictionary<string, string>> change)
			{
				_changes.Add(change);
				return this;
			}

			public ISharedPreferencesEditor PutString(string key, string value) { return Change(x => { if (value == null) x.Remove(key); else x[key] = value; }); }
			public ISharedPreferencesEditor PutInt(string key, int value) { return Change(x => x[key] = value.ToString()); }
			public ISharedPreferencesEditor PutLong(string key, long value) { return Change(x => x[key] = value.ToString()); }
			public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Change(x => x[key] = value.ToString()); }
			public ISharedPreferencesEditor Remove(string key) { return Change(x => x.Remove(key)); }
			public ISharedPreferencesEditor Clear() { return Change(x => x.Clear()); }

			public bool Commit()
			{
				lock (_owner._values)
				{
					foreach (var change in _changes)
						change(_owner._values);
					Directory.CreateDirectory(Path.GetDirectoryName(_owner._file));
					new XDocument(new XElement("map", _owner._values.Select(x => new XElement("string", new XAttribute("name", x.Key), x.Value)))).Save(_owner._file);
				}
				return true;
			}
		}
	}

	public interface IDialogInterface : Runtime.IJavaObject
	{
		void Cancel();
		void Dismiss();
	}

	public interface IDialogInterfaceOnClickListener : Runtime.IJavaObject
	{
		void OnClick(IDialogInterface dialog, int which);
	}

	public interface IDialogInterfaceOnCancelListener : Runtime.IJavaObject
	{
		void OnCancel(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnMultiChoiceClickListener : Runtime.IJavaObject
	{
		void OnClick(IDialogInterface dialog, int which, bool isChecked);
	}

	public sealed class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; private set; }
	}

	public sealed class DialogMultiChoiceClickEventArgs : EventArgs
	{
		public DialogMultiChoiceClickEventArgs(int which, bool isChecked)
		{
			Which = which;
			IsChecked = isChecked;
		}

		public int Which { get; private set; }
		public bool IsChecked { get; private set; }
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1
	}

	[Flags]
	public enum ConfigChanges
	{
		Keyboard = 0x10,
		KeyboardHidden = 0x20,
		Orientation = 0x80,
		ScreenLayout = 0x100,
		ScreenSize = 0x400
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3
	}
}
