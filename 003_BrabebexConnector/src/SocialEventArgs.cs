using System;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes event, which type type of support operation was received
    /// </summary>
#pragma warning restore
    public class SocialEventArgs : EventArgs {
        /// <summary>
        /// Describes possible user support events
        /// </summary>
        public enum Type {
            /// <summary>
            /// Value 0. No property of SocialEventArgs exposes this type.
            /// </summary>
            CameOnline,
            GoneOffline,
            InvitesYou,
            InvitedBy
        }

        /// <summary>
        /// Query type for User
        /// </summary>
        public User User { get; internal set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // Only User is printed, because the args carry no event type.
            return string.Format("[SocialEventArgs: User={0}]", User);
        }
    }

#pragma warning restore
}
