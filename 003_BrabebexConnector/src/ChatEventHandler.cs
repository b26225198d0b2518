namespace Brabebex.Connector {
    /// <summary>
    /// Represents a delegate type that is used to handle IChatItem events
    /// </summary>
#pragma warning disable RECS0062
    public delegate void ChatEventHandler(object sender, ChatEventArgs args);
#pragma warning restore
}
