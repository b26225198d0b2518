namespace Brabebex.Connector {
    /// <summary>
    /// Describes gender of an user
    /// </summary>
#pragma warning disable RECS0062
    public enum Gender {
        /// <summary>
        /// Profile.GetGenderObject maps only "Male" and "Female" to these values.
        /// </summary>
        Male,
        Female
    }
#pragma warning restore
}
