using System;
using Android.Content;

namespace Brabebex.Services
{
	/// <summary>
	/// Settings kept in the app's shared preferences: read when made, written by Commit, so they outlive
	/// a restart.
	/// </summary>
	public abstract class Settings
	{
		protected readonly ISharedPreferences preferences;

		protected Settings (ISharedPreferences preferences)
		{
			this.preferences = preferences;
		}

		public void Commit ()
		{
			var editor = preferences.Edit ();
			Save (editor);
			editor.Commit ();
		}

		protected abstract void Save (ISharedPreferencesEditor editor);
	}

	public class TutorialSettings : Settings
	{
		public TutorialSettings (ISharedPreferences preferences) : base (preferences)
		{
			TutorialCompleted = preferences.GetBoolean ("TutorialCompleted", false);
		}

		public bool TutorialCompleted { get; set; }

		protected override void Save (ISharedPreferencesEditor editor)
		{
			editor.PutBoolean ("TutorialCompleted", TutorialCompleted);
		}
	}

	public class AddressBookSettings : Settings
	{
		public AddressBookSettings (ISharedPreferences preferences) : base (preferences)
		{
			AdressBookSent = preferences.GetBoolean ("AdressBookSent", false);
		}

		public bool AdressBookSent { get; set; }

		protected override void Save (ISharedPreferencesEditor editor)
		{
			editor.PutBoolean ("AdressBookSent", AdressBookSent);
		}
	}

	/// <summary>
	/// The e-mail and password the user signed up or logged in with; both set means registered.
	/// </summary>
	public class EMailRegistrationSettings : Settings
	{
		public EMailRegistrationSettings (ISharedPreferences preferences) : base (preferences)
		{
			Login = preferences.GetString ("Login", string.Empty);
			Password = preferences.GetString ("Password", string.Empty);
		}

		public string Login { get; set; }

		public string Password { get; set; }

		protected override void Save (ISharedPreferencesEditor editor)
		{
			editor.PutString ("Login", Login);
			editor.PutString ("Password", Password);
		}
	}
}
