using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brabebex.Connector {
#pragma warning disable RECS0068
#pragma warning disable RECS0039
    /// <summary>
    /// Describes a user - current user.
    /// User's methods must be called outside main UI thread
    /// </summary>
    public abstract class User {
        /// <summary>
        /// Query user's avatars. Binary objects should be downloaded through call QueryAvatarBody()
        /// </summary>
        /// <returns>User's avatars</returns>
        public abstract IEnumerable<Avatar> QueryAvatars();

        /// <summary>
        /// Returns user's avatar.
        /// </summary>
        /// <returns>Avatar</returns>
        [System.ObsoleteAttribute( "Use Avatar property" )]
        public abstract Avatar QueryAvatar();
        

        /// <summary>
        /// Block user
        /// </summary>
        public abstract void BlockUser();

        /// <summary>
        /// Cancel user block
        /// </summary>
        public abstract void UnblockUser();

        /// <summary>
        /// Report a user
        /// </summary>
        /// <param name="typeReport">Type Report</param>
        public abstract void Report(TypeReport typeReport);

        /// <summary>
        /// User profile
        /// </summary>
        public abstract Profile Profile { get; }

        /// <summary>
        /// Returns whether the user is blocked by current user or not
        /// </summary>
        public abstract bool IsBlocked { get; }

        /// <summary>
        /// Returns user's avatar.
        /// </summary>
        public abstract Avatar Avatar { get; }

        /// <summary>
        /// Returns user's bits count.
        /// </summary>
        public abstract int BitsCount { get; }


        /// <summary>
        /// Query user's avatars - asynchronous version. Binary objects should be downloaded through call QueryAvatarBody()
        /// </summary>
        /// <returns>User's avatars</returns>
        /// <returns>Asynchronous operation with results</returns>
        public Task<IEnumerable<Avatar>> QueryAvatarsAsync() {
            // The returned avatars hold metadata only; fetch each image separately with
            // QueryAvatarBody.
            return Task<IEnumerable<Avatar>>.Factory.StartNew(QueryAvatars);
        }

        /// <summary>
        /// Returns user's avatar. - asynchronous version
        /// </summary>
        /// <returns>Avatar</returns>
        /// <returns>Asynchronous operation with results</returns>
        [System.ObsoleteAttribute( "Use Avatar property" )]
        public Task<Avatar> QueryAvatarAsync() {
            // Obsolete; read the Avatar property on a background thread instead.
            return Task<Avatar>.Factory.StartNew(QueryAvatar);
        }
        

        /// <summary>
        /// Block user - asynchronous version 
        /// </summary>
        public Task BlockUserAsync() {
            // Runs BlockUser on a thread-pool task, which satisfies the rule that User methods are
            // called off the UI thread.
            return Task.Factory.StartNew(BlockUser);
        }

        /// <summary>
        /// Cancel user block - asynchronous version 
        /// </summary>
        public Task UnblockUserAsync() {
            // Runs UnblockUser on a thread-pool task.
            return Task.Factory.StartNew(UnblockUser);
        }

        /// <summary>
        /// Report a user - asynchronous version 
        /// </summary>
        /// <param name="typeReport">Type Report.</param>
        public Task ReportAsync(TypeReport typeReport) {
            // The report type is captured by value before the task starts.
            return Task.Factory.StartNew(() => Report(typeReport));
        }
    }

#pragma warning restore
#pragma warning restore
}
