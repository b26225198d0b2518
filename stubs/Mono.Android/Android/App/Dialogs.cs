// Stand-in for Android.App's dialogs and notifications. A shown dialog is on the device's list of open
// dialogs, where the host sees its texts and buttons and presses them; notifications are kept by the
// device until opened or cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		IDialogInterfaceOnCancelListener _cancelListener;
		Window _window;

		public Dialog(Context context)
		{
			Context = context;
			Cancelable = true;
		}

		public Dialog(Context context, int theme) : this(context)
		{
		}

		public Context Context { get; private set; }

		public Window Window
		{
			get { return _window ?? (_window = new Window(Context)); }
		}

		public bool IsShowing { get; private set; }

		internal bool Cancelable { get; set; }

		public void SetCancelable(bool flag)
		{
			Cancelable = flag;
		}

		public void SetContentView(View view)
		{
			Window.SetContent(view);
		}

		public void SetContentView(int layoutResID)
		{
			SetContentView(new LayoutInflater(Context).Inflate(layoutResID, null));
		}

		public View FindViewById(int id)
		{
			return Window.Content == null ? null : Window.Content.FindViewById(id);
		}

		public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
		{
			_cancelListener = listener;
		}

		public virtual void Show()
		{
			if (IsShowing)
				return;
			IsShowing = true;
			lock (Device.Current.Dialogs)
				Device.Current.Dialogs.Add(this);
		}

		public virtual void Dismiss()
		{
			IsShowing = false;
			lock (Device.Current.Dialogs)
				Device.Current.Dialogs.Remove(this);
		}

		public virtual void Cancel()
		{
			var listener = _cancelListener;
			Dismiss();
			if (listener != null)
				listener.OnCancel(this);
		}

		/// <summary>What the host shows of the dialog: its title and message, if it has them.</summary>
		internal virtual IEnumerable<string> Texts
		{
			get { return new string[0]; }
		}

		/// <summary>The choices the host can press, in order: the items, then the buttons.</summary>
		internal virtual IList<KeyValuePair<string, Action>> Choices
		{
			get { return new KeyValuePair<string, Action>[0]; }
		}
	}

	public class AlertDialog : Dialog
	{
		const int ButtonPositive = -1;
		const int ButtonNegative = -2;

		string _title;
		string _message;
		string[] _items;
		bool[] _checked;
		int _selected = -1;
		IDialogInterfaceOnClickListener _itemListener;
		IDialogInterfaceOnMultiChoiceClickListener _multiChoiceListener;
		bool _singleChoice;
		readonly List<Tuple<int, string, IDialogInterfaceOnClickListener>> _buttons = new List<Tuple<int, string, IDialogInterfaceOnClickListener>>();

		protected AlertDialog(Context context) : base(context)
		{
		}

		internal override IEnumerable<string> Texts
		{
			get { return new[] { _title, _message }.Where(x => x != null); }
		}

		internal override IList<KeyValuePair<string, Action>> Choices
		{
			get
			{
				var choices = new List<KeyValuePair<string, Action>>();
				for (var i = 0; _items != null && i < _items.Length; i++)
				{
					var which = i;
					var mark = _checked != null ? (_checked[i] ? "[x] " : "[ ] ") : _singleChoice ? (_selected == i ? "(o) " : "( ) ") : "";
					choices.Add(new KeyValuePair<string, Action>(mark + _items[i], () => ClickItem(which)));
				}
				foreach (var button in _buttons)
				{
					var pressed = button;
					choices.Add(new KeyValuePair<string, Action>("<" + button.Item2 + ">", () =>
					{
						Dismiss();
						if (pressed.Item3 != null)
							pressed.Item3.OnClick(this, pressed.Item1);
					}));
				}
				return choices;
			}
		}

		void ClickItem(int which)
		{
			if (_checked != null)
			{
				_checked[which] = !_checked[which];
				if (_multiChoiceListener != null)
					_multiChoiceListener.OnClick(this, which, _checked[which]);
				return;
			}
			if (_singleChoice)
				_selected = which;
			else
				Dismiss();
			if (_itemListener != null)
				_itemListener.OnClick(this, which);
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog _dialog;

			public Builder(Context context)
			{
				_dialog = new AlertDialog(context);
			}

			string Text(int resId)
			{
				return _dialog.Context.Resources.GetString(resId);
			}

			public Builder SetTitle(int titleId) { _dialog._title = Text(titleId); return this; }
			public Builder SetTitle(string title) { _dialog._title = title; return this; }
			public Builder SetMessage(int messageId) { _dialog._message = Text(messageId); return this; }
			public Builder SetMessage(string message) { _dialog._message = message; return this; }

			public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener)
			{
				_dialog._buttons.Add(Tuple.Create(ButtonPositive, text, listener));
				return this;
			}

			public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener)
			{
				return SetPositiveButton(Text(textId), listener);
			}

			public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener)
			{
				_dialog._buttons.Add(Tuple.Create(ButtonNegative, Text(textId), listener));
				return this;
			}

			public Builder SetItems(string[] items, IDialogInterfaceOnClickListener listener)
			{
				_dialog._items = items;
				_dialog._itemListener = listener;
				return this;
			}

			public Builder SetSingleChoiceItems(string[] items, int checkedItem, IDialogInterfaceOnClickListener listener)
			{
				SetItems(items, listener);
				_dialog._singleChoice = true;
				_dialog._selected = checkedItem;
				return this;
			}

			public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener)
			{
				_dialog._items = items;
				_dialog._checked = checkedItems ?? new bool[items.Length];
				_dialog._multiChoiceListener = listener;
				return this;
			}

			public AlertDialog Create()
			{
				return _dialog;
			}
		}
	}

	public class ProgressDialog : AlertDialog
	{
		readonly string _title;
		readonly string _message;

		ProgressDialog(Context context, string title, string message) : base(context)
		{
			_title = title;
			_message = message;
		}

		internal override IEnumerable<string> Texts
		{
			get { return new[] { _title, _message, "(in progress)" }.Where(x => !string.IsNullOrEmpty(x)); }
		}

		internal override IList<KeyValuePair<string, Action>> Choices
		{
			get { return new KeyValuePair<string, Action>[0]; }
		}

		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
		{
			var dialog = new ProgressDialog(context, title, message);
			dialog.SetCancelable(cancelable);
			dialog.Show();
			return dialog;
		}
	}

	[Flags]
	public enum NotificationFlags
	{
		AutoCancel = 16
	}

	[Flags]
	public enum PendingIntentFlags
	{
		UpdateCurrent = 0x08000000
	}

	public sealed class PendingIntent : Java.Lang.Object
	{
		PendingIntent(Context context, Intent intent)
		{
			Context = context;
			Intent = intent;
		}

		internal Context Context { get; private set; }
		internal Intent Intent { get; private set; }

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(context, new Intent(intent));
		}

		internal void Send()
		{
			Device.Current.StartActivity(Context, Intent, -1);
		}
	}

	public class Notification : Java.Lang.Object
	{
		public Notification(int icon, string tickerText)
		{
			TickerText = tickerText;
		}

		public NotificationFlags Flags { get; set; }

		internal string TickerText { get; private set; }
		internal string Title { get; private set; }
		internal string Text { get; private set; }
		internal PendingIntent ContentIntent { get; private set; }

		public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
		{
			Title = contentTitle;
			Text = contentText;
			ContentIntent = contentIntent;
		}

		public override string ToString()
		{
			return Title + ": " + Text;
		}
	}

	/// <summary>Notifications are kept by the device, by id; the host can open one.</summary>
	public class NotificationManager : Java.Lang.Object
	{
		internal NotificationManager()
		{
		}

		public void Notify(int id, Notification notification)
		{
			Device.WriteLog("I/NotificationManager: notify " + id + " " + notification);
			lock (Device.Current.Notifications)
				Device.Current.Notifications[id] = notification;
		}

		public void Cancel(int id)
		{
			lock (Device.Current.Notifications)
				Device.Current.Notifications.Remove(id);
		}
	}
}

namespace Android.Host
{
	public sealed partial class Device
	{
		readonly SortedDictionary<int, Notification> _notifications = new SortedDictionary<int, Notification>();

		/// <summary>The notifications shown, by id.</summary>
		public SortedDictionary<int, Notification> Notifications
		{
			get { return _notifications; }
		}

		/// <summary>Opens a notification as a tap on it does; an auto-cancel one goes away.</summary>
		public void OpenNotification(int id)
		{
			Run(() =>
			{
				Notification notification;
				lock (_notifications)
				{
					notification = _notifications[id];
					if ((notification.Flags & NotificationFlags.AutoCancel) != 0)
						_notifications.Remove(id);
				}
				notification.ContentIntent.Send();
			});
			Idle();
		}
	}
}
