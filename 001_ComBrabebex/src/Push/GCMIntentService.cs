/*
 * Receives GCM push callbacks, turns incoming message extras into status-bar notifications, and
 * rebuilds or clears those notifications from stored counters. OnMessage reads the extras and
 * saves them as raw key=value text under "last_msg". It then updates the shared
 * PushNotificationsSettings resolved from TinyIoC. If the user's ApplicationSettings allow that
 * kind of notification, it builds an intent with CreateNotificationIntent and posts it with
 * CreateNotification. Each notification uses its NotificationType as the id, so a new one of a
 * type replaces the previous one.
 */
using System;
using System.Text;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;
using TinyIoC;
using Brabebex.Services;
using Com.Brabebex.Push.Gcm;
using Com.Brabebex.Gui;

namespace Com.Brabebex.Push
{
	[Service]
	public class GCMIntentService : GCMBaseIntentService
	{
		public GCMIntentService() : base("YOUR_GCM_SENDER_ID") {}
		
		protected override void OnRegistered (Context context, string registrationId)
		{
			Log.Verbose("GCMIntentService", "GCM Registered: " + registrationId);
			
			// The registration id is passed on by broadcast, so any receiver registered for this
			// action gets it under REG_ID_MESSAGE; nothing is stored here.
			Intent i = new Intent(PushBroadcastReceiver.REGISTERED_MESSAGE_ACTION);
			i.PutExtra(PushBroadcastReceiver.REG_ID_MESSAGE, registrationId);
			context.SendBroadcast(i);
		}
		
		protected override void OnUnRegistered(Context context, string registrationId)
		{
			Log.Verbose("GCMIntentService", "GCM Unregistered: " + registrationId);
		}
		
		protected override void OnMessage(Context context, Intent intent)
		{	
			Log.Info("GCMIntentService", "GCM Message Received!");
			
			StringBuilder payload = new StringBuilder();
			// Type stays NullNotification when no "type" extra arrives, so none of the branches
			// below fire; a non-numeric type string makes Convert.ToInt32 throw.
			NotificationType type = NotificationType.NullNotification;
			string bitId = null, chatId = null, username = null, userId = null, channelId = null, channelName = null;
			
			if (intent != null && intent.Extras != null)
			{
				foreach (string key in intent.Extras.KeySet()) 
				{
					var value = intent.Extras.Get(key).ToString();
					
					if (key.Equals("bitId")) { bitId = value; }
					else if (key.Equals("chatId")) { chatId = value; }
					else if (key.Equals("type") && !string.IsNullOrEmpty(value)) { type = (NotificationType)Convert.ToInt32(value); }
					else if (key.Equals("username")) { username = value; }
					else if (key.Equals("userId")) { userId = value; }
					else if (key.Equals("channelId")) { channelId = value; }
					else if (key.Equals("channelName")) { channelName = value; }
				    
					// Every extra is appended to the payload, whether or not it matched a known
					// key above.
					payload.AppendLine(key + "=" + value);
				}
			}
			
			// The payload goes into the app's private preferences file named after the package,
			// and each message overwrites the previous one.
			var settings = this.GetSharedPreferences(context.PackageName, FileCreationMode.Private);
		    var editor = settings.Edit();
			editor.PutString("last_msg", payload.ToString());
			editor.Commit();
			
			var pushSettings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
			var appSettings = TinyIoCContainer.Current.Resolve<ApplicationSettings>();
			
			if (type == NotificationType.NewBitNotification && appSettings.Notifications.Contains(NotificationsEnum.NewPrivateMessage))
			{
				if (!String.IsNullOrEmpty(bitId) && !String.IsNullOrEmpty(chatId))
				{
					// This is a per-chat counter: a chat with 2 unread becomes 3, and an unseen
					// chat starts at 1. The text then shows MissedNewMessages, not this chat's
					// count.
					if (pushSettings.NewMessages.Where(q => q.Key == chatId).Count() > 0)
						pushSettings.SetNewMessages(chatId, pushSettings.NewMessages.First(q => q.Key == chatId).Value + 1);
					else
						pushSettings.SetNewMessages(chatId, 1);

					var missed = pushSettings.MissedNewMessages;
					
					var msg = String.Format(context.Resources.GetText(Resource.String.NotificationsNewBitNotification), missed);
					var resultIntent = CreateNotificationIntent (this, type);
					CreateNotification(this, context.Resources.GetText(Resource.String.AppName), msg, type, resultIntent);
				}
			}
			else if (type == NotificationType.NewGeoChannelNotification && appSettings.Notifications.Contains(NotificationsEnum.NewChannelUnlocked))
			{
				// A channel already in NewChannels is skipped, so a repeated push for the same
				// channel neither recounts nor notifies again.
				if (!String.IsNullOrEmpty(channelName) && !String.IsNullOrEmpty(channelId) && !pushSettings.NewChannels.Contains(channelId))
				{
					pushSettings.SetNewChannels(channelId);
					
					var missed = pushSettings.MissedNewChannels;
					
					var msg = String.Format(context.Resources.GetText(Resource.String.NotificationsNewGeoChannelNotification), missed);
					var resultIntent = CreateNotificationIntent (this, type);
					CreateNotification(this, context.Resources.GetText(Resource.String.AppName), msg, type, resultIntent);
				}
			}
			else if (type == NotificationType.ContactRegisteredNotification && appSettings.Notifications.Contains(NotificationsEnum.FriendJoinedBrabebex) && !String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(userId) && !pushSettings.FriendsJoined.Contains(userId))
			{
				// The user id is recorded before notifying, so the FriendsJoined check above
				// ignores later pushes for the same friend; the name and id ride along as extras
				// to MainActivity.
				pushSettings.SetFriendsJoined(userId);
					
				var msg = String.Format(context.Resources.GetText(Resource.String.NotificationsContactRegistered), username);
				var resultIntent = CreateNotificationIntent (this, type);
				resultIntent.PutExtra("username", username);
				resultIntent.PutExtra("userId", userId);
				CreateNotification(this, context.Resources.GetText(Resource.String.AppName), msg, type, resultIntent);
			}
		}
		
		protected static Intent CreateNotificationIntent(Context context, NotificationType type)
		{
			//Create new distinct intent for each notification
			var time = Java.Lang.JavaSystem.CurrentTimeMillis();
			var resultIntent = new Intent(context, typeof(MainActivity));
			// SingleTop delivers the intent to MainActivity if it is already on top, instead of
			// starting a new instance.
			resultIntent.SetFlags(ActivityFlags.SingleTop);
			// The timestamp in the action makes each intent distinct for PendingIntent matching,
			// so GetActivity does not return a pending intent made for an earlier notification.
			resultIntent.SetAction("com.brabebex" + time);
			
			var extras = new Bundle();
			extras.PutInt("type", (int)type);
			resultIntent.PutExtras(extras);
			
			return resultIntent;
		}
		
		protected override bool OnRecoverableError(Context context, string errorId)
		{
			Log.Warn("GCMIntentService", "Recoverable Error: " + errorId);
			// The recoverable-error result is left to the base class.
			return base.OnRecoverableError(context, errorId);
		}

		protected override void OnError(Context context, string errorId)
		{
			Log.Error("GCMIntentService", "GCM Error: " + errorId);
		}
		
		public static void CreateNotification(Context context, string title, string desc, NotificationType type, Intent notificationIntent) 
		{
			NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as Android.App.NotificationManager;
            Notification notification = new Android.App.Notification(Resource.Drawable.Icon, title);
            // AutoCancel removes the notification when the user taps it.
            notification.Flags = NotificationFlags.AutoCancel;

            // Request code 0 is shared by all types; the distinct actions keep pending intents
            // apart, and UpdateCurrent refreshes extras if one matches.
            notification.SetLatestEventInfo(context, title, desc, PendingIntent.GetActivity(context, 0, notificationIntent, PendingIntentFlags.UpdateCurrent));

            // With the type as the id there is one notification per type, and posting again
            // replaces it.
            notificationManager.Notify((int)type, notification);
		}
		
		public static void ClearNotifications(Context context, NotificationType type)
		{
			NotificationManager notificationManager = context.GetSystemService(Context.NotificationService) as Android.App.NotificationManager;
			notificationManager.Cancel((int)type);
		}
		
		public static void UpdateNotifications(Context context, NotificationType type)
		{
			var settings = TinyIoCContainer.Current.Resolve<PushNotificationsSettings>();
			
			var count = 0;
			string message = null;
			
			if (type == NotificationType.NewBitNotification)
			{
				count = settings.MissedNewMessages;
				message = String.Format(context.Resources.GetText(Resource.String.NotificationsNewBitNotification), count);
			}
			else if (type == NotificationType.NewGeoChannelNotification)
			{
				count = settings.MissedNewChannels;
				message = String.Format(context.Resources.GetText(Resource.String.NotificationsNewGeoChannelNotification), count);
			}
			
			// Zero missed items cancels the notification. Types other than the two handled above
			// also leave count at 0, so for them this call only cancels that id.
			if (count == 0)
			{
				ClearNotifications(context, type);
				return;
			}
			
			if (message != null)
			{
				var resultIntent = CreateNotificationIntent(context, type);
				CreateNotification(context, context.Resources.GetText(Resource.String.AppName), message, type, resultIntent);
			}
		}
		
		public static void Test(Context context)
		{
			// Posts a sample new-message notification with fixed ids and text, without touching
			// any counters.
			var intent = CreateNotificationIntent(context, NotificationType.NewBitNotification);
			intent.PutExtra("bitId", "2323");
			intent.PutExtra("chatId", "23233");
			CreateNotification(context, context.Resources.GetText(Resource.String.AppName), "LaLaLa", NotificationType.NewBitNotification, intent);
		}
	}
}
