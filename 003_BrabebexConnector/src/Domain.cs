namespace Brabebex.Connector {
    /// <summary>
    /// Describes which identification domains are supported
    /// </summary>
#pragma warning disable RECS0062
    public enum Domain {
        /// <summary>
        /// Only this domain can change its password, per ChangePassword.
        /// </summary>
        Brabebex,
        Facebook,
        Twitter
    }
#pragma warning restore
}
