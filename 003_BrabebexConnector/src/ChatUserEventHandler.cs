namespace Brabebex.Connector {
    /// <summary>
    /// Represents a delegate type that is used to handle IChatUser events
    /// </summary>
#pragma warning disable RECS0062
    public delegate void ChatUserEventHandler(object sender, ChatUserEventArgs args);
#pragma warning restore
}
