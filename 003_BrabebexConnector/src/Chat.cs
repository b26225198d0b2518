using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace Brabebex.Connector {
#pragma warning disable RECS0068
#pragma warning disable RECS0039
    /// <summary>
    /// Class describes a chat, that contains a unique chat name and a list of users
    /// </summary>
    public abstract class Chat {
        /// <summary>
        /// Types of chat room
        /// </summary>
        public enum Type {
            /// <summary>
            /// Chat that contains multiple user
            /// </summary>
            Public,

            /// <summary>
            /// Chat that contains only two users - subscriber and owner.
            /// Could not be changed
            /// </summary>
            Private,

            /// <summary>
            /// Public chat, that contains location
            /// </summary>
            GeoEnabled,

            /// <summary>
            /// Public chat, that does not contain any location
            /// </summary>
            GeoDisabled
        }

        /// <summary>
        /// Specifies coordinates of an User
        /// </summary>
        public abstract Location Location { get; }

        /// <summary>
        /// Name of the chat. Unique.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// ID of chat
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// Type of chat room
        /// </summary>
        public abstract Type ChatType { get; }

        /// <summary>
        /// How many user entered the chat.
        /// Makes sense only for "Geo-based" chats. Returns 0 for other chat types
        /// </summary>
        public abstract int UsersCount { get; }

        /// <summary>
        /// Date of last chat activity.
        /// </summary>
        public abstract DateTime DateTime { get; }

        /// <summary>
        /// Calculates and returns distance between you and a bit, posted in this chat.
        /// Returns null if distance could not be determined.
        /// """double.NegativeInfinity""" value means that distance couldn't be calculated at the moment,
        /// therefore we need to subscribe for GPS service changes
        /// </summary>
        public abstract double? DistanceInMeters { get; }

        /// <summary>
        /// Return true is current session has visited the chat.
        /// It means that we need to select one of "Off/On" and "Silence/Mute" modes
        /// </summary>
        public abstract bool Visited { get; }

        /// <summary>
        /// Returns a list of users subscribed on this chat
        /// </summary>
        /// <returns>Collection of Users</returns>
        public IEnumerable<User> QuerySubscribers() {
            // Blocks on the async task; calling this on the UI thread can deadlock or freeze it,
            // and failures arrive wrapped in AggregateException.
            return QuerySubscribersAsync().Result;
        }

        /// <summary>
        /// Returns a list of users, entered this chat
        /// </summary>
        /// <returns>Collection of</returns>
        public IEnumerable<User> QueryParticipants() {
            // Blocks on the async task; any exception is wrapped in AggregateException, not
            // rethrown as-is.
            return QueryParticipantsAsync().Result;
        }

        /// <summary>
        /// Returns a list of bits, users were posting there
        /// </summary>
        /// <param name="limit">No more than X messages</param>
        /// <param name="start">From position</param>
        /// <returns>Collection of bits</returns>
        public IEnumerable<Bit> QueryHistory(int limit = 20, int start = 0) {
            // Defaults give the first 20 bits; start is an offset, so the next page is start = 20
            // with the same limit.
            return QueryHistoryAsync(limit, start).Result;
        }

        /// <summary>
        /// Returns a list of users subscribed on this chat
        /// </summary>
        /// <returns>Collection of Users</returns>
        public abstract Task<IEnumerable<User>> QuerySubscribersAsync();

        /// <summary>
        /// Returns a list of users, entered this chat
        /// </summary>
        /// <returns>Collection of</returns>
        public abstract Task<IEnumerable<User>> QueryParticipantsAsync();

        /// <summary>
        /// Returns a list of bits, users were posting there
        /// </summary>
        /// <param name="limit">No more than X messages</param>
        /// <param name="start">From position</param>
        /// <returns>Collection of bits</returns>
        public abstract Task<IEnumerable<Bit>> QueryHistoryAsync(int limit = 20, int start = 0);

        /// <summary>
        /// Sends an invitation to join this chat to the given user.
        /// </summary>
        public abstract void InviteNewParticipant(User newParticipant);

        /// <summary>
        /// Puts a new bit to the chat.
        /// </summary>
        /// <param name="audio"></param>
        public abstract Bit SendBit(byte[] audio, TimeSpan duration);

        /// <summary>
        /// Captures newParticipant in the closure; the call runs later on a thread-pool task.
        /// </summary>
        public Task InviteNewParticipantAsync(User newParticipant) {
            return Task.Factory.StartNew(() => InviteNewParticipant(newParticipant));
        }

        /// <summary>
        /// Puts a new bit to the chat.
        /// </summary>
        /// <param name="audio"></param>
        public Task<Bit> SendBitAsync(byte[] audio, TimeSpan duration) {
            // The audio array is captured by reference, so the caller must not modify it until the
            // task completes.
            return Task<Bit>.Factory.StartNew(() => SendBit(audio, duration));
        }

        /// <summary>
        /// Enters a chat.
        /// </summary>
        public abstract void EnterChat();

        /// <summary>
        /// Enters a chat - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation</returns>
        public Task EnterChatAsync() {
            // Runs EnterChat on a thread-pool task so the caller's thread is not blocked.
            return Task.Factory.StartNew(EnterChat);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // Name is documented as unique, so it identifies the chat in log output.
            return string.Format("[Chat: Name={0}, ChatType={1}]", Name, ChatType);
        }
    }

#pragma warning restore
#pragma warning restore
}
