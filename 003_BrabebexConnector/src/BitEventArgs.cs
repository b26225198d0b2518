using System;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes event when a new bit has been posted
    /// </summary>
#pragma warning restore
    public class BitEventArgs : EventArgs {
        /// <summary>
        /// New posted bit
        /// </summary>
        public Bit Bit { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // Bit may be null here; string.Format then renders an empty value rather than
            // throwing.
            return string.Format("[BitEventArgs: Bit={0}]", Bit);
        }
    }

#pragma warning restore
}
