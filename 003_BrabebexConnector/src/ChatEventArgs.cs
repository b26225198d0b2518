using System;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes event, when chat created or removed
    /// </summary>
#pragma warning restore
    public class ChatEventArgs : EventArgs {
        /// <summary>
        /// Wither chat has been created or removed
        /// </summary>
        public enum Type {
            /// <summary>
            /// Underlying value 0, which is also what a newly constructed ChatEventArgs holds until
            /// EventType is set.
            /// </summary>
            Created,
            /// <summary>
            /// Value 1; appending new members after this keeps the existing numeric values
            /// unchanged.
            /// </summary>
            Removed
        }

        /// <summary>
        /// A chat user has been created or removed
        /// </summary>
        public Chat Chat { get; set; }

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
            // Chat is printed through its own ToString, which shows its name and type.
            return string.Format("[ChatEventArgs: Chat={0}, EventType={1}]", Chat, EventType);
        }
    }

#pragma warning restore
}
