using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Brabebex.Services
{
	/// <summary>
	/// The settings screen's choices: Wi-Fi only, work in background, which pushes notify; and whether the
	/// enable-locations dialog may still be shown.
	/// </summary>
	public class ApplicationSettings : Settings
	{
		public ApplicationSettings (ISharedPreferences preferences) : base (preferences)
		{
			WiFiOnly = preferences.GetBoolean ("WiFiOnly", false);
			WorkInBackground = (WorkInBackgroundStatus)preferences.GetInt ("WorkInBackground", (int)WorkInBackgroundStatus.NotSelected);
			ShowGpsDialog = preferences.GetBoolean ("ShowGpsDialog", true);
			var all = string.Join (",", Enumerable.Range (0, (int)NotificationsEnum.NotificationsCount));
			Notifications = preferences.GetString ("Notifications", all).Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Select (x => (NotificationsEnum)int.Parse (x)).ToList ();
		}

		public bool WiFiOnly { get; set; }

		public WorkInBackgroundStatus WorkInBackground { get; set; }

		public bool ShowGpsDialog { get; set; }

		/// <summary>
		/// The kinds of push that notify; the list is edited in place, then committed.
		/// </summary>
		public List<NotificationsEnum> Notifications { get; private set; }

		protected override void Save (ISharedPreferencesEditor editor)
		{
			editor.PutBoolean ("WiFiOnly", WiFiOnly);
			editor.PutInt ("WorkInBackground", (int)WorkInBackground);
			editor.PutBoolean ("ShowGpsDialog", ShowGpsDialog);
			editor.PutString ("Notifications", string.Join (",", Notifications.Select (x => (int)x)));
		}
	}
}
