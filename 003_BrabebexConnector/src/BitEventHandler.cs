namespace Brabebex.Connector {
    /// <summary>
    /// Represents a delegate type that is used to handle IChatBitItem events
    /// </summary>
#pragma warning disable RECS0062
    public delegate void BitEventHandler(object sender, BitEventArgs args);
#pragma warning restore
}
