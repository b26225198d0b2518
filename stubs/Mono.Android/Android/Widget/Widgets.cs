// Stand-in for Android.Widget: widgets keep their state (text, checked, progress, image, adapter);
// a list asks its adapter's GetView for the rows it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		public sealed class TextChangedEventArgs : EventArgs
		{
			internal TextChangedEventArgs(string text)
			{
				Text = text;
			}

			public IEnumerable<char> Text { get; private set; }
		}

		string _text = "";
		Drawable[] _compoundDrawables = new Drawable[4];

		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
		public TextView(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public string Text
		{
			get { return _text; }
			set
			{
				_text = value ?? "";
				if (TextChanged != null)
					TextChanged(this, new TextChangedEventArgs(_text));
			}
		}

		public string Hint { get; set; }

		public Color TextColor { get; private set; }

		public Text.Method.IMovementMethod MovementMethod { get; set; }

		public void SetText(int resid)
		{
			Text = Resources.GetString(resid);
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public Drawable[] GetCompoundDrawables()
		{
			return _compoundDrawables.ToArray();
		}

		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
			_compoundDrawables = new[] { left, top, right, bottom };
		}

		public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
		{
			_compoundDrawables = new[] { left, top, right, bottom }.Select(x => x == 0 ? null : Resources.GetDrawable(x)).ToArray();
		}

		protected internal override string Describe()
		{
			return "\"" + Text.Replace("\n", "\\n") + "\"" + (string.IsNullOrEmpty(Text) && Hint != null ? " hint \"" + Hint + "\"" : "");
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Button(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
		public Button(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}

	public abstract class CompoundButton : Button
	{
		public sealed class CheckedChangeEventArgs : EventArgs
		{
			internal CheckedChangeEventArgs(bool isChecked)
			{
				IsChecked = isChecked;
			}

			public bool IsChecked { get; private set; }
		}

		bool _checked;

		protected CompoundButton(Context context) : base(context) { }
		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public bool Checked
		{
			get { return _checked; }
			set
			{
				if (_checked == value)
					return;
				_checked = value;
				if (CheckedChange != null)
					CheckedChange(this, new CheckedChangeEventArgs(value));
			}
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			if (e.Action == MotionEventActions.Up)
				Checked = !Checked;
			return base.OnTouchEvent(e) || true;
		}

		protected internal override string Describe()
		{
			return base.Describe() + (Checked ? " [x]" : " [ ]");
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public Drawable Drawable { get; private set; }

		public void SetImageBitmap(Bitmap bm)
		{
			Drawable = bm == null ? null : new BitmapDrawable(bm);
		}

		public void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
		}

		public void SetImageResource(int resId)
		{
			Drawable = Resources.GetDrawable(resId);
		}

		protected internal override string Describe()
		{
			return Drawable == null ? null : "image " + Drawable;
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context) { Max = 100; }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { Max = 100; }
		public ProgressBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Max = 100; }

		public int Progress { get; set; }
		public int Max { get; set; }
		public bool Indeterminate { get; set; }

		protected internal override string Describe()
		{
			return Indeterminate ? "busy" : Progress + "/" + Max;
		}
	}

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public Orientation Orientation { get; set; }

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	/// <summary>A toast is kept in the device's list of toasts when shown.</summary>
	public class Toast : Java.Lang.Object
	{
		string _text;

		Toast(string text)
		{
			_text = text;
		}

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			return new Toast(text);
		}

		public static Toast MakeText(Context context, int resId, ToastLength duration)
		{
			return new Toast(context.Resources.GetString(resId));
		}

		public void SetText(int resId)
		{
			_text = Host.Device.Current.Resources.GetString(resId);
		}

		public void SetText(string text)
		{
			_text = text;
		}

		public void Show()
		{
			Host.Device.WriteLog("I/Toast: " + _text);
			lock (Host.Device.Current.Toasts)
				Host.Device.Current.Toasts.Add(_text);
		}

		public void Cancel()
		{
		}
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod : Runtime.IJavaObject
	{
	}

	public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
	{
		public static IMovementMethod Instance
		{
			get { return new LinkMovementMethod(); }
		}
	}
}
