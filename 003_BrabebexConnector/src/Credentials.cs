namespace Brabebex.Connector {
    /// <summary>
    /// Describes connection to a specific domain
    /// </summary>
#pragma warning disable RECS0062
    public class Credentials {
        /// <summary>
        /// Empty credenticals means connection to the default service
        /// </summary>
        public static Credentials None {
            // Always returns null, so it is only a readable name for the default-service
            // connection.
            get { return null; }
        }

        /// <summary>
        /// Public mutable fields; the userEMail and userPassword values are passed as they are.
        /// </summary>
        public Domain userDomain;
        public string userEMail;
        public string userPassword;
    }
#pragma warning restore
}
