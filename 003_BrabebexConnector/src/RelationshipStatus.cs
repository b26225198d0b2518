namespace Brabebex.Connector {
    /// <summary>
    /// Describes relationships status of an user
    /// </summary>
#pragma warning disable RECS0062
    public enum RelationshipStatus {
        /// <summary>
        /// The order sets the numeric values, so new members should be appended to keep them
        /// stable.
        /// </summary>
        Single,
        InARelationship,
        Engaged,
        Married,
        ItsComplicated,
        OpenRelationship,
        Widowed,
        Separated,
        Divorced
    }
#pragma warning restore
}
