namespace Brabebex.Connector {
    /// <summary>
    /// Describes User's online status.
    /// Can be used by iOS to send SilentNotification
    /// </summary>
#pragma warning disable RECS0062
    public enum OnlineStatus {
        /// <summary>
        /// Stored in Profile as nullable, where null means unknown.
        /// </summary>
        Online,
        Offline
    }
#pragma warning restore
}
