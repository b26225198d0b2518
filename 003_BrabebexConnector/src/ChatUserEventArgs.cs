using System;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes user data, that were received from server
    /// </summary>
#pragma warning restore
    public class ChatUserEventArgs : EventArgs {
        /// <summary>
        /// Possible events when user data was received
        /// </summary>
        public enum Type {
            /// <summary>
            /// Value 0, which is also the default when EventType is never assigned.
            /// </summary>
            EnterChat,
            /// <summary>
            /// Raised while the user is sending a bit.
            /// </summary>
            PostingBit,
            /// <summary>
            /// Reported when the user is neither entering a chat nor posting.
            /// </summary>
            Idle
        }

        /// <summary>
        /// User data were received for
        /// </summary>
        public User User { get; set; }

        /// <summary>
        /// Specific chat, user was entereded
        /// </summary>
        public Chat Chat { get; set; }

        /// <summary>
        /// Is user a friend?
        /// </summary>
        public bool IsFriend { get; set; }

        /// <summary>
        /// Event type
        /// </summary>
        public Type EventType { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // IsFriend is printed as True or False; User and Chat may be null and then appear
            // empty.
            return string.Format("[ChatUserEventArgs: User={0}, Chat={1}, IsFriend={2}, EventType={3}]", User, Chat,
                                 IsFriend, EventType);
        }
    }

#pragma warning restore
}
