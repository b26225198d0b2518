using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brabebex.Connector;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// The people in a channel, opened with the channel: a grid of their pictures and names; picking
	/// one opens their profile.
	/// </summary>
	class ChannelUsersPanel : Panel
	{
		class UsersAdapter : PicturesAdapter<User>
		{
			public UsersAdapter (Context context) : base (context)
			{
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				View view = convertView ?? inflater.Inflate (Resource.Layout.Users, null);
				ShowPicture (view.FindViewById<ImageView> (Resource.Id.imageView1), Items [position].Avatar);
				view.FindViewById<TextView> (Resource.Id.textView1).Text = Items [position].Profile.Name;
				return view;
			}
		}

		ViewGroup rootView;
		GridView usersGrid;
		ProgressBar progress;
		TextView channelNameText;
		UsersAdapter usersAdapter;
		Task<IEnumerable<User>> participantsTask;

		public ChannelUsersPanel ()
		{
		}

		public override PanelId Id {
			get { return PanelId.ChannelUsersPanel; }
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			View layout = inflater.Inflate (Resource.Layout.ChannelUsers, container, false);

			PrepareCommonButtons (layout);

			PreparePanel (Id);

			rootView = layout.FindViewById<ViewGroup> (Resource.Id.ChannelUsersRootView);
			channelNameText = layout.FindViewById<TextView> (Resource.Id.ChannelUsersChannelNameView);
			progress = layout.FindViewById<ProgressBar> (Resource.Id.ChannelUsersLoadingProgress);
			usersGrid = layout.FindViewById<GridView> (Resource.Id.ChannelUsersGridView);
			usersGrid.Adapter = usersAdapter = new UsersAdapter (Activity);
			usersGrid.ItemClick += (sender, args) => {
				panelObserver.SwitchToPanel (PanelId.ProfilePanel, new ControllerAdapter (usersAdapter.Items [args.Position]));
			};

			layout.FindViewById<View> (Resource.Id.ChannelUsersBackButton).Click += (sender, args) => panelObserver.Back ();

			return layout;
		}

		public override void UpdatePanel ()
		{
			channelNameText.Text = controllerAdapter.Chat.Name;
			progress.Visibility = ViewStates.Visible;
			usersGrid.Visibility = ViewStates.Gone;
			participantsTask = controllerAdapter.Chat.QueryParticipantsAsync ();
			participantsTask.ContinueWith (task => {
				// An older query, or one that ends after the panel is gone, shows nothing.
				if (task != participantsTask || usersAdapter == null)
					return;
				progress.Visibility = ViewStates.Gone;
				usersGrid.Visibility = ViewStates.Visible;
				if (task.Exception != null || task.IsCanceled || task.Result == null) {
					Utils.ShowDialog (Activity, Resource.String.ChannelUsersFailedToUpdateText);
					return;
				}
				usersAdapter.Items = task.Result.ToList ();
			}, TaskScheduler.FromCurrentSynchronizationContext ());
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			usersAdapter = null;
			participantsTask = null;
			Utils.UnbindDrawables (rootView);
			rootView = null;
		}
	}
}
