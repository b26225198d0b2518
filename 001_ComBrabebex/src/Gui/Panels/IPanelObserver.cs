/*
 * Contracts between panels and their host. IPanelObserver provides navigation, the session, the
 * registration flow and playback control, while IControllerAdapter carries a chat, a user,
 * contacts and a user id into a panel.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Brabebex;
using TinyIoC;
using Connector = Brabebex.Connector;

namespace Com.Brabebex.Gui.Panels
{
	public interface IPanelObserver
	{
		IControllerAdapter GetControllerAdapter( PanelId panel );
		void ToggleSlidingMenu();
		void SwitchToPanel(PanelId panelId, IControllerAdapter adapter);
		bool Back();
		Connector.Session Session {get;}
		bool IsRegistered {get;}
		void StartRegistration(RegFromType type);
		/// <summary>
		/// askPhone defaults to true when the caller leaves it out, as both of AskPhonePanel's
		/// buttons do.
		/// </summary>
		void RegistrationFinished(bool askPhone = true);
		Connector.Chat CurrentChannel {get;}
		PanelId CurrentPanelId {get;}
		void UpdateBlocked ();
		void StopPlaying ();
	}

	public interface IControllerAdapter
	{
		Connector.Chat Chat		{get;}
		Connector.User User		{get;}
		List<Contact> Contacts	{get;}
		string UserId { get; }
		void UpdateUser(Connector.User user);

	}
}
