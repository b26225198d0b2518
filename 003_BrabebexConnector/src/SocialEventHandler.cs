namespace Brabebex.Connector {
    /// <summary>
    /// Represents a delegate type that is used to handle CurrentUser events
    /// </summary>
#pragma warning disable RECS0062
    public delegate void SocialEventHandler(object sender, SocialEventArgs args);
#pragma warning restore
}
