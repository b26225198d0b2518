// The host's hands and eyes on the device: what stubs/AndroidHost's commands do, and what tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	public sealed partial class Device
	{
		/// <summary>The top dialog's content, then the top activity's, where the host looks for views.</summary>
		IEnumerable<View> Windows
		{
			get
			{
				var dialog = Dialogs.LastOrDefault();
				if (dialog != null && dialog.Window.Content != null)
					yield return dialog.Window.Content;
				var activity = TopActivity;
				if (activity != null && activity.ContentView != null)
					yield return activity.ContentView;
			}
		}

		/// <summary>The shown view with that id name (as in the app's Resource.Id).</summary>
		public View Find(string idName)
		{
			return Run(() =>
			{
				var id = Resources.IdOf("@id/" + idName);
				var view = Windows.SelectMany(x => x.Descendants()).FirstOrDefault(x => x.Id == id && x.IsShown);
				if (view == null)
					throw new InvalidOperationException("No view " + idName + " is shown");
				return view;
			});
		}

		public void Tap(string idName)
		{
			var view = Find(idName);
			Run(view.Tap);
			Idle();
		}

		/// <summary>Puts a finger on the view and keeps it there, until Release.</summary>
		public void Press(string idName)
		{
			Touch(idName, MotionEventActions.Down);
		}

		public void Release(string idName)
		{
			Touch(idName, MotionEventActions.Up);
		}

		void Touch(string idName, MotionEventActions action)
		{
			var view = Find(idName);
			Run(() => view.DispatchTouchEvent(new MotionEvent(action)));
			Idle();
		}

		public void Type(string idName, string text)
		{
			var view = Find(idName) as TextView;
			if (view == null)
				throw new InvalidOperationException(idName + " takes no text");
			Run(() =>
			{
				view.RequestFocus();
				view.Text = text;
			});
			Idle();
		}

		/// <summary>Picks row N of a list or gallery (positions as the view counts them), or page N of a ViewPager as a swipe does.</summary>
		public void Row(string idName, int position)
		{
			var pager = Find(idName) as Support.V4.View.ViewPager;
			if (pager != null)
			{
				Run(() => pager.CurrentItem = position);
				Idle();
				return;
			}
			var view = Find(idName) as AdapterView;
			if (view == null)
				throw new InvalidOperationException(idName + " has no rows");
			Run(() =>
			{
				var list = view as AbsListView;
				if (list != null)
					list.PerformItemClick(list.RowAt(position), position, list.IdAt(position));
				else
					view.PerformItemClick(null, position, view.RawAdapter.GetItemId(position));
			});
			Idle();
		}

		/// <summary>Presses choice N of the top dialog: its items, then its buttons.</summary>
		public void PressDialog(int choice)
		{
			Run(() =>
			{
				var dialog = Dialogs.LastOrDefault();
				if (dialog == null)
					throw new InvalidOperationException("No dialog is open");
				var choices = dialog.Choices;
				if (choice < 0 || choice >= choices.Count)
					throw new InvalidOperationException("The dialog has no choice " + choice);
				choices[choice].Value();
			});
			Idle();
		}

		/// <summary>Back cancels the top dialog if there is one, else goes to the top activity.</summary>
		public void Back()
		{
			Run(() =>
			{
				var dialog = Dialogs.LastOrDefault();
				if (dialog != null)
				{
					if (dialog.Cancelable)
						dialog.Cancel();
					return;
				}
				var activity = TopActivity;
				if (activity != null)
					activity.DispatchKey(Keycode.Back);
			});
			Idle();
		}

		public void Menu()
		{
			Run(() =>
			{
				var activity = TopActivity;
				if (activity != null)
					activity.DispatchKey(Keycode.Menu);
			});
			Idle();
		}

		/// <summary>Waits, then lets the UI thread finish what is due.</summary>
		public void Wait(int milliseconds)
		{
			Thread.Sleep(milliseconds);
			Idle();
		}

		/// <summary>
		/// The screen as text: the top activity's view tree (type, id, text, checked, shown rows), open
		/// dialogs with their numbered choices, recent toasts and the notifications.
		/// </summary>
		public string Screen()
		{
			return Run(() =>
			{
				var text = new StringBuilder();
				if (Crashed != null)
					text.AppendLine("crashed: " + Crashed.GetType().Name + ": " + Crashed.Message);
				var activity = TopActivity;
				text.AppendLine("activity " + (activity == null ? "(none)" : activity.GetType().FullName));
				if (activity != null && activity.ContentView != null)
					Describe(activity.ContentView, 1, text);
				foreach (var dialog in Dialogs)
				{
					text.AppendLine("dialog " + dialog.GetType().Name);
					foreach (var line in dialog.Texts)
						text.AppendLine("  \"" + line + "\"");
					if (dialog.Window.Content != null)
						Describe(dialog.Window.Content, 1, text);
					var choices = dialog.Choices;
					for (var i = 0; i < choices.Count; i++)
						text.AppendLine("  [" + i + "] " + choices[i].Key);
				}
				lock (Toasts)
					foreach (var toast in Toasts.Skip(Math.Max(0, Toasts.Count - 3)))
						text.AppendLine("toast \"" + toast + "\"");
				lock (_notifications)
					foreach (var notification in _notifications)
						text.AppendLine("notification " + notification.Key + " " + notification.Value);
				return text.ToString();
			});
		}

		void Describe(View view, int depth, StringBuilder text)
		{
			if (view.Visibility == ViewStates.Gone)
				return;
			var line = new string(' ', depth * 2) + view.GetType().Name;
			if (view.Id != -1)
			{
				var name = Resources.EntryName(view.Id);
				line += " #" + (name ?? view.Id.ToString());
			}
			var detail = view.Describe();
			if (detail != null)
				line += " " + detail;
			if (view.Visibility == ViewStates.Invisible)
				line += " (invisible)";
			if (!view.Enabled)
				line += " (disabled)";
			text.AppendLine(line);
			var list = view as AbsListView;
			var group = view as ViewGroup;
			if (group == null)
				return;
			var position = list == null ? 0 : list.FirstVisiblePosition;
			foreach (var child in group.Children)
			{
				if (list != null)
					text.AppendLine(new string(' ', depth * 2 + 2) + "row " + position++ + ":");
				Describe(child, depth + (list != null ? 2 : 1), text);
			}
		}
	}
}
