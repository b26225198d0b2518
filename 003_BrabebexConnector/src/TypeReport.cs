namespace Brabebex.Connector {
    /// <summary>
    /// Describes what type of report you wish to do, related to a specific user
    /// </summary>
#pragma warning disable RECS0062
    public enum TypeReport {
        /// <summary>
        /// Passed to User.Report to pick the report category.
        /// </summary>
        Spam,
        Harrassment,
        SexuallyExplicit
    }
#pragma warning restore
}
