// Stand-in for Android.Provider.ContactsContract and Android.Database's cursor: the address book's
// phone numbers and e-mail addresses as rows of (display name, data).
using System.Collections.Generic;

namespace Android.Provider
{
	public static class ContactsContract
	{
		public static class Contacts
		{
			public static class InterfaceConsts
			{
				public const string DisplayName = "display_name";
			}
		}

		public static class CommonDataKinds
		{
			public static class Phone
			{
				public const string Number = "data1";
				public static readonly Net.Uri ContentUri = Net.Uri.Parse("content://com.android.contacts/data/phones");
			}

			public static class Email
			{
				public const string Address = "data1";
				public static readonly Net.Uri ContentUri = Net.Uri.Parse("content://com.android.contacts/data/emails");
			}
		}
	}
}

namespace Android.Database
{
	public abstract class DataSetObserver : Java.Lang.Object
	{
		public virtual void OnChanged()
		{
		}
	}

	public interface ICursor : Runtime.IJavaObject
	{
		bool MoveToNext();
		int GetColumnIndex(string columnName);
		string GetString(int columnIndex);
		void Close();
	}

	sealed class Rows : Java.Lang.Object, ICursor
	{
		readonly string[] _columns;
		readonly IList<string[]> _rows;
		int _position = -1;

		public Rows(string[] columns, IList<string[]> rows)
		{
			_columns = columns;
			_rows = rows;
		}

		public bool MoveToNext()
		{
			return ++_position < _rows.Count;
		}

		public int GetColumnIndex(string columnName)
		{
			return System.Array.IndexOf(_columns, columnName);
		}

		public string GetString(int columnIndex)
		{
			return _rows[_position][columnIndex];
		}

		public void Close()
		{
		}
	}
}
