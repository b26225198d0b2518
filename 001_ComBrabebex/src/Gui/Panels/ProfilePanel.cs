using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brabebex.Connector;
using Com.Brabebex.Gui.BrabebexGallery;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// A user's profile, opened with the user: the picture and the photos, name, age, orientation,
	/// relationship status, bits count and about-me. Another user's profile starts a private chat,
	/// blocks (and reports) or unblocks them; a guest is asked to register first. The signed-in
	/// user's own profile leads to its editing.
	/// </summary>
	class ProfilePanel : Panel, BitsAdapterView<ISpinnerAdapter>.IOnItemClickListener
	{
		/// <summary>
		/// The side the big picture is decoded to, as the stream's.
		/// </summary>
		const int PictureSize = 450;

		ViewGroup rootView;
		ImageView userImage;
		ProgressBar userImageProgress;
		TextView nameText;
		TextView ageText;
		TextView yearsText;
		TextView orientationText;
		TextView relationshipStatusText;
		TextView bitsCountText;
		TextView aboutMeText;
		View startChatButton;
		View editProfileButton;
		View blockLayout;
		View blockButton;
		View unblockButton;
		BitsGallery gallery;
		AvatarsAdapter avatarsAdapter;
		Task<byte[]> pictureTask;

		public ProfilePanel ()
		{
		}

		public override PanelId Id {
			get { return PanelId.ProfilePanel; }
		}

		User User {
			get { return controllerAdapter == null ? null : controllerAdapter.User; }
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			View layout = inflater.Inflate (Resource.Layout.Profile, container, false);

			PrepareCommonButtons (layout);

			PreparePanel (Id);

			rootView = layout.FindViewById<ViewGroup> (Resource.Id.ProfileRootView);
			userImage = layout.FindViewById<ImageView> (Resource.Id.ProfileUserImage);
			userImageProgress = layout.FindViewById<ProgressBar> (Resource.Id.ProfileUserImageProgress);
			nameText = layout.FindViewById<TextView> (Resource.Id.ProfileUserNameText);
			ageText = layout.FindViewById<TextView> (Resource.Id.ProfileAgeText);
			yearsText = layout.FindViewById<TextView> (Resource.Id.ProfileYearsText);
			orientationText = layout.FindViewById<TextView> (Resource.Id.ProfileOrientationText);
			relationshipStatusText = layout.FindViewById<TextView> (Resource.Id.ProfileRelationshipStatusText);
			bitsCountText = layout.FindViewById<TextView> (Resource.Id.ProfileBitsCountText);
			aboutMeText = layout.FindViewById<TextView> (Resource.Id.ProfileAboutMeText);

			gallery = layout.FindViewById<BitsGallery> (Resource.Id.ProfileGallery);
			gallery.Adapter = avatarsAdapter = new AvatarsAdapter (Activity);
			gallery.OnItemClickListener = this;

			layout.FindViewById<View> (Resource.Id.ProfileBackButton).Click += (sender, args) => panelObserver.Back ();

			startChatButton = layout.FindViewById<View> (Resource.Id.ProfileStartChatButton);
			startChatButton.Click += (sender, args) => {
				if (!panelObserver.IsRegistered) {
					panelObserver.StartRegistration (RegFromType.RegFromProfileStartChat);
					return;
				}
				panelObserver.SwitchToPanel (PanelId.PrivateChatPanel, new ControllerAdapter (User));
			};

			editProfileButton = layout.FindViewById<View> (Resource.Id.ProfileEditProfileButton);
			editProfileButton.Click += (sender, args) => panelObserver.SwitchToPanel (PanelId.MyProfilePanel, new ControllerAdapter (User));

			blockLayout = layout.FindViewById<View> (Resource.Id.ProfileBlockLayout);
			blockButton = layout.FindViewById<View> (Resource.Id.ProfileBlockButton);
			blockButton.Click += (sender, args) => {
				if (!panelObserver.IsRegistered) {
					panelObserver.StartRegistration (RegFromType.RegFromProfileBlockUser);
					return;
				}
				// Block, or block and report: the reason comes from a second list.
				ChooseFrom (Resource.String.ProfileChooseBlockActionText, Resource.Array.ProfileBlockActions, action => {
					if (action == 0)
						Block (null);
					else
						ChooseFrom (Resource.String.ProfileChooseReportActionText, Resource.Array.ProfileBlockReportActions, reason => Block ((TypeReport)reason));
				});
			};

			unblockButton = layout.FindViewById<View> (Resource.Id.ProfileUnblockButton);
			unblockButton.Click += (sender, args) => {
				if (!panelObserver.IsRegistered) {
					panelObserver.StartRegistration (RegFromType.RegFromProfileBlockUser);
					return;
				}
				RunWithProgress (User.UnblockUserAsync, Resource.String.ProfileUnblockingUserText, Resource.String.ProfileUserUnblockedText, Resource.String.ProfileFailedToUnblockUserText, panelObserver.UpdateBlocked);
			};

			return layout;
		}

		public override void UpdatePanel ()
		{
			User user = User;
			Profile profile = user.Profile;
			nameText.Text = profile.Name;
			ShowText (ageText, profile.BirthDate == null ? null : Age (profile.BirthDate.Value).ToString ());
			yearsText.Visibility = ageText.Visibility;
			ShowText (orientationText, profile.Orientation == null ? null : profile.GetOrientation ());
			ShowText (relationshipStatusText, profile.RelationshipStatus == null ? null : profile.GetRelationshipStatus ());
			bitsCountText.Text = user.BitsCount.ToString ();
			aboutMeText.Text = profile.AboutMe;

			// The same reference as the session's user is the signed-in user's own profile.
			bool own = user == panelObserver.Session.User;
			startChatButton.Visibility = own ? ViewStates.Gone : ViewStates.Visible;
			blockLayout.Visibility = own ? ViewStates.Gone : ViewStates.Visible;
			editProfileButton.Visibility = own ? ViewStates.Visible : ViewStates.Gone;
			UpdateBlocked ();

			ShowPicture (user.Avatar);
			avatarsAdapter.Load (user);
		}

		public override void UpdateBlocked ()
		{
			if (blockButton == null || User == null)
				return;
			bool blocked = User.IsBlocked;
			blockButton.Visibility = blocked ? ViewStates.Gone : ViewStates.Visible;
			unblockButton.Visibility = blocked ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// A photo of the gallery becomes the big picture.
		/// </summary>
		public void OnItemClick (BitsAdapterView<ISpinnerAdapter> parent, View view, int position, long id)
		{
			avatarsAdapter.SelectedItem = position;
			ShowPicture (avatarsAdapter.Items [position]);
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			avatarsAdapter = null;
			pictureTask = null;
			Utils.UnbindDrawables (rootView);
			rootView = null;
		}

		void ShowPicture (Avatar avatar)
		{
			userImage.SetImageResource (Resource.Drawable.ProfileDefaultAvatar);
			userImageProgress.Visibility = avatar == null ? ViewStates.Gone : ViewStates.Visible;
			pictureTask = null;
			if (avatar == null)
				return;
			pictureTask = avatar.QueryAvatarBodyAsync ();
			pictureTask.ContinueWith (task => {
				if (task != pictureTask)
					return;
				userImageProgress.Visibility = ViewStates.Gone;
				var picture = task.Exception == null && !task.IsCanceled ? StreamPanel.PrepareBitmap (task.Result, PictureSize, PictureSize) : null;
				if (picture != null)
					userImage.SetImageBitmap (picture);
			}, TaskScheduler.FromCurrentSynchronizationContext ());
		}

		/// <summary>
		/// Blocks the user, then reports them for the reason given, if one is. The gallery then marks
		/// their bits.
		/// </summary>
		void Block (TypeReport? reason)
		{
			User user = User;
			RunWithProgress (user.BlockUserAsync, Resource.String.ProfileBlockingUserText, Resource.String.ProfileUserBlockedText, Resource.String.ProfileFailedToBlockUserText, () => {
				panelObserver.UpdateBlocked ();
				if (reason != null)
					RunWithProgress (() => user.ReportAsync (reason.Value), Resource.String.ProfileSendingReportText, Resource.String.ProfileReportSentText, Resource.String.ProfileFailedToSendReportText);
			});
		}

		void ChooseFrom (int title, int items, Action<int> chosen)
		{
			BitsDialogFragment dialog = BitsDialogFragment.NewInstance (Activity, DialogType.ListDialogType, title, Resources.GetStringArray (items));
			dialog.PositionSet += (sender, position) => chosen (position);
			dialog.Show (FragmentManager, "profileDialog");
		}

		static void ShowText (TextView view, string text)
		{
			view.Text = text;
			view.Visibility = String.IsNullOrEmpty (text) ? ViewStates.Gone : ViewStates.Visible;
		}

		static int Age (DateTime birthDate)
		{
			DateTime today = DateTime.Today;
			int age = today.Year - birthDate.Year;
			return birthDate.Date > today.AddYears (-age) ? age - 1 : age;
		}
	}
}
