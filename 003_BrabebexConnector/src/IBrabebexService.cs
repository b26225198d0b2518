using System.Threading.Tasks;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes methods to manage user registration in the service
    /// </summary>
#pragma warning disable RECS0062
    public interface IBrabebexService {
        /// <summary>
        /// Connects to a brabebex service - asynchronous version
        /// </summary>
        /// <returns>Session</returns>
        Task<Session> ConnectAsync(Credentials credentials);

        /// <summary>
        /// Registers a new user - asynchronous version
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="password"></param>
        /// <returns>New credentials</returns>
        Task<Credentials> RegisterAsync(Profile profile, string password);

        /// <summary>
        /// Synchronous; use it off the UI thread.
        /// </summary>
        Session Connect(Credentials credentials);

        /// <summary>
        /// Returns the credentials for the new account.
        /// </summary>
        Credentials Register(Profile profile, string password);
    }

#pragma warning restore
}
