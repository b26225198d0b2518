using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Brabebex.Gui;

namespace Com.Brabebex.Shared
{
	/// <summary>
	/// Helpers the screens share: the common dialogs, the keyboard, e-mail, bitmaps, the address book
	/// and profile photos.
	/// </summary>
	public static class Utils
	{
		static void ShowAlert (Activity activity, int titleRes, int messageRes, int positiveRes, BitsAlertDialogFragment.BitsAlertDialoButtonClicked callback)
		{
			var dialog = BitsAlertDialogFragment.NewInstance (activity, titleRes, messageRes, 0, positiveRes, 0);
			if (callback != null)
				dialog.OnButtonClick += callback;
			dialog.Show (((FragmentActivity)activity).SupportFragmentManager, BitsAlertDialogFragment.BitsAlertDialog);
		}

		public static void ShowNoConnectionDialog (Activity activity, BitsAlertDialogFragment.BitsAlertDialoButtonClicked callback = null)
		{
			ShowAlert (activity, Resource.String.AlertDialogNoConnectionTitle, Resource.String.AlertDialogNoConnectionMessage, Resource.String.AlertDialogNoConnectionPositiveButton, callback);
		}

		public static void ShowTooShortMessageDialog (Activity activity, BitsAlertDialogFragment.BitsAlertDialoButtonClicked callback)
		{
			ShowAlert (activity, Resource.String.AlertDialogShortMessageTitle, Resource.String.AlertDialogShortMessageMessage, Resource.String.AlertDialogShortMessagePositiveButton, callback);
		}

		public static void ShowFailedToSendBitDialog (Activity activity, BitsAlertDialogFragment.BitsAlertDialoButtonClicked callback)
		{
			ShowAlert (activity, Resource.String.AlertDialogFailedToSendBitTitle, Resource.String.AlertDialogFailedToSendBitMessage, Resource.String.AlertDialogFailedToSendBitPositiveButton, callback);
		}

		public static void ShowDialog (Activity activity, int titleRes, int messageRes)
		{
			ShowAlert (activity, titleRes, messageRes, Resource.String.AlertDialogCommonPositiveButton, null);
		}

		public static void ShowDialog (Activity activity, int messageRes)
		{
			ShowAlert (activity, 0, messageRes, Resource.String.AlertDialogCommonPositiveButton, null);
		}

		public static void HideKeyboard (Activity activity)
		{
			var view = activity.CurrentFocus;
			if (view != null)
				((InputMethodManager)activity.GetSystemService (Context.InputMethodService)).HideSoftInputFromWindow (view.WindowToken, HideSoftInputFlags.NotAlways);
		}

		public static void SendEmail (Activity activity, string[] to, string subject, string body)
		{
			var intent = new Intent (Intent.ActionSend);
			intent.SetType ("message/rfc822");
			intent.PutExtra (Intent.ExtraEmail, to);
			intent.PutExtra (Intent.ExtraSubject, subject);
			intent.PutExtra (Intent.ExtraText, body);
			activity.StartActivity (intent);
		}

		/// <summary>
		/// Lets go of the images and views under a view that is going away; null is allowed.
		/// </summary>
		public static void UnbindDrawables (View view)
		{
			if (view == null)
				return;
			view.SetBackgroundDrawable (null);
			var image = view as ImageView;
			if (image != null)
				image.SetImageDrawable (null);
			var group = view as ViewGroup;
			if (group == null)
				return;
			for (int i = 0; i < group.ChildCount; i++)
				UnbindDrawables (group.GetChildAt (i));
			if (!(group is AdapterView))
				group.RemoveAllViews ();
		}

		/// <summary>
		/// A width × height copy of the image, scaled to cover it, with rounded corners.
		/// </summary>
		public static Bitmap PrepareBitmap (Bitmap input, int width, int height)
		{
			float scale = input.Width < input.Height ? (float)width / input.Width : (float)height / input.Height;
			var output = Bitmap.CreateBitmap (width, height, Bitmap.Config.Argb8888);
			var canvas = new Canvas (output);
			var paint = new Paint ();
			paint.AntiAlias = true;
			paint.FilterBitmap = true;
			var matrix = new Matrix ();
			matrix.PostScale (scale, scale);
			matrix.PostTranslate ((width - scale * input.Width) / 2, (height - scale * input.Height) / 2);
			paint.Color = Color.Black;
			canvas.DrawRoundRect (new RectF (0, 0, width, height), width / 12, height / 12, paint);
			paint.SetXfermode (new PorterDuffXfermode (PorterDuff.Mode.SrcIn));
			canvas.DrawBitmap (input, matrix, paint);
			return output;
		}

		/// <summary>
		/// The picture in an image file's bytes, prepared as above; null when they hold no picture.
		/// </summary>
		public static Bitmap PrepareBitmap (this byte[] body, int width, int height)
		{
			var input = BitmapFactory.DecodeStream (new MemoryStream (body));
			if (input == null)
				return null;
			var output = PrepareBitmap (input, width, height);
			input.Recycle ();
			return output;
		}

		public static bool DictionaryEquals<TKey, TValue> (IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
		{
			if (first == second)
				return true;
			if (first == null || second == null || first.Count != second.Count)
				return false;
			TValue value;
			return first.All (x => second.TryGetValue (x.Key, out value) && Equals (x.Value, value));
		}

		/// <summary>
		/// Downloads a picture to the external storage and gives its path.
		/// </summary>
		public static string DownloadWebPhoto (string url)
		{
			var path = System.IO.Path.Combine (Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "profile_photo" + System.IO.Path.GetExtension (new Uri (url).AbsolutePath));
			using (var client = new WebClient ())
				client.DownloadFile (url, path);
			return path;
		}

		/// <summary>
		/// The address book: one contact for each phone number and each e-mail address.
		/// </summary>
		public static List<Contact> PopulateContactsList (Context context)
		{
			var contacts = new List<Contact> ();
			var phones = context.ContentResolver.Query (ContactsContract.CommonDataKinds.Phone.ContentUri, null, null, null, null);
			while (phones.MoveToNext ()) {
				contacts.Add (new Contact {
					Name = phones.GetString (phones.GetColumnIndex (ContactsContract.Contacts.InterfaceConsts.DisplayName)),
					Phone = phones.GetString (phones.GetColumnIndex (ContactsContract.CommonDataKinds.Phone.Number)),
					Source = ContactSource.Contacts
				});
			}
			phones.Close ();
			var emails = context.ContentResolver.Query (ContactsContract.CommonDataKinds.Email.ContentUri, null, null, null, null);
			while (emails.MoveToNext ()) {
				contacts.Add (new Contact {
					Name = emails.GetString (emails.GetColumnIndex (ContactsContract.Contacts.InterfaceConsts.DisplayName)),
					Email = emails.GetString (emails.GetColumnIndex (ContactsContract.CommonDataKinds.Email.Address)),
					Source = ContactSource.Contacts
				});
			}
			emails.Close ();
			return contacts;
		}

		/// <summary>
		/// Uploads the picture in a file as a new avatar of the user.
		/// </summary>
		public static void UploadProfilePhoto (global::Brabebex.Connector.CurrentUser user, string path, bool setAsCurrent)
		{
			user.CreateNewAvatar (File.ReadAllBytes (path), setAsCurrent);
		}
	}
}
