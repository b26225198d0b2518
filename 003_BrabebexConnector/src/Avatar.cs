#region
using System.Threading.Tasks;
#endregion

namespace Brabebex.Connector
{
    /// <summary>
    /// Avatar can be "Current User Avatar" or "Particular Avatar".
    /// In case it's a "Current User Avatar", User contains only signle avatar.
    /// In case it's a "Particular Avatar", User can contain multiple avatars,
    /// but just one of them is current
    /// </summary>
    public abstract class Avatar
    {
        /// <summary>
        /// ID of Current User Avatar
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// If Avatar is a "Current User Avatar", then returns always true,
        /// otherwise returns true when avatar is set as current
        /// </summary>
        public abstract bool IsDefault { get; }

        /// <summary>
        /// Sets this avatar as current
        /// </summary>
        public abstract void SetDefault();

        /// <summary>
        /// Sets this avatar as current - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation</returns>
        public Task SetDefaultAsync()
        {
            // Runs the synchronous SetDefault on a thread-pool task, so any exception it throws
            // surfaces only when the task is awaited or observed.
            return Task.Factory.StartNew(SetDefault);
        }

        /// <summary>
        /// Deletes this avatar
        /// </summary>
        public abstract void Delete();

        /// <summary>
        /// Deletes this avatar - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation</returns>
        public Task DeleteAsync()
        {
            // Wraps Delete in a task; after it completes this avatar object should not be used as
            // current.
            return Task.Factory.StartNew(Delete);
        }

        /// <summary>
        /// Downloads the binary image on demand; the avatar listings carry only the metadata, not
        /// the body.
        /// </summary>
        public abstract byte[] QueryAvatarBody();

        /// <summary>
        /// Left abstract, unlike the other async variants, so each implementation chooses how the
        /// download is run.
        /// </summary>
        public abstract Task<byte[]> QueryAvatarBodyAsync();
    }

#pragma warning restore
}
