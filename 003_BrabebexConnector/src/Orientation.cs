namespace Brabebex.Connector {
    /// <summary>
    /// Describes sex orientation of an user
    /// </summary>
#pragma warning disable RECS0062
    public enum Orientation {
        /// <summary>
        /// Value 0 is the default; the profile helpers show it as "Not Specified".
        /// </summary>
        NoAnswer,
        Hetero,
        Gay,
        Bi,
        Other
    }
#pragma warning restore
}
