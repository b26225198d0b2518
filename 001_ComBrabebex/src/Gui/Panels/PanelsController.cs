/*
 * Decides which panel fragment fills the main area and keeps a back stack of earlier panels with
 * the adapters they showed. Every switch, whether from the menu, from code, from a notification
 * intent or from Back, follows the same order. It pushes or clears the stack, recycles the
 * outgoing fragments and records the new current id. It then updates the menu selection and shows
 * or creates the fragment in one transaction executed at once. Finally it refreshes the panel and
 * passes it the missed-notification total. StreamPanel is the root: normal switches only hide it,
 * and switching to it empties the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.App;
using Android.Widget;
using Com.Brabebex.Shared;
using TinyIoC;
using Android.OS;
using Com.Brabebex.Gui.SlidingMenu;
using Brabebex.Services;
using Android.Content;
using Com.Brabebex.Push;

namespace Com.Brabebex.Gui.Panels
{
	public class PanelsController : Java.Lang.Object, ISlidingMenuPanelObserver, IPanelObserver
	{
		private static string Tag = "PanelController";
		/// <summary>
		/// Window, in uptime milliseconds, within which a second Back at the root exits the app.
		/// </summary>
		private static int TwiceBackPressDelay = 2500; //2.5 sec

		private SlidingFragmentActivity activity;
		/// <summary>
		/// Entries for the fragments the manager currently holds. After each switch this is the
		/// StreamPanel entry plus, when another panel is current, that panel's entry; broadcasts
		/// such as UpdateBlocked reach these.
		/// </summary>
		private List<PanelItem> panelsList = new List<PanelItem>();
		private PanelId currentPanelId;
		/// <summary>
		/// Panels to return to on Back, each with the adapter it showed when it was left.
		/// </summary>
		private Stack<PanelItem> panelsStack = new Stack<PanelItem>();

		/// <summary>
		/// Stack depth at the moment the user agreed to register; RegistrationFinished trims the
		/// stack back to just above it.
		/// </summary>
		private int regStackPosition;
		
		/// <summary>
		/// Uptime of the last Back that showed the exit toast; it stays 0 until the first one.
		/// </summary>
		private long backPressedTime;
		private Toast toast;

		/// <summary>
		/// Set when a PrivateChatPanel is opened. The next time StreamPanel is shown without a new
		/// adapter, it calls ReenterChat once and clears the flag.
		/// </summary>
		private bool needReenterChat;

		private RegFromType regFromType;

		//global missed notifications counter. It must be equal sum of missedNotifications.
		private int totalMissedNotifications;

		public PanelsController(SlidingFragmentActivity activity)
		{
			this.activity = activity;

			// Fragments the manager kept from an earlier instance are removed from both containers
			// before fresh ones are added.
			RemoveOldPanels(Resource.Id.LayoutLeftPanel);
			RemoveOldPanels (Resource.Id.LayoutMainPanel);
			
			FragmentManager manager = activity.SupportFragmentManager;
			FragmentTransaction transaction = manager.BeginTransaction();

			currentPanelId = PanelId.StreamPanel;
			Panel panel = GetPanel(currentPanelId);
			if (panel == null)
			{
				panel = CreatePanel(currentPanelId);
				transaction.Add(Resource.Id.LayoutMainPanel, panel, currentPanelId.ToString());
			}
			else
			{
				transaction.Show(panel);
			}
			
			// StreamPanel's entry carries the application's current chat.
			IControllerAdapter controllerAdapter = new ControllerAdapter (CurrentChannel);
			panelsList.Add (new PanelItem (currentPanelId, controllerAdapter));


			SlidingMenuPanel slidingMenuPanel = SlidingMenuPanel;
			if(slidingMenuPanel == null)
			{
				slidingMenuPanel = new SlidingMenuPanel();
				transaction.Add(Resource.Id.LayoutLeftPanel, slidingMenuPanel, PanelId.SlidingMenuPanel.ToString());
			}
			else
			{
				transaction.Show(slidingMenuPanel);
			}
							
			// Both fragments go in one commit; the first OnResume of SlidingMenuPanel later calls
			// OnActivityCreated here.
			transaction.Commit();
		}

		public void OnActivityCreated()
		{
			// Subscribes first and then applies the current settings once, so the counts are right
			// immediately.
			PushNotificationsSettings notificationsSettings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
			notificationsSettings.OnPushNotificationsSettingsChanged += OnPushNotificationsSettingsChanged;
			OnPushNotificationsSettingsChanged(notificationsSettings);

			Bundle extras = activity.Intent.Extras;
			if (extras != null)
			{
				// A launch intent carrying a notification type is routed exactly like a later
				// OnNewIntent.
				int type = extras.GetInt("type", -1);
				if(type != -1)
				{
					OnNewIntent(activity.Intent);
				}
			}
		}

		/// <summary>
		/// Walks the list backwards because entries are removed while iterating. StreamPanel is
		/// hidden and stays listed unless forceAll is set; every other panel is removed from the
		/// manager and from the list, and only the current one gets LeavingPanel. Example: list
		/// [Stream, Channels] with Channels current leaves [Stream], with Channels removed and
		/// Stream hidden. The transaction is committed only if some fragment was touched.
		/// </summary>
		private void RecycleFragments(bool forceAll = false)
		{
			FragmentTransaction transaction = activity.SupportFragmentManager.BeginTransaction();

			bool changes = false;

			// Clean up panel list. Recycle dead panels.
			for (int i = panelsList.Count - 1; i >= 0; i--)
			{
				PanelItem item = panelsList[i];
				
				Panel panel = (Panel)activity.SupportFragmentManager.FindFragmentByTag(item.PanelId.ToString());
				if(!forceAll && item.PanelId == PanelId.StreamPanel)
				{
					if(panel != null)
					{
						if (item.PanelId == currentPanelId)
						{
							panel.LeavingPanel();
						}

						transaction.Hide(panel);
						changes = true;
					}
					continue;
				}

				if(panel != null)
				{
					if (item.PanelId == currentPanelId)
					{
						panel.LeavingPanel();
					}

					transaction.Remove(panel);
					changes = true;
				}

				panelsList.RemoveAt(i);
			}

			if(changes)
			{
				transaction.Commit();
			}
		}

		/// <summary>
		/// Clears panelsList, then removes whatever fragment sits in the container, one at a time.
		/// ExecutePendingTransactions is needed because FindFragmentById keeps returning the same
		/// fragment until its removal has run, and the loop would never end without it.
		/// </summary>
		private void RemoveOldPanels(int res)
		{
			panelsList.Clear();

			// Remove old panels
			FragmentManager manager = activity.SupportFragmentManager;
			while(true)
			{
				Android.Support.V4.App.Fragment panel = manager.FindFragmentById(res);
				if(panel == null)
				{
					break;
				}

				FragmentTransaction transaction = manager.BeginTransaction();
				transaction.Remove(panel);
				transaction.Commit();

				manager.ExecutePendingTransactions();
			}
		}

		public void SwitchToPanelFromSlidingMenu(PanelId panelId)
		{
			// The menu is closed first; the toggle itself runs on a 10 ms delayed post.
			ToggleSlidingMenu();

			// Another user's profile is no reason to stay: the row shows your own.
			if(currentPanelId == panelId && (panelId != PanelId.ProfilePanel || GetPanel(panelId).ControllerAdapter.User == Session.User))
			{
				return;
			}
			
			if(panelId == PanelId.ProfilePanel)
			{
				if(!IsRegistered)
				{
					StartRegistration(RegFromType.RegFromMyProfile);
					return;
				}

				// Profile is already current but shows another user: its adapter is replaced in
				// place with the session's own user and refreshed, without touching the stack.
				if(currentPanelId == panelId)
				{
					Panel profilePanel = GetPanel(panelId);
					profilePanel.ControllerAdapter = new ControllerAdapter(Session.User);
					profilePanel.UpdatePanel();
					return;
				}

				SwitchToPanel(panelId, new ControllerAdapter(Session.User));
				return;
			}

			if (panelId == PanelId.PrivateChatsPanel)
			{
				if (!IsRegistered)
				{
					StartRegistration(RegFromType.RegFromPrivateChats);
					return;
				}

				SwitchToPanel(panelId, null);
				return;
			}

			// Entering any panel other than StreamPanel remembers the current one for Back;
			// StreamPanel is the root, so going there empties the stack.
			if (panelId != PanelId.StreamPanel)
			{
				Panel panel = GetPanel(currentPanelId);
				if(panel != null)
				{
					panelsStack.Push(new PanelItem(currentPanelId, panel.ControllerAdapter));
				}
			}
			else
			{
				panelsStack.Clear();
			}
			
			RecycleFragments();

			currentPanelId = panelId;
			SlidingMenuPanel slidingMenuPanel = SlidingMenuPanel;
			if (slidingMenuPanel != null)
			{
				slidingMenuPanel.SetSelectedPosition(currentPanelId);
			}

			FragmentTransaction transaction = activity.SupportFragmentManager.BeginTransaction();
			Panel nextPanel = null;

			// StreamPanel is expected to exist, hidden by RecycleFragments, so here it is only
			// shown.
			if (currentPanelId == PanelId.StreamPanel)
			{
				nextPanel = GetPanel(currentPanelId);
				transaction.Show(nextPanel);
			}
			else
			{
				nextPanel = GetPanel(currentPanelId);
				if(nextPanel != null)
				{
					transaction.Show(nextPanel);
				}
				else
				{
					nextPanel = CreatePanel(currentPanelId);
					transaction.Add(Resource.Id.LayoutMainPanel, nextPanel, currentPanelId.ToString());
				}
				// Panels opened from the menu are listed with a null adapter, so
				// GetControllerAdapter returns null for them.
				panelsList.Add(new PanelItem(currentPanelId, null));
			}

			transaction.Commit();
			// Executing at once means the transaction has run before the panel is refreshed below.
			activity.SupportFragmentManager.ExecutePendingTransactions();
			
			if (panelId != PanelId.StreamPanel)
			{
				nextPanel.UpdatePanel();
			}
			else
			{
				if (needReenterChat)
				{
					needReenterChat = false;
					nextPanel.ReenterChat ();
				}
			}

			nextPanel.UpdateMissedNotifications (totalMissedNotifications);
		}

		public void SwitchToPanel(PanelId panelId, IControllerAdapter controllerAdapter)
		{
			if (currentPanelId == panelId)
			{
				return;
			}

			if (panelId != PanelId.StreamPanel)
			{
				Panel panel = GetPanel(currentPanelId);
				if(panel != null)
				{
					panelsStack.Push(new PanelItem(currentPanelId, panel.ControllerAdapter));
				}
			}
			else
			{
				panelsStack.Clear();
			}
			
			RecycleFragments();

			currentPanelId = panelId;
			SlidingMenuPanel slidingMenuPanel = SlidingMenuPanel;
			if(slidingMenuPanel != null)
			{
				slidingMenuPanel.SetSelectedPosition(currentPanelId);
			}
			
			FragmentTransaction transaction = activity.SupportFragmentManager.BeginTransaction();
			Panel nextPanel = null;

			if(currentPanelId == PanelId.StreamPanel)
			{
				nextPanel = GetPanel(currentPanelId);
				transaction.Show(nextPanel);
				// Passing an adapter to StreamPanel changes the channel: the panel takes the
				// adapter and the application's current chat becomes its Chat, which
				// CurrentChannel then returns.
				if (controllerAdapter != null)
				{
					nextPanel.ControllerAdapter = controllerAdapter;
					BrabebexApplication application = (BrabebexApplication)activity.Application;
					application.BrabebexChat = controllerAdapter.Chat;
				}
			}
			else
			{
				nextPanel = GetPanel(currentPanelId);
				if(nextPanel != null)
				{
					transaction.Show(nextPanel);
				}
				else
				{
					nextPanel = CreatePanel(currentPanelId);
					transaction.Add(Resource.Id.LayoutMainPanel, nextPanel, currentPanelId.ToString());
				}

				//All panels except PanelStream content depended on adapter
				nextPanel.ControllerAdapter = controllerAdapter;
				panelsList.Add(new PanelItem(currentPanelId, controllerAdapter));
			}

			transaction.Commit();
			activity.SupportFragmentManager.ExecutePendingTransactions();

			// Example: switching from Stream to PrivateChatPanel sets the flag; a later Back, or a
			// switch to Stream with no adapter, calls ReenterChat once.
			if(panelId == PanelId.PrivateChatPanel)
			{
				needReenterChat = true;
			}
			
			// StreamPanel is refreshed only when it received a new adapter; otherwise it may just
			// re-enter the chat.
			if (panelId != PanelId.StreamPanel || controllerAdapter != null)
			{
				nextPanel.UpdatePanel();
			}
			else
			{
				if (needReenterChat)
				{
					needReenterChat = false;
					nextPanel.ReenterChat ();
				}
			}
			
			nextPanel.UpdateMissedNotifications (totalMissedNotifications);
		}

		public bool Back ()
		{
			// At the root, Back needs two presses within TwiceBackPressDelay to exit. Example: a
			// press at 10000 ms shows the toast; a press at 11800 gives a delta of 1800 < 2500 and
			// exits. A press at 13000 instead gives 3000, so the toast shows again and the time
			// resets.
			if(panelsStack.Count == 0)
			{
				if (backPressedTime != 0)
				{
					long delta = SystemClock.UptimeMillis() - backPressedTime;
					if (delta < TwiceBackPressDelay)
					{
						toast.Cancel();
						activity.Finish();
						BrabebexApplication application = (BrabebexApplication)activity.Application;
						application.StopService();
						// Returning false makes MainActivity pass the key on to its base class
						// after the activity has been told to finish and the service has been
						// stopped.
						return false;
					}
				}
				
				int educationMessageString = Resource.String.ConfirmExitText;
				if (toast != null)
				{
					toast.SetText(educationMessageString);
				}
				else
				{
					toast = Toast.MakeText(activity, educationMessageString, ToastLength.Short);
				}
				toast.Show();
				backPressedTime = SystemClock.UptimeMillis();
				
				// True consumes the key, so the activity stays open.
				return true;
			}
			
			Utils.HideKeyboard(activity);
			
			int entryCount = activity.SupportFragmentManager.BackStackEntryCount;
			RecycleFragments ();
			// Restores the panel left most recently, with the adapter it had then.
			PanelItem panelItem = panelsStack.Pop();

			currentPanelId = panelItem.PanelId;
			SlidingMenuPanel slidingMenuPanel = SlidingMenuPanel;
			if(slidingMenuPanel != null)
			{
				slidingMenuPanel.SetSelectedPosition(currentPanelId);
			}
			
			FragmentTransaction transaction = activity.SupportFragmentManager.BeginTransaction();
			Panel nextPanel = null;

			if(currentPanelId == PanelId.StreamPanel)
			{
				nextPanel = GetPanel(currentPanelId);
				transaction.Show(nextPanel);
			}
			else
			{
				nextPanel = GetPanel(currentPanelId);
				if(nextPanel != null)
				{
					transaction.Show(nextPanel);
				}
				else
				{
					nextPanel = CreatePanel(currentPanelId);
					transaction.Add(Resource.Id.LayoutMainPanel, nextPanel, currentPanelId.ToString());
				}
				
				nextPanel.ControllerAdapter = panelItem.ControllerAdapter;
				panelsList.Add(new PanelItem(currentPanelId, panelItem.ControllerAdapter));
			}
			
			transaction.Commit();
			activity.SupportFragmentManager.ExecutePendingTransactions();
			
			if (currentPanelId != PanelId.StreamPanel)
			{
				nextPanel.UpdatePanel();
				nextPanel.UpdateMissedNotifications (totalMissedNotifications);
			}
			else
			{
				if (needReenterChat)
				{
					needReenterChat = false;
					nextPanel.ReenterChat ();
				}
			}

			return true;
		}

	
		public void ToggleSlidingMenu ()
		{
			Handler h = new Handler ();
			// new Handler() binds to the calling thread's looper; the toggle runs from the message
			// queue 10 ms later, not inside the current call.
			h.PostDelayed (new Java.Lang.Runnable (() => {
				activity.Toggle ();
			}), 10);
		}

		private Panel CreatePanel(PanelId panelId)
		{
			Panel panel = null;
			
			switch(panelId)
			{
				case PanelId.StreamPanel: panel = new StreamPanel();
				break;

				case PanelId.ProfilePanel: panel = new ProfilePanel();
				break;

				case PanelId.InvitePanel: panel = new InvitePanel();
				break;

				case PanelId.ContactsPanel: panel = new ContactsPanel();
				break;

				case PanelId.ChannelsPanel: panel = new ChannelsPanel();
				break;

				case PanelId.LoginPanel: panel = new LoginPanel();
				break;

				case PanelId.MyProfilePanel: panel = new MyProfilePanel();
				break;

				case PanelId.ChannelUsersPanel: panel = new ChannelUsersPanel();
				break;

				case PanelId.SettingsPanel: panel = new SettingsPanel();
				break;

				case PanelId.PrivateChatPanel: panel = new PrivateChatPanel();
				break;

				case PanelId.PrivateChatsPanel: panel = new PrivateChatsPanel();
				break;

				case PanelId.AskPhonePanel: panel = new AskPhonePanel();
				break;

				default:
					// Ids without a case here, such as SlidingMenuPanel, cannot be created as main
					// panels.
					throw new ApplicationException("Panel not found");
			}

			return panel;
		}

		public global::Brabebex.Connector.Session Session
		{
			get
			{
				BrabebexApplication application = (BrabebexApplication)activity.Application;
				return application.BrabebexSession;
			}
		}

		/// <summary>
		/// IPanelObserver.
		/// </summary>
		/// <returns>The back pressed.</returns>
		public bool OnBackPressed ()
		{
			return Back();
		}

		/// <summary>
		/// IPanelObserver.
		/// It's not supported. Do not use it.
		/// </summary>
		/// <returns>The panel info.</returns>
		/// <param name="panelId">Panel identifier.</param>
		public PanelInfo GetPanelInfo (PanelId panelId)
		{
			throw new ApplicationException("Not implemented");
		}

		public bool IsRegistered
		{
			get
			{
				EMailRegistrationSettings settings = TinyIoCContainer.Current.Resolve<EMailRegistrationSettings>();	
				// Registered means both a login and a password are stored; if either is missing or
				// empty, the user counts as unregistered.
				return !String.IsNullOrEmpty(settings.Password) && !String.IsNullOrEmpty(settings.Login);
			}
		}
		
		public void StartRegistration(RegFromType type)
		{
			// Kept so that, in RegistrationFinished, every panel learns where registration
			// started.
			regFromType = type;
			BitsAlertDialogFragment alert = BitsAlertDialogFragment.NewInstance(activity, Resource.String.AlertDialogRegisterTitle, Resource.String.AlertDialogRegisterMessage, Resource.Drawable.AlertDialogRegister, Resource.String.AlertDialogRegisterPositiveButton, Resource.String.AlertDialogRegisterNegativeButton);
			alert.OnPositiveClick += () => 
			{
				// Remember back stack position before moving to registration.
				regStackPosition = panelsStack.Count;
				// LoginPanel is opened through SwitchToPanel, which pushes the current panel onto
				// the stack above the saved depth.
				SwitchToPanel(PanelId.LoginPanel, null);
			};
			alert.Show(activity.SupportFragmentManager, BitsAlertDialogFragment.BitsAlertDialog);
		}
		
		public void RegistrationFinished(bool askPhone = true)
		{
			// Runs in two phases. A first call with askPhone true opens AskPhonePanel and sets the
			// menu touch mode to 2. A call from AskPhonePanel, or with askPhone false, restores
			// touch mode 0, notifies every listed panel and goes back. Example: depth is 2 at the
			// dialog, the Login push makes 3 and the AskPhone push makes 4; the loop pops to 3,
			// and Back then restores the panel registration began on.
			if(currentPanelId == PanelId.AskPhonePanel || !askPhone)
			{
				(activity as MainActivity).GetSlidingMenu().SetTouchModeAbove(0);
				
				foreach(PanelItem panelItem in panelsList)
				{
					Panel panel = (Panel)activity.SupportFragmentManager.FindFragmentByTag(panelItem.PanelId.ToString());
					if(panel != null)
					{
						panel.RegistrationFinished(regFromType);
					}
				}
				
				while(panelsStack.Count > regStackPosition + 1)
				{
					// Pop everything above AskPhonePanel.
					panelsStack.Pop();
				}
				
				// Go back from AskPhonePanel.
				Back();
			}
			else
			{
				(activity as MainActivity).GetSlidingMenu().SetTouchModeAbove(2);
				SwitchToPanel(PanelId.AskPhonePanel, null);
			}
		}

		public void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
		{
			Panel panel = GetPanel(currentPanelId);
			if(panel != null)
			{
			    // Only the current panel receives activity results.
			    panel.OnActivityResult(requestCode, resultCode, data);    
			}
		}

		public void OnNewIntent (Intent intent)
		{
			Bundle extras = intent.Extras;
			// Intents with a type extra are notification taps and switch panels. Types other than
			// the three here, or a ContactRegistered tap without a userId, do nothing. Intents
			// without a type go to the current panel.
			if (extras != null && extras.GetInt ("type", -1) != -1)
			{
				NotificationType notificationType = (NotificationType)extras.GetInt ("type");
				if (notificationType == NotificationType.NewBitNotification)
				{
					SwitchToPanel (PanelId.PrivateChatsPanel, null);
					return;
				}
				else if (notificationType == NotificationType.NewGeoChannelNotification)
				{
					SwitchToPanel (PanelId.ChannelsPanel, null);
					return;
				}
				else if (notificationType == NotificationType.ContactRegisteredNotification)
				{
					string targetUserId = extras.GetString ("userId");
					if(!String.IsNullOrEmpty(targetUserId))
					{
						// The chat panel's adapter carries only the user id, with no User object.
						SwitchToPanel(PanelId.PrivateChatPanel, new ControllerAdapter(targetUserId));
						return;
					}
				}
			}
			else
			{
				Panel panel = GetPanel(currentPanelId);
				if(panel != null)
				{
					panel.OnNewIntent(intent);
				}
			}
		}

		public global::Brabebex.Connector.Chat CurrentChannel
		{
			get
			{
				BrabebexApplication application = activity.Application as BrabebexApplication;
				return application.BrabebexChat;
			}
		}

		public PanelId CurrentPanelId
		{
			get
			{
				return currentPanelId;
			}
		}
		
		/// <summary>
		/// Searches panel in FragmentManager by panelId.
		/// </summary>
		/// <returns>null or founded panel.</returns>
		private Panel GetPanel(PanelId panelId)
		{
			return (Panel)activity.SupportFragmentManager.FindFragmentByTag(panelId.ToString());	
		}
		
		/// <summary>
		/// Searches sliding menu panel in FragmentManager by panelId.
		/// </summary>
		/// <returns>null or founded panel.</returns>
		private SlidingMenuPanel SlidingMenuPanel
		{
			get
			{
				return (SlidingMenuPanel)activity.SupportFragmentManager.FindFragmentByTag (PanelId.SlidingMenuPanel.ToString ());
			}
		}
		
		public void OnDestroy()
		{
			// Both containers are emptied before the activity reference is dropped; the
			// unsubscribe afterwards swallows any exception.
			RemoveOldPanels(Resource.Id.LayoutLeftPanel);
			RemoveOldPanels(Resource.Id.LayoutMainPanel);
			activity = null;
			PushNotificationsSettings notificationsSettings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
			try
			{
				notificationsSettings.OnPushNotificationsSettingsChanged -= OnPushNotificationsSettingsChanged;
			}
			catch {}
		}

		private void OnPushNotificationsSettingsChanged(PushNotificationsSettings settings)
		{
			// Example: 3 missed messages and 2 new channels give a total of 5 for every panel,
			// while the menu gets both counts keyed by panel id.
			var missedNotifications = new Dictionary<PanelId, int>();
			AddOrUpdateNotificationDictionary(missedNotifications, PanelId.PrivateChatsPanel, settings.MissedNewMessages);
			AddOrUpdateNotificationDictionary(missedNotifications, PanelId.ChannelsPanel, settings.MissedNewChannels);

			int sum = 0;
			foreach (PanelId key in missedNotifications.Keys) 
			{
				sum += missedNotifications[key];
			}
			totalMissedNotifications = sum;
			Session.ForceUpdateAsync ();
			
			// Fragments are updated through RunOnUiThread, so they change only on the UI thread,
			// whichever thread raised the settings event.
			activity.RunOnUiThread (() => 
			{
				foreach (PanelItem panelItem in panelsList)
				{
					Panel panel = (Panel)activity.SupportFragmentManager.FindFragmentByTag(panelItem.PanelId.ToString());
					if(panel != null)
					{
						panel.UpdateMissedNotifications(totalMissedNotifications);
					}
				}
				
				SlidingMenuPanel slidingMenuPanel = (SlidingMenuPanel)activity.SupportFragmentManager.FindFragmentByTag(PanelId.SlidingMenuPanel.ToString());
				if(slidingMenuPanel != null)
				{
					slidingMenuPanel.UpdateMissedNotifications(missedNotifications);
				}
			});
		}

		private void AddOrUpdateNotificationDictionary (IDictionary<PanelId, int> dictionary, PanelId panelId, int count)
		{
			int value;
			if (dictionary.TryGetValue (panelId, out value))
			{
				// An existing key is overwritten, not added to.
				dictionary[panelId] = count;
			}
			else
			{
				dictionary.Add (panelId, count);
			}
		}

		/// <summary>
		/// Like StopPlaying, this reaches every fragment in panelsList, including the hidden
		/// StreamPanel, on the UI thread.
		/// </summary>
		public void UpdateBlocked()
		{
			activity.RunOnUiThread (() => 
			{
				foreach (PanelItem panelItem in panelsList)
				{
					Panel panel = (Panel)activity.SupportFragmentManager.FindFragmentByTag (panelItem.PanelId.ToString ());
					if (panel != null)
					{
						panel.UpdateBlocked ();
					}
				}
			});
		}

		public void StopPlaying ()
		{
			activity.RunOnUiThread (() => 
			{
				foreach (PanelItem panelItem in panelsList)
				{
					Panel panel = (Panel)activity.SupportFragmentManager.FindFragmentByTag (panelItem.PanelId.ToString ());
					if (panel != null)
					{
						panel.StopPlaying ();
					}
				}
			});
		}

		public IControllerAdapter GetControllerAdapter (PanelId panelId)
		{
			// Returns the first listed entry for the id. The result is null when the panel is not
			// listed, or when it was listed with a null adapter, as menu-opened panels are.
			PanelItem panelItem = panelsList.Find((PanelItem it) => { return it.PanelId == panelId; });
			if(panelItem != null)
			{
				return panelItem.ControllerAdapter;
			}
			return null;
		}
	}
}
