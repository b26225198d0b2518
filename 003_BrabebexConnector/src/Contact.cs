using System.Collections.Generic;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes an unregistered users in order to invite them to the service
    /// </summary>
#pragma warning disable RECS0062
    public class Contact {
        /// <summary>
        /// Readonly backing list; the setters copy into it, so the instance handed out by the
        /// getter never changes.
        /// </summary>
        private readonly List<string> _emails = new List<string>();

        private readonly List<string> _phones = new List<string>();

        /// <summary>
        /// Name of the contact
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Set of possible emails for this contact
        /// </summary>
        public IList<string> EMails {
            // Returns the live list, so callers can add or remove items directly.
            get { return _emails; }
            set {
                // Clears before copying; a null value throws from AddRange after the old items are
                // already gone.
                _emails.Clear();
                _emails.AddRange(value);
            }
        }

        /// <summary>
        /// Set of possible phones for this contact
        /// </summary>
        public IList<string> Phones {
            get { return _phones; }
            set {
                // The same clear-then-copy rule as for EMails; a null value leaves the list empty,
                // then throws.
                _phones.Clear();
                _phones.AddRange(value);
            }
        }
    }

#pragma warning restore
}
