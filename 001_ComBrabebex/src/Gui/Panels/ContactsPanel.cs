using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// The address book's contacts, opened with them: each a phone number or an e-mail address with a
	/// check mark. Send invites starts an invitation to each one checked: an SMS to a number, an e-mail
	/// to an address.
	/// </summary>
	class ContactsPanel : Panel
	{
		class RowHolder : Java.Lang.Object
		{
			public Contact Contact;
			public ImageView Image;
			public TextView Name;
			public TextView Info;
			public CheckBox Check;
		}

		class ContactsAdapter : BaseAdapter
		{
			readonly LayoutInflater inflater;
			List<Contact> contacts = new List<Contact> ();

			public ContactsAdapter (Context context)
			{
				inflater = LayoutInflater.From (context);
				Chosen = new HashSet<Contact> ();
			}

			public HashSet<Contact> Chosen { get; private set; }

			public List<Contact> Contacts {
				get { return contacts; }
				set {
					contacts = value;
					Chosen.Clear ();
					NotifyDataSetChanged ();
				}
			}

			public override int Count {
				get { return contacts.Count; }
			}

			public override Java.Lang.Object GetItem (int position)
			{
				return new Java.Lang.Integer (position);
			}

			public override long GetItemId (int position)
			{
				return position;
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				View view = convertView;
				RowHolder holder;
				if (view == null) {
					view = inflater.Inflate (Resource.Layout.InviteContactRow, null);
					holder = new RowHolder {
						Image = view.FindViewById<ImageView> (Resource.Id.ContactImage),
						Name = view.FindViewById<TextView> (Resource.Id.ContactName),
						Info = view.FindViewById<TextView> (Resource.Id.ContactInfo),
						Check = view.FindViewById<CheckBox> (Resource.Id.SendInviteCheckBox)
					};
					holder.Check.CheckedChange += (sender, args) => {
						// Ignored while the row is being bound to another contact.
						if (holder.Contact == null)
							return;
						if (args.IsChecked)
							Chosen.Add (holder.Contact);
						else
							Chosen.Remove (holder.Contact);
					};
					view.Tag = holder;
				} else {
					holder = (RowHolder)view.Tag;
				}

				Contact contact = contacts [position];
				holder.Contact = null;
				holder.Image.SetImageResource (contact.Phone != null ? Resource.Drawable.InviteFriendSms : Resource.Drawable.InviteFriendEmail);
				holder.Name.Text = contact.Name;
				holder.Info.Text = contact.Phone ?? contact.Email;
				holder.Check.Checked = Chosen.Contains (contact);
				holder.Contact = contact;
				return view;
			}
		}

		ViewGroup rootView;
		ContactsAdapter contactsAdapter;

		public ContactsPanel ()
		{
		}

		public override PanelId Id {
			get { return PanelId.ContactsPanel; }
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			View layout = inflater.Inflate (Resource.Layout.Contacts, container, false);

			PrepareCommonButtons (layout);

			PreparePanel (Id);

			rootView = layout.FindViewById<ViewGroup> (Resource.Id.CommonRootView);

			ListView contactsList = layout.FindViewById<ListView> (Resource.Id.ContactsListView);
			contactsList.Adapter = contactsAdapter = new ContactsAdapter (Activity);
			// Picking a row checks or unchecks it.
			contactsList.ItemClick += (sender, args) => {
				Contact contact = contactsAdapter.Contacts [args.Position];
				if (!contactsAdapter.Chosen.Remove (contact))
					contactsAdapter.Chosen.Add (contact);
				contactsAdapter.NotifyDataSetChanged ();
			};

			layout.FindViewById<View> (Resource.Id.SendInvitesButton).Click += (sender, args) => SendInvites ();

			layout.FindViewById<View> (Resource.Id.ContactsBackButton).Click += (sender, args) => panelObserver.Back ();

			return layout;
		}

		public override void UpdatePanel ()
		{
			contactsAdapter.Contacts = controllerAdapter.Contacts ?? new List<Contact> ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			contactsAdapter = null;
			Utils.UnbindDrawables (rootView);
			rootView = null;
		}

		/// <summary>
		/// One invitation a checked contact, in the list's order.
		/// </summary>
		void SendInvites ()
		{
			foreach (Contact contact in contactsAdapter.Contacts.Where (contactsAdapter.Chosen.Contains)) {
				if (contact.Phone != null) {
					Intent intent = new Intent (Intent.ActionSendto, Android.Net.Uri.Parse ("smsto:" + contact.Phone));
					intent.PutExtra ("sms_body", GetString (Resource.String.SmsInvite));
					StartActivity (intent);
				} else {
					Utils.SendEmail (Activity, new [] { contact.Email }, GetString (Resource.String.EmailHeaderInvite), GetString (Resource.String.EmailBodyInvite));
				}
			}
		}
	}
}
