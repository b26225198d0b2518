using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Brabebex.Services
{
	/// <summary>
	/// What pushes brought that the user has not seen yet: new messages by chat, newly unlocked channels
	/// and friends who joined. Each change is kept at once and announced by OnPushNotificationsSettingsChanged.
	/// </summary>
	public class PushNotificationsSettings : Settings
	{
		readonly Dictionary<string, int> newMessages;
		readonly List<string> newChannels;
		readonly List<string> friendsJoined;

		public PushNotificationsSettings (ISharedPreferences preferences) : base (preferences)
		{
			newMessages = Read ("NewMessages").Select (x => x.Split ('=')).ToDictionary (x => x [0], x => int.Parse (x [1]));
			newChannels = Read ("NewChannels").ToList ();
			friendsJoined = Read ("FriendsJoined").ToList ();
		}

		public event Action<PushNotificationsSettings> OnPushNotificationsSettingsChanged;

		public IEnumerable<KeyValuePair<string, int>> NewMessages {
			get { lock (newMessages) return newMessages.ToList (); }
		}

		public int MissedNewMessages {
			get { lock (newMessages) return newMessages.Values.Sum (); }
		}

		public ICollection<string> NewChannels {
			get { lock (newChannels) return newChannels.ToList (); }
		}

		public int MissedNewChannels {
			get { lock (newChannels) return newChannels.Count; }
		}

		public ICollection<string> FriendsJoined {
			get { lock (friendsJoined) return friendsJoined.ToList (); }
		}

		public int MissedFriendsJoined {
			get { lock (friendsJoined) return friendsJoined.Count; }
		}

		public void SetNewMessages (string chatId, int count)
		{
			lock (newMessages) {
				if (count > 0)
					newMessages [chatId] = count;
				else
					newMessages.Remove (chatId);
			}
			Changed ();
		}

		public void SetNewChannels (string channelId)
		{
			lock (newChannels)
				newChannels.Add (channelId);
			Changed ();
		}

		public void ClearNewChannels ()
		{
			lock (newChannels)
				newChannels.Clear ();
			Changed ();
		}

		public void SetFriendsJoined (string userId)
		{
			lock (friendsJoined)
				friendsJoined.Add (userId);
			Changed ();
		}

		public void ClearFriendsJoined (string userId)
		{
			lock (friendsJoined)
				friendsJoined.Remove (userId);
			Changed ();
		}

		IEnumerable<string> Read (string key)
		{
			return preferences.GetString (key, string.Empty).Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		void Changed ()
		{
			Commit ();
			var changed = OnPushNotificationsSettingsChanged;
			if (changed != null)
				changed (this);
		}

		protected override void Save (ISharedPreferencesEditor editor)
		{
			editor.PutString ("NewMessages", string.Join (",", NewMessages.Select (x => x.Key + "=" + x.Value)));
			editor.PutString ("NewChannels", string.Join (",", NewChannels));
			editor.PutString ("FriendsJoined", string.Join (",", FriendsJoined));
		}
	}
}
