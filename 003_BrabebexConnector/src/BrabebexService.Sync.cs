namespace Brabebex.Connector
{
#pragma warning disable RECS0062
    public abstract partial class BrabebexService
    {
        /// <summary>
        /// Connects to a brabebex service. Synchronous; use it off the UI thread.
        /// </summary>
        /// <returns>Session</returns>
        public abstract Session Connect(Credentials credentials);

        /// <summary>
        /// Registers a new user and returns the credentials for the new account.
        /// </summary>
        public abstract Credentials Register(Profile profile, string password);
    }
#pragma warning restore
}
