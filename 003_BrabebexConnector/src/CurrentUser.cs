using System.Threading.Tasks;

namespace Brabebex.Connector {
#pragma warning disable RECS0068
#pragma warning disable RECS0039
    /// <summary>
    /// Describes current user, that contains all necessary functionality
    /// for working with users, chats and bits 
    /// </summary>
    public abstract class CurrentUser : User {
        /// <summary>
        /// Adds a new photo to current user and return its avatar object
        /// </summary>
        /// <param name="avatar">Binary photo</param>
        /// <param name="setAsCurrent">Is the avatar should be set as current</param>
        /// <returns>Avatar</returns>
        public abstract Avatar CreateNewAvatar(byte[] avatar, bool setAsCurrent = false);

        /// <summary>
        /// Updates profile of current user
        /// </summary>
        /// <param name="profile">New profile values</param>
        public abstract void UpdateProfile(Profile profile);

        /// <summary>
        /// Changes user's password.
        /// Note: Only brabebex users can change own password
        /// </summary>
        /// <param name="oldPassword">Old password</param>
        /// <param name="newPassword">New Password</param>
        /// <returns>If password has been set successfully, returns *True*, otherwise *False*</returns>
        public abstract bool ChangePassword(string oldPassword, string newPassword);


        /// <summary>
        /// Adds a new photo to current user and return its avatar object - asynchronous version
        /// </summary>
        /// <param name="avatar">Binary photo</param>
        /// <returns>Created avatar</returns>
        public Task<Avatar> CreateNewAvatarAsync(byte[] avatar, bool setAsCurrent = false) {
            // When setAsCurrent is false, the previously current avatar stays current.
            return Task<Avatar>.Factory.StartNew(() => CreateNewAvatar(avatar, setAsCurrent));
        }

        /// <summary>
        /// Updates profile of current user - asynchronous version
        /// </summary>
        /// <param name="profile">New profile values</param>
        public Task UpdateProfileAsync(Profile profile) {
            // The profile object is captured by reference, so changes made to it before the task
            // runs are sent.
            return Task.Factory.StartNew(() => UpdateProfile(profile));
        }

        /// <summary>
        /// Changes user's password - asynchronous version.
        /// Note: Only brabebex users can change own password
        /// </summary>
        /// <param name="oldPassword">Old password</param>
        /// <param name="newPassword">New Password</param>
        /// <returns>If password has been set successfully, returns *True*, otherwise *False*</returns>
        public Task<bool> ChangePasswordAsync(string oldPassword, string newPassword) {
            return Task<bool>.Factory.StartNew(() => ChangePassword(oldPassword, newPassword));
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // base.ToString is object's default, which yields the runtime type name.
            return string.Format("[CurrentUser: {0}]", base.ToString());
        }
    }

#pragma warning restore
#pragma warning restore
}
