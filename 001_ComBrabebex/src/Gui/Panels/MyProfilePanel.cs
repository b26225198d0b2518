using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brabebex.Connector;
using Com.Brabebex.Gui.BrabebexGallery;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// The signed-in user's profile, edited: name, e-mail, phone, gender, birth date, orientation,
	/// relationship status and about-me, saved to the server. Add photo takes an image from the
	/// phone's picker and makes it the current photo; a photo of the gallery can be made current or
	/// deleted.
	/// </summary>
	class MyProfilePanel : Panel, BitsAdapterView<ISpinnerAdapter>.IOnItemClickListener
	{
		const int PickPhotoRequest = 1;
		const string DateFormat = "yyyy-MM-dd";

		ViewGroup rootView;
		EditText nameText;
		EditText emailText;
		EditText phoneText;
		EditText birthDateText;
		EditText aboutMeText;
		TextView genderText;
		TextView orientationText;
		TextView relationshipStatusText;
		AvatarsAdapter avatarsAdapter;
		Gender? gender;
		global::Brabebex.Connector.Orientation? orientation;
		RelationshipStatus? relationshipStatus;

		public MyProfilePanel ()
		{
		}

		public override PanelId Id {
			get { return PanelId.MyProfilePanel; }
		}

		CurrentUser User {
			get { return panelObserver.Session.User; }
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			View layout = inflater.Inflate (Resource.Layout.MyProfile, container, false);

			PrepareCommonButtons (layout);

			PreparePanel (Id);

			rootView = layout.FindViewById<ViewGroup> (Resource.Id.CommonRootView);
			nameText = layout.FindViewById<EditText> (Resource.Id.MyProfileNameText);
			emailText = layout.FindViewById<EditText> (Resource.Id.MyProfileEmailText);
			phoneText = layout.FindViewById<EditText> (Resource.Id.MyProfilePhoneNumberText);
			birthDateText = layout.FindViewById<EditText> (Resource.Id.MyProfileDateOfBirthText);
			aboutMeText = layout.FindViewById<EditText> (Resource.Id.MyProfileAboutMeText);
			genderText = layout.FindViewById<TextView> (Resource.Id.MyProfileGenderText);
			orientationText = layout.FindViewById<TextView> (Resource.Id.MyProfileSexualOrientationText);
			relationshipStatusText = layout.FindViewById<TextView> (Resource.Id.MyProfileRelationshipStatusText);

			// The lists' texts are those of Profile's helpers, so a chosen text is its value.
			PrepareChoice (layout, Resource.Id.MyProfileGenderLayout, Resource.String.MyProfileGenderText, Resource.Array.Gender,
				() => Profile.GetGenderString (gender), text => gender = Profile.GetGenderObject (text));
			PrepareChoice (layout, Resource.Id.MyProfileSexualOrientationLayout, Resource.String.MyProfileSexualOrientationText, Resource.Array.Orientation,
				() => Profile.GetOrientationString (orientation), text => orientation = Profile.GetOrientationObject (text));
			PrepareChoice (layout, Resource.Id.MyProfileRelationshipStatusLayout, Resource.String.MyProfileRelationshipStatusText, Resource.Array.RelationshipStatus,
				() => Profile.GetRelationshipStatusString (relationshipStatus), text => relationshipStatus = Profile.GetRelationshipStatusObject (text));

			BitsGallery gallery = layout.FindViewById<BitsGallery> (Resource.Id.MyProfileGallery);
			gallery.Adapter = avatarsAdapter = new AvatarsAdapter (Activity);
			gallery.OnItemClickListener = this;

			layout.FindViewById<View> (Resource.Id.MyProfileAddPhotoButton).Click += (sender, args) => {
				Intent intent = new Intent (Intent.ActionGetContent);
				intent.SetType ("image/*");
				// Started by the activity, whose result the panels controller hands to the current panel.
				Activity.StartActivityForResult (intent, PickPhotoRequest);
			};

			layout.FindViewById<View> (Resource.Id.MyProfileSaveChangesButton).Click += (sender, args) => Save ();

			layout.FindViewById<View> (Resource.Id.MyProfileBackButton).Click += (sender, args) => panelObserver.Back ();

			return layout;
		}

		public override void UpdatePanel ()
		{
			Profile profile = User.Profile;
			nameText.Text = profile.Name;
			emailText.Text = profile.EMail;
			phoneText.Text = profile.Phone;
			aboutMeText.Text = profile.AboutMe;
			birthDateText.Text = profile.BirthDate == null ? "" : profile.BirthDate.Value.ToString (DateFormat, CultureInfo.InvariantCulture);
			gender = profile.Gender;
			orientation = profile.Orientation;
			relationshipStatus = profile.RelationshipStatus;
			ShowChoices ();
			LoadPhotos ();
		}

		public override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if (requestCode != PickPhotoRequest || resultCode != Result.Ok || data == null || data.Data == null)
				return;
			CurrentUser user = User;
			string path = data.Data.Path;
			RunWithProgress (() => Task.Factory.StartNew (() => Utils.UploadProfilePhoto (user, path, true)),
				Resource.String.MyProfileUpdatingProfileText, Resource.String.MyProfileProfileSuccessfullyUpdatedText, Resource.String.MyProfileFailedToUpdateProfileText, LoadPhotos);
		}

		/// <summary>
		/// A photo of the gallery is made the current one, or deleted.
		/// </summary>
		public void OnItemClick (BitsAdapterView<ISpinnerAdapter> parent, View view, int position, long id)
		{
			avatarsAdapter.SelectedItem = position;
			Avatar avatar = avatarsAdapter.Items [position];
			BitsDialogFragment dialog = BitsDialogFragment.NewInstance (Activity, DialogType.ListDialogType, Resource.String.MyProfilePhotoActionDialogTitleText, Resources.GetStringArray (Resource.Array.PhotoActions));
			dialog.PositionSet += (sender, action) => RunWithProgress (action == 0 ? (Func<Task>)avatar.SetDefaultAsync : avatar.DeleteAsync,
				Resource.String.MyProfileUpdatingProfileText, Resource.String.MyProfileProfileSuccessfullyUpdatedText, Resource.String.MyProfileFailedToUpdateProfileText, LoadPhotos);
			dialog.Show (FragmentManager, "photoActionDialog");
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			avatarsAdapter = null;
			Utils.UnbindDrawables (rootView);
			rootView = null;
		}

		void Save ()
		{
			DateTime? birthDate = null;
			DateTime date;
			string birthDateValue = birthDateText.Text.Trim ();
			if (birthDateValue.Length != 0) {
				if (!DateTime.TryParseExact (birthDateValue, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) {
					Utils.ShowDialog (Activity, Resource.String.MyProfileDateOfBirthNotValidText);
					return;
				}
				birthDate = date;
			}
			Utils.HideKeyboard (Activity);

			CurrentUser user = User;
			Profile profile = user.Profile;
			profile.Name = nameText.Text;
			profile.EMail = emailText.Text;
			profile.Phone = phoneText.Text;
			profile.AboutMe = aboutMeText.Text;
			profile.BirthDate = birthDate;
			profile.Gender = gender;
			profile.Orientation = orientation;
			profile.RelationshipStatus = relationshipStatus;
			RunWithProgress (() => user.UpdateProfileAsync (profile),
				Resource.String.MyProfileUpdatingProfileText, Resource.String.MyProfileProfileSuccessfullyUpdatedText, Resource.String.MyProfileFailedToUpdateProfileText);
		}

		void LoadPhotos ()
		{
			avatarsAdapter.Load (User);
		}

		/// <summary>
		/// A row that picks its value from a list, the current one checked.
		/// </summary>
		void PrepareChoice (View layout, int rowId, int title, int items, Func<string> current, Action<string> choose)
		{
			layout.FindViewById<View> (rowId).Click += (sender, args) => {
				Utils.HideKeyboard (Activity);
				string[] texts = Resources.GetStringArray (items);
				BitsDialogFragment dialog = BitsDialogFragment.NewInstance (Activity, DialogType.CheckboxDialogType, title, texts, Math.Max (0, Array.IndexOf (texts, current ())));
				dialog.PositionSet += (dialogSender, position) => {
					choose (texts [position]);
					ShowChoices ();
				};
				dialog.Show (FragmentManager, "profileChoiceDialog");
			};
		}

		void ShowChoices ()
		{
			genderText.Text = Profile.GetGenderString (gender);
			orientationText.Text = Profile.GetOrientationString (orientation);
			relationshipStatusText.Text = Profile.GetRelationshipStatusString (relationshipStatus);
		}
	}
}
