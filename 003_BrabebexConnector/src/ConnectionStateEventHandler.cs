namespace Brabebex.Connector {
    /// <summary>
    /// Represents a delegate type that is used to handle ConnectionState events
    /// </summary>
#pragma warning disable RECS0062
    public delegate void ConnectionStateEventHandler(object sender, ConnectionStateEventArgs args);
#pragma warning restore
}
