using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Brabebex.Shared;

namespace Com.Brabebex.Gui.Panels
{
	/// <summary>
	/// Inviting friends: a sample of the invitation, and the way to the address book, whose contacts
	/// the contacts panel then lists.
	/// </summary>
	class InvitePanel : Panel
	{
		ViewGroup rootView;

		public InvitePanel ()
		{
		}

		public override PanelId Id {
			get { return PanelId.InvitePanel; }
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);
			View layout = inflater.Inflate (Resource.Layout.Invite, container, false);

			PrepareCommonButtons (layout);

			PreparePanel (Id);

			rootView = layout.FindViewById<ViewGroup> (Resource.Id.CommonRootView);

			layout.FindViewById<TextView> (Resource.Id.EmailSampleLabel).Text = GetString (Resource.String.InviteEmailSample1Text) + "\n" + GetString (Resource.String.InviteEmailSample2Text);

			layout.FindViewById<View> (Resource.Id.InviteWithPhonebook).Click += (sender, args) => {
				// The address book is read off the UI thread, as it can be long.
				var context = Activity.ApplicationContext;
				List<Contact> contacts = null;
				RunWithProgress (() => Task.Factory.StartNew (() => contacts = Utils.PopulateContactsList (context)), Resource.String.ContactsParsingText, 0, 0,
					() => panelObserver.SwitchToPanel (PanelId.ContactsPanel, new ControllerAdapter (contacts)));
			};

			layout.FindViewById<View> (Resource.Id.InviteBackButton).Click += (sender, args) => panelObserver.Back ();

			return layout;
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			Utils.UnbindDrawables (rootView);
			rootView = null;
		}
	}
}
