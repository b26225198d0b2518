using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Brabebex.Connector;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// An adapter of items that show avatars. An item shows the default picture until its avatar's
	/// body has come; then the adapter shows its items again. Made and used on the UI thread.
	/// </summary>
	abstract class PicturesAdapter<T> : BaseAdapter
	{
		List<T> items = new List<T> ();
		/// <summary>
		/// By avatar id; null while the body is on its way.
		/// </summary>
		readonly Dictionary<string, Bitmap> pictures = new Dictionary<string, Bitmap> ();
		protected readonly TaskScheduler uiScheduler;
		readonly Bitmap defaultPicture;
		readonly int size;
		protected readonly LayoutInflater inflater;

		protected PicturesAdapter (Context context)
		{
			size = (int)context.Resources.GetDimension (Resource.Dimension.StreamGalleryHeight);
			inflater = LayoutInflater.From (context);
			uiScheduler = TaskScheduler.FromCurrentSynchronizationContext ();
			using (var stream = context.Resources.OpenRawResource (Resource.Drawable.ProfileDefaultAvatar))
				defaultPicture = Utils.PrepareBitmap (BitmapFactory.DecodeStream (stream), size, size);
		}

		protected void ShowPicture (ImageView image, Avatar avatar)
		{
			Bitmap picture = null;
			if (avatar != null && !pictures.TryGetValue (avatar.ID, out picture)) {
				pictures [avatar.ID] = null;
				avatar.QueryAvatarBodyAsync ().ContinueWith (task => {
					pictures [avatar.ID] = (task.Exception == null && !task.IsCanceled ? task.Result.PrepareBitmap (size, size) : null) ?? defaultPicture;
					NotifyDataSetChanged ();
				}, uiScheduler);
			}
			image.SetImageBitmap (picture ?? defaultPicture);
		}

		public virtual List<T> Items {
			get { return items; }
			set {
				items = value;
				NotifyDataSetChanged ();
			}
		}

		public override int Count {
			get { return items.Count; }
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override Java.Lang.Object GetItem (int position)
		{
			return new Java.Lang.Integer (position);
		}
	}

	/// <summary>
	/// A user's photos, for the galleries of the profiles: the picked one and the current one are
	/// marked.
	/// </summary>
	class AvatarsAdapter : PicturesAdapter<Avatar>
	{
		int selectedItem;
		Task<List<Avatar>> query;

		public AvatarsAdapter (Context context) : base (context)
		{
		}

		/// <summary>
		/// Shows the user's photos once the server has told them (none if it can't); only the last
		/// query shows.
		/// </summary>
		public void Load (User user)
		{
			query = Task.Factory.StartNew (() => user.QueryAvatars ().ToList ());
			query.ContinueWith (task => {
				if (task == query)
					Items = task.Exception == null ? task.Result : new List<Avatar> ();
			}, uiScheduler);
		}

		/// <summary>
		/// A new list picks the current photo.
		/// </summary>
		public override List<Avatar> Items {
			set {
				selectedItem = Math.Max (0, value.FindIndex (x => x.IsDefault));
				base.Items = value;
			}
		}

		public int SelectedItem {
			get { return selectedItem; }
			set {
				selectedItem = value;
				NotifyDataSetChanged ();
			}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View view = convertView ?? inflater.Inflate (Resource.Layout.ProfileGalleryItem, null);
			ShowPicture (view.FindViewById<ImageView> (Resource.Id.ProfileGalleryItemImage), Items [position]);
			view.FindViewById<View> (Resource.Id.ProfileGallerySelectionItemImage).Visibility = position == selectedItem ? ViewStates.Visible : ViewStates.Gone;
			view.FindViewById<View> (Resource.Id.ProfileGalleryIsDefaultImage).Visibility = Items [position].IsDefault ? ViewStates.Visible : ViewStates.Gone;
			return view;
		}
	}
}
