using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brabebex.Connector {
#pragma warning disable RECS0062
    /// <summary>
    /// Represents a session of Brabebex Service.
    /// Manages users, chats and bits
    /// </summary>
    public abstract class Session : IDisposable {
        /// <summary>
        /// Returns information about current user
        /// </summary>
        /// <returns>Current User. Null: user not connected yet</returns>
        public CurrentUser User { get; protected set; }

        /// <summary>
        /// Creates a new chat
        /// </summary>
        /// <param name="chatName"></param>
        /// <param name="chatType"></param>
        /// <param name="owner"></param>
        /// <param name="subscriber"></param>
        /// <returns>Created chat</returns>
        public abstract Chat CreateChat(string chatName, Chat.Type chatType, User owner, User subscriber);

        /// <summary>
        /// Deletes a chat. Current user must be an owner of the chat
        /// </summary>
        /// <param name="chat">Chat</param>
        public abstract void DeleteChat(Chat chat);

        /// <summary>
        /// Return a list of available chat for an user
        /// </summary>
        /// <param name="chatType">Type of chat</param>
        /// <returns>List of chats</returns>
        public IEnumerable<Chat> QueryAvailableChats(Chat.Type chatType) {
            // Blocks on the async query; avoid calling it on the UI thread, and expect failures
            // wrapped in AggregateException.
            return QueryAvailableChatsAsync(chatType).Result;
        }


        /// <summary>
        /// Return a list of available chat for an user - asynchronous version
        /// </summary>
        /// <param name="chatType">Type of chat</param>
        /// <returns>List of chats</returns>
        public abstract Task<IEnumerable<Chat>> QueryAvailableChatsAsync(Chat.Type chatType);

        /// <summary>
        /// Creates a new chat - asynchronous version
        /// </summary>
        /// <param name="chatName"></param>
        /// <param name="chatType"></param>
        /// <returns></returns>
        public Task<Chat> CreateChatAsync(string chatName, Chat.Type chatType, User owner, User subscriber) {
            // Arguments are captured in the closure, and the chat is created on a thread-pool
            // task.
            return Task<Chat>.Factory.StartNew(() => CreateChat(chatName, chatType, owner, subscriber));
        }

        /// <summary>
        /// Deletes a chat - asynchronous version. Current user must be an owner of the chat
        /// </summary>
        /// <param name="chat">Chat</param>
        public Task DeleteChatAsync(Chat chat) {
            // Fails on the server side unless the current user owns the chat.
            return Task.Factory.StartNew(() => DeleteChat(chat));
        }


        /// <summary>
        /// Connects to server
        /// </summary>
        /// <param name="credentials">Connection domain</param>
        public abstract void ConnectAs(Credentials credentials);

        /// <summary>
        /// Connects to server - asynchronous version
        /// </summary>
        /// <param name="credentials"></param>
        /// <returns>Asynchronous operation</returns>
        public Task ConnectAsAsync(Credentials credentials) {
            // Credentials.None is null and means the default service; that null is passed straight
            // to ConnectAs.
            return Task.Factory.StartNew(() => ConnectAs(credentials));
        }

        /// <summary>
        /// Logoff a user from application
        /// </summary>
        public abstract void Logoff();

        /// <summary>
        /// Logoff a user from application - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation</returns>
        public Task LogoffAsync() {
            // Runs Logoff on a thread-pool task.
            return Task.Factory.StartNew(() => Logoff());
        }

        /// <summary>
        /// Publishes Pust Token for asynchronous notification
        /// </summary>
        /// <param name="pushToken">Push Token</param>
        public abstract void PublishPushToken(string pushToken);

        /// <summary>
        /// Publishes a set of unregistered contact for doing invitation
        /// </summary>
        /// <param name="contacts">Contacts</param>
        public abstract void PublishContacts(IEnumerable<Contact> contacts);

        /// <summary>
        /// Publishes Pust Token for asynchronous notification
        /// </summary>
        /// <param name="pushToken">Push Token</param>
        /// <returns>Asynchronous operation</returns>
        public Task PublishPushTokenAsync(string pushToken) {
            // Sends the push token from a thread-pool task.
            return Task.Factory.StartNew(() => PublishPushToken(pushToken));
        }

        /// <summary>
        /// Publishes a set of unregistered contact for doing invitation - asynchronous version
        /// </summary>
        /// <param name="contacts">Contacts</param>
        /// <returns>Asynchronous operation</returns>
        public Task PublishContactsAsync(IEnumerable<Contact> contacts) {
            // The contacts sequence is enumerated inside the task, so a lazy query runs on the
            // pool thread, not the caller's.
            return Task.Factory.StartNew(() => PublishContacts(contacts));
        }

        /// <summary>
        /// Get user based on his ID
        /// </summary>
        /// <param name="userId">User's ID</param>
        /// <returns>User element</returns>
        public abstract User FindUserById(string userId);

        /// <summary>
        /// Find user based on his ID - asynchronous version
        /// </summary>
        /// <param name="userId">User's ID</param>
        /// <returns>Asynchronous operation</returns>
        public Task<User> FindUserByIdAsync(string userId) {
            // Runs the lookup on a thread-pool task.
            return Task<User>.Factory.StartNew(() => FindUserById(userId));
        }

        /// <summary>
        /// Query a list of users, currently being blocked
        /// </summary>
        /// <returns>Blocked users</returns>
        public abstract IEnumerable<User> GetBlockedUsers();

        /// <summary>
        /// Query a list of users, currently being blocked - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation</returns>
        public Task<IEnumerable<User>> GetBlockedUsersAsync() {
            // Runs GetBlockedUsers on a thread-pool task.
            return Task<IEnumerable<User>>.Factory.StartNew(GetBlockedUsers);
        }

        /// <summary>
        /// Despite the Async suffix this returns void, so completion and errors cannot be awaited.
        /// </summary>
        public abstract void ForceOnlineAsync();
        public abstract void ForceOfflineAsync();
        public abstract void ForceUpdateAsync();

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // User stays null until a connection is made, so it prints empty before that.
            return string.Format("[Session: User={0}]", User);
        }

        /// <summary>
        /// Chats event
        /// </summary>
        public event ChatUserEventHandler OnChatUserEvent;

        /// <summary>
        /// ConnectionState changed event
        /// </summary>
        public event ConnectionStateEventHandler OnConnectionStateEvent;

        /// <summary>
        /// User support event
        /// </summary>
        public event ChatEventHandler OnChatEvent;

        /// <summary>
        /// User support event
        /// </summary>
        public event SocialEventHandler OnSocialEvent;

        /// <summary>
        /// New bit has been posted
        /// </summary>
        public event BitEventHandler OnChatBitEvent;

        /// <summary>
        /// Fires an event about User data have been received - user idle, posting bits or enter a chat
        /// </summary>
        /// <param name="sender">Session</param>
        /// <param name="args">Event parameters</param>
        protected void FireChatUserEvent(object sender, ChatUserEventArgs args) {
            // Only the null check guards the call; a handler removed on another thread between the
            // check and the call can make this throw.
            if (OnChatUserEvent != null) {
                OnChatUserEvent(sender, args);
            }
        }

        /// <summary>
        /// Fires an event about Chat state has been changed - created or deleted
        /// </summary>
        /// <param name="sender">Session</param>
        /// <param name="args">Event parameters</param>
        protected void FireChatEvent(object sender, ChatEventArgs args) {
            // The null check avoids raising the event when no handler is attached.
            if (OnChatEvent != null) {
                OnChatEvent(sender, args);
            }
        }

        /// <summary>
        /// Fires an event about User support state has been changed
        /// </summary>
        /// <param name="sender">Session</param>
        /// <param name="args">Event parameters</param>
        protected void FireSocialEvent(object sender, SocialEventArgs args) {
            // The null check avoids raising the event when no handler is attached.
            if (OnSocialEvent != null) {
                OnSocialEvent(sender, args);
            }
        }

        /// <summary>
        /// Fires an event when a new bit have been posted
        /// </summary>
        /// <param name="sender">Session</param>
        /// <param name="args">Event parameters</param>
        protected void FireChatBitEvent(object sender, BitEventArgs args) {
            // The null check avoids raising the event when no handler is attached.
            if (OnChatBitEvent != null) {
                OnChatBitEvent(sender, args);
            }
        }

        /// <summary>
        /// Fires an event when user connection status has been changed
        /// </summary>
        /// <param name="sender">Session</param>
        /// <param name="args">Event parameters</param>
        protected void FireConnectionStateChangedEvent(object sender, ConnectionStateEventArgs args) {
            // The null check avoids raising the event when no handler is attached.
            if (OnConnectionStateEvent != null) {
                OnConnectionStateEvent(sender, args);
            }
        }

        

        /// <summary>
        /// Identifies this device to the service.
        /// </summary>
        public abstract string DeviceID { get; }
        public abstract void Dispose();
    }

#pragma warning restore
}
