// Stand-in for Android.Views: views are plain objects holding their state (id, text, visibility,
// listeners, children); no pixels are drawn. A driven tap fires the touch listeners, then the click.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum SoundEffects
	{
		Click = 0
	}

	public enum Keycode
	{
		Back = 4,
		Menu = 82
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code)
		{
			Action = action;
			KeyCode = code;
		}

		public KeyEventActions Action { get; private set; }
		public Keycode KeyCode { get; private set; }
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3
	}

	public sealed class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action)
		{
			Action = action;
		}

		public MotionEventActions Action { get; private set; }
	}

	public class View : Java.Lang.Object
	{
		public interface IOnClickListener : Runtime.IJavaObject
		{
			void OnClick(View v);
		}

		public interface IOnTouchListener : Runtime.IJavaObject
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public sealed class TouchEventArgs : EventArgs
		{
			internal TouchEventArgs(MotionEvent e)
			{
				Event = e;
				Handled = true;
			}

			public MotionEvent Event { get; private set; }
			public bool Handled { get; set; }
		}

		ViewStates _visibility;
		IOnClickListener _clickListener;
		IOnTouchListener _touchListener;
		bool _focused;

		public View(Context context)
		{
			Context = context;
			Id = -1;
			Enabled = true;
		}

		public View(Context context, IAttributeSet attrs) : this(context)
		{
		}

		public View(Context context, IAttributeSet attrs, int defStyle) : this(context)
		{
		}

		public View(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			Id = -1;
			Enabled = true;
		}

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;

		public Context Context { get; private set; }

		public Content.Res.Resources Resources
		{
			get { return Host.Device.Current.Resources; }
		}

		public int Id { get; set; }

		public Java.Lang.Object Tag { get; set; }

		public bool Enabled { get; set; }

		public bool Selected { get; set; }

		public ViewGroup Parent { get; internal set; }

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public Drawable Background { get; private set; }

		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }

		protected int SuggestedMinimumWidth
		{
			get { return 0; }
		}

		protected int SuggestedMinimumHeight
		{
			get { return 0; }
		}

		public virtual ViewStates Visibility
		{
			get { return _visibility; }
			set { _visibility = value; }
		}

		/// <summary>Shown: visible, and so is every parent.</summary>
		public bool IsShown
		{
			get { return Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown); }
		}

		public IBinder WindowToken
		{
			get { return new IBinder(); }
		}

		public View RootView
		{
			get { return Parent == null ? this : Parent.RootView; }
		}

		/// <summary>In the view tree of an activity's or dialog's window.</summary>
		public bool IsAttachedToWindow
		{
			get { return RootView.OwnerWindow != null; }
		}

		internal Window OwnerWindow { get; set; }

		public void SetOnClickListener(IOnClickListener l)
		{
			_clickListener = l;
		}

		public void SetOnTouchListener(IOnTouchListener l)
		{
			_touchListener = l;
		}

		public bool PerformClick()
		{
			if (_clickListener != null)
				_clickListener.OnClick(this);
			if (Click != null)
				Click(this, EventArgs.Empty);
			return _clickListener != null || Click != null;
		}

		/// <summary>
		/// A touch: the touch listeners see it first; unless one of them takes it, a finished touch (Up) on
		/// a clickable view clicks it.
		/// </summary>
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (!Enabled)
				return false;
			if (_touchListener != null && _touchListener.OnTouch(this, e))
				return true;
			if (Touch != null)
			{
				var args = new TouchEventArgs(e);
				Touch(this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent(e);
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			if (e.Action == MotionEventActions.Up)
				return PerformClick();
			return _clickListener != null || Click != null;
		}

		internal void Tap()
		{
			DispatchTouchEvent(new MotionEvent(MotionEventActions.Down));
			DispatchTouchEvent(new MotionEvent(MotionEventActions.Up));
		}

		public bool PlaySoundEffect(SoundEffects soundConstant)
		{
			return true;
		}

		public bool RequestFocus()
		{
			var root = RootView;
			foreach (var view in root.Descendants())
				view._focused = false;
			_focused = true;
			return true;
		}

		internal View FindFocus()
		{
			return Descendants().FirstOrDefault(x => x._focused);
		}

		/// <summary>This view and all below it.</summary>
		internal virtual IEnumerable<View> Descendants()
		{
			yield return this;
		}

		public View FindViewById(int id)
		{
			return Descendants().FirstOrDefault(x => x.Id == id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public bool Post(Action action)
		{
			OS.Looper.MainLooper.Post(action, 0, null);
			return true;
		}

		public bool Post(Java.Lang.IRunnable action)
		{
			OS.Looper.MainLooper.Post(action.Run, 0, action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			OS.Looper.MainLooper.Post(action, delayMillis, null);
			return true;
		}

		public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis)
		{
			OS.Looper.MainLooper.Post(action.Run, delayMillis, action);
			return true;
		}

		public bool RemoveCallbacks(Java.Lang.IRunnable action)
		{
			OS.Looper.MainLooper.Remove(action);
			return true;
		}

		public void StartAnimation(Animations.Animation animation)
		{
			animation.Start(this);
		}

		public void ClearAnimation()
		{
		}

		public void SetBackgroundColor(Graphics.Color color)
		{
			Background = new ColorDrawable(color);
		}

		public void SetBackgroundDrawable(Drawable d)
		{
			Background = d;
		}

		public void Invalidate()
		{
		}

		public void RequestLayout()
		{
		}

		public void Layout(int l, int t, int r, int b)
		{
			Left = l;
			Top = t;
			Width = r - l;
			Height = b - t;
			OnLayout(true, l, t, r, b);
		}

		protected virtual void OnDraw(Graphics.Canvas canvas)
		{
		}

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
		}

		protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public static int ResolveSize(int size, int measureSpec)
		{
			var specSize = MeasureSpec.GetSize(measureSpec);
			switch (MeasureSpec.GetMode(measureSpec))
			{
				case MeasureSpecMode.Exactly: return specSize;
				case MeasureSpecMode.AtMost: return Math.Min(size, specSize);
				default: return size;
			}
		}

		/// <summary>What the host shows of this view, besides its type and id.</summary>
		protected internal virtual string Describe()
		{
			return null;
		}

		public static class MeasureSpec
		{
			public static int GetSize(int measureSpec) { return measureSpec & 0x3fffffff; }
			public static MeasureSpecMode GetMode(int measureSpec) { return (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000)); }
		}
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 0x40000000,
		AtMost = unchecked((int)0x80000000)
	}

	public sealed class IBinder : Java.Lang.Object
	{
	}

	public class ViewGroup : View
	{
		readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public ViewGroup(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public int ChildCount
		{
			get { return _children.Count; }
		}

		public View GetChildAt(int index)
		{
			return index >= 0 && index < _children.Count ? _children[index] : null;
		}

		public virtual void AddView(View child)
		{
			AddView(child, -1);
		}

		public virtual void AddView(View child, int index)
		{
			if (child.Parent != null)
				throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.Parent = this;
			_children.Insert(index < 0 ? _children.Count : index, child);
		}

		public virtual void AddView(View child, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView(child, -1);
		}

		public virtual void AddView(View child, int index, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView(child, index);
		}

		public virtual void RemoveView(View view)
		{
			if (_children.Remove(view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews()
		{
			foreach (var child in _children)
				child.Parent = null;
			_children.Clear();
		}

		internal IEnumerable<View> Children
		{
			get { return _children.ToList(); }
		}

		internal override IEnumerable<View> Descendants()
		{
			yield return this;
			foreach (var child in _children.ToList())
				foreach (var view in child.Descendants())
					yield return view;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int FillParent = -1;
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}
	}

	public enum WindowFeatures
	{
		NoTitle = 1
	}

	[Flags]
	public enum WindowManagerFlags
	{
		DimBehind = 2
	}

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
		{
		}
	}

	/// <summary>
	/// The window of an activity or dialog: it holds the content view.
	/// </summary>
	public class Window : Java.Lang.Object
	{
		internal Window(Context context)
		{
			Context = context;
		}

		public Context Context { get; private set; }

		internal View Content { get; private set; }

		internal void SetContent(View view)
		{
			if (Content != null)
				Content.OwnerWindow = null;
			Content = view;
			if (view != null)
				view.OwnerWindow = this;
		}

		public bool RequestFeature(WindowFeatures featureId)
		{
			return true;
		}

		public void SetLayout(int width, int height)
		{
		}

		public void SetBackgroundDrawable(Drawable drawable)
		{
		}

		public void ClearFlags(WindowManagerFlags flags)
		{
		}
	}

	/// <summary>
	/// Builds views from the app's layout files: framework and Support views by their Android names, the
	/// app's own and third-party views by their full C# class name, with (Context, IAttributeSet).
	/// </summary>
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly System.Xml.Linq.XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		readonly Context _context;

		internal LayoutInflater(Context context)
		{
			_context = context;
		}

		public static LayoutInflater From(Context context)
		{
			return new LayoutInflater(context);
		}

		public View Inflate(int resource, ViewGroup root)
		{
			return Inflate(resource, root, root != null);
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var resources = Host.Device.Current.Resources;
			var view = Create(resources.Layout(resource), resources);
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		View Create(System.Xml.Linq.XElement element, Content.Res.Resources resources)
		{
			var attributes = new XmlAttributeSet(element);
			var type = ViewType(element.Name.LocalName);
			var constructor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			var view = (View)(constructor != null ? constructor.Invoke(new object[] { _context, attributes }) : Activator.CreateInstance(type, _context));

			var id = (string)element.Attribute(AndroidNs + "id");
			if (id != null)
				view.Id = resources.IdOf(id);
			var visibility = (string)element.Attribute(AndroidNs + "visibility");
			if (visibility != null)
				view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			var text = view as Widget.TextView;
			if (text != null)
			{
				var value = (string)element.Attribute(AndroidNs + "text");
				if (value != null)
					text.Text = resources.Resolve(value);
				var hint = (string)element.Attribute(AndroidNs + "hint");
				if (hint != null)
					text.Hint = resources.Resolve(hint);
				var isChecked = (string)element.Attribute(AndroidNs + "checked");
				if (isChecked != null && view is Widget.CompoundButton)
					((Widget.CompoundButton)view).Checked = isChecked == "true";
			}

			var group = view as ViewGroup;
			if (group != null)
			{
				foreach (var child in element.Elements())
				{
					if (child.Name.LocalName == "include")
						group.AddView(Create(resources.Layout(resources.IdOf((string)child.Attribute("layout"))), resources));
					else
						group.AddView(Create(child, resources));
				}
			}
			return view;
		}

		static readonly string[] FrameworkNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

		static Type ViewType(string name)
		{
			var candidates = name.Contains('.')
				? new[] { name, string.Join(".", name.Split('.').Select(x => char.ToUpperInvariant(x[0]) + x.Substring(1))) }
				: FrameworkNamespaces.Select(x => x + name).ToArray();
			foreach (var candidate in candidates)
			{
				foreach (var assembly in ViewAssemblies())
				{
					var type = assembly.GetType(candidate, false);
					if (type != null && typeof(View).IsAssignableFrom(type))
						return type;
				}
			}
			throw new InflateException("Binary XML file: Error inflating class " + name);
		}

		/// <summary>
		/// The loaded assemblies, then the libraries beside the app that it references (a view of a
		/// library no code has touched yet is not loaded).
		/// </summary>
		static IEnumerable<System.Reflection.Assembly> ViewAssemblies()
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				yield return assembly;
			var app = Host.Device.Current == null ? null : Host.Device.Current.App;
			if (app == null)
				yield break;
			foreach (var reference in app.GetReferencedAssemblies())
			{
				var file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(app.Location), reference.Name + ".dll");
				if (System.IO.File.Exists(file))
					yield return System.Reflection.Assembly.LoadFrom(file);
			}
		}

		sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
		{
			readonly List<System.Xml.Linq.XAttribute> _attributes;

			public XmlAttributeSet(System.Xml.Linq.XElement element)
			{
				_attributes = element.Attributes().Where(x => !x.IsNamespaceDeclaration).ToList();
			}

			public int AttributeCount
			{
				get { return _attributes.Count; }
			}

			public string GetAttributeName(int index)
			{
				return _attributes[index].Name.LocalName;
			}

			public string GetAttributeValue(string namespaceUri, string name)
			{
				var attribute = _attributes.FirstOrDefault(x => x.Name.LocalName == name && (namespaceUri == null || x.Name.NamespaceName == namespaceUri));
				return attribute == null ? null : attribute.Value;
			}
		}
	}

	public class InflateException : Java.Lang.RuntimeException
	{
		public InflateException(string message) : base(message)
		{
		}
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2
	}

	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2
	}

	/// <summary>There is no keyboard on screen; the calls only say whether it would have changed.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		internal InputMethodManager()
		{
		}

		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			return true;
		}

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			return true;
		}
	}
}

namespace Android.Views.Animations
{
	public class Animation : Java.Lang.Object
	{
		public sealed class AnimationEndEventArgs : EventArgs
		{
			internal AnimationEndEventArgs(Animation animation)
			{
				Animation = animation;
			}

			public Animation Animation { get; private set; }
		}

		public event EventHandler<AnimationEndEventArgs> AnimationEnd;

		public long Duration { get; set; }

		/// <summary>No frames are drawn: the animation ends after its duration.</summary>
		internal void Start(View view)
		{
			view.PostDelayed(() =>
			{
				if (AnimationEnd != null)
					AnimationEnd(this, new AnimationEndEventArgs(this));
			}, Duration);
		}
	}

	public class AlphaAnimation : Animation
	{
		public AlphaAnimation(float fromAlpha, float toAlpha)
		{
		}
	}
}
