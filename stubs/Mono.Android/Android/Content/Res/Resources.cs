// Stand-in for Android.Content.Res.Resources: the app's resources from its Resources/ folder (values/*.xml,
// layout/*.xml, raw/), named through the app's Resource class as Xamarin finds it (the ResourceDesigner
// assembly attribute). Drawables are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		readonly string _folder;
		readonly Dictionary<int, KeyValuePair<string, string>> _names = new Dictionary<int, KeyValuePair<string, string>>();
		readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
		readonly Dictionary<string, XElement> _values = new Dictionary<string, XElement>();

		internal Resources(Assembly app, string folder)
		{
			_folder = folder;
			DisplayMetrics = new DisplayMetrics();
			var designer = app.GetCustomAttributes(typeof(Runtime.ResourceDesignerAttribute), false).Cast<Runtime.ResourceDesignerAttribute>().Single();
			foreach (var kind in app.GetType(designer.FullName, true).GetNestedTypes())
			{
				foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(x => x.FieldType == typeof(int)))
				{
					var id = (int)field.GetValue(null);
					_names[id] = new KeyValuePair<string, string>(kind.Name, field.Name);
					_ids[kind.Name + "/" + field.Name] = id;
				}
			}
			// Android's own list id, which a ListFragment's layout uses, goes by its name "list" too.
			_names[Android.Resource.Id.List] = new KeyValuePair<string, string>("Id", "list");
			_ids["Id/list"] = Android.Resource.Id.List;
			var values = Path.Combine(folder, "values");
			if (Directory.Exists(values))
				foreach (var file in Directory.GetFiles(values, "*.xml"))
					foreach (var element in XDocument.Load(file).Root.Elements())
						_values[element.Name.LocalName.Replace("string-array", "array") + "/" + (string)element.Attribute("name")] = element;
		}

		public DisplayMetrics DisplayMetrics { get; private set; }

		/// <summary>The resource's name in the app's Resource class, such as "Id/StreamPlayButton".</summary>
		internal string NameOf(int id)
		{
			KeyValuePair<string, string> name;
			return _names.TryGetValue(id, out name) ? name.Key + "/" + name.Value : null;
		}

		internal string EntryName(int id)
		{
			KeyValuePair<string, string> name;
			return _names.TryGetValue(id, out name) ? name.Value : null;
		}

		/// <summary>The id of "Id/Name" style references; "@+id/Name" and "@string/Name" are read too.</summary>
		internal int IdOf(string kindAndName)
		{
			if (kindAndName == "@android:id/list")
				return Android.Resource.Id.List;
			var reference = kindAndName.TrimStart('@', '+');
			var slash = reference.IndexOf('/');
			var kind = reference.Substring(0, slash).ToLowerInvariant();
			var name = reference.Substring(slash + 1);
			foreach (var pair in _ids)
			{
				var at = pair.Key.IndexOf('/');
				if (pair.Key.Substring(at + 1) == name && Kind(pair.Key.Substring(0, at)) == kind)
					return pair.Value;
			}
			throw new NotFoundException("No resource " + kindAndName);
		}

		/// <summary>The id of a resource named by its name and kind ("string", "id", ...); 0 if the app has none.</summary>
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			try
			{
				return IdOf("@" + defType + "/" + name);
			}
			catch (NotFoundException)
			{
				return 0;
			}
		}

		static string Kind(string className)
		{
			switch (className)
			{
				case "Dimension": return "dimen";
				case "Array": return "array";
				default: return className.ToLowerInvariant();
			}
		}

		XElement Value(string kind, int id)
		{
			XElement element;
			KeyValuePair<string, string> name;
			if (!_names.TryGetValue(id, out name) || Kind(name.Key) != kind || !_values.TryGetValue(kind + "/" + name.Value, out element))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + ")");
			return element;
		}

		/// <summary>A value as written, with @string/... references followed.</summary>
		internal string Resolve(string value)
		{
			if (value != null && value.StartsWith("@string/"))
				return GetString(IdOf(value));
			return value;
		}

		public string GetString(int id)
		{
			return Unescape(Value("string", id).Value);
		}

		public string GetString(int id, params Java.Lang.Object[] formatArgs)
		{
			return JavaFormat(GetString(id), formatArgs.Select(x => (object)(x == null ? null : x.ToString())).ToArray());
		}

		public string GetText(int id)
		{
			return GetString(id);
		}

		public string[] GetStringArray(int id)
		{
			return Value("array", id).Elements("item").Select(x => Unescape(Resolve(x.Value))).ToArray();
		}

		public float GetDimension(int id)
		{
			var text = Value("dimen", id).Value.Trim();
			var number = float.Parse(new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray()), CultureInfo.InvariantCulture);
			return text.EndsWith("px") ? number : number * DisplayMetrics.Density;
		}

		public Drawable GetDrawable(int id)
		{
			return new Drawable { Name = EntryName(id) };
		}

		public Stream OpenRawResource(int id)
		{
			var raw = Path.Combine(_folder, "raw");
			var name = EntryName(id);
			var file = Directory.Exists(raw) ? Directory.GetFiles(raw).FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == name) : null;
			if (file == null && NameOf(id).StartsWith("Drawable/"))
				return new MemoryStream(Graphics.BitmapFactory.BlankPng(64, 64));
			if (file == null)
				throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " (raw)");
			return File.OpenRead(file);
		}

		internal XElement Layout(int id)
		{
			var file = Path.Combine(_folder, "layout", EntryName(id) + ".xml");
			if (!File.Exists(file))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " (layout " + EntryName(id) + ")");
			return XDocument.Load(file).Root;
		}

		static string Unescape(string text)
		{
			return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
		}

		/// <summary>
		/// Java's %s, %d and %1$s placeholders.
		/// </summary>
		internal static string JavaFormat(string format, object[] args)
		{
			var next = 0;
			return System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?([sdf%])", m =>
			{
				if (m.Groups[2].Value == "%")
					return "%";
				var index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				return index < args.Length ? Convert.ToString(args[index], CultureInfo.InvariantCulture) : m.Value;
			});
		}

		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}
	}
}
