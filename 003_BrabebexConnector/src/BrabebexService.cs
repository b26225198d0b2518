using System.Threading.Tasks;

namespace Brabebex.Connector
{
    /// <summary>
    /// Describes brabebex service connection
    /// </summary>
#pragma warning disable RECS0062
    public abstract partial class BrabebexService : IBrabebexService
    {
        /// <summary>
        /// Connects to a brabebex service - asynchronous version
        /// </summary>
        /// <returns>Session</returns>
        public Task<Session> ConnectAsync(Credentials credentials)
        {
            // Exceptions thrown by Connect surface as a faulted task.
            return Task<Session>.Factory.StartNew(() => Connect(credentials));
        }

        /// <summary>
        /// Registers a new user - asynchronous version
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="password"></param>
        /// <returns>New credentials</returns>
        public Task<Credentials> RegisterAsync(Profile profile, string password)
        {
            // Resolves to the credentials of the new account, which can be passed to ConnectAsync.
            return Task<Credentials>.Factory.StartNew(() => Register(profile, password));
        }
    }
#pragma warning restore
}
