using System;
using System.Threading.Tasks;

namespace Brabebex.Connector {
#pragma warning disable RECS0062
    /// <summary>
    /// Describe a single message in a chat history
    /// </summary>
    public abstract class Bit {
        /// <summary>
        /// Location where bit was posted
        /// </summary>
        public abstract Location Location { get; }

        /// <summary>
        /// Chat where bit was posted
        /// </summary>
        public abstract Chat Chat { get; }

        /// <summary>
        /// User who posted the bit
        /// </summary>
        public abstract User User { get; }

        /// <summary>
        /// Avatar, which were usef during posting the bit
        /// </summary>
        public abstract Avatar Avatar { get; }

        /// <summary>
        /// Date when bit was posted
        /// </summary>
        public abstract DateTime DateTime { get; }

        /// <summary>
        /// ID of the Bit
        /// </summary>
        public abstract string ID { get; }

        /// <summary>
        /// duration of the post
        /// </summary>
        public abstract TimeSpan Duration { get; }

        /// <summary>
        /// Returns Avatar, which were used during posting a bit
        /// </summary>
        /// <returns>Avatar</returns>
        [Obsolete("Use Avatar property")]
        public abstract Avatar QueryAvatar();

        /// <summary>
        /// Returns Audio which were posted along with the bit
        /// </summary>
        /// <returns>Audio</returns>
        public abstract byte[] QueryAudio();

        /// <summary>
        /// Returns a User, who posted a bit
        /// </summary>
        /// <returns>User</returns>
        [Obsolete("Use Sender property")]
        public abstract User QuerySender();

        /// <summary>
        /// Returns Audio which were posted along with the bit - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation with results</returns>
        public abstract Task<byte[]> QueryAudioAsync();

        /// <summary>
        /// Returns a User, who posted a bit - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation with results</returns>
        [Obsolete("Use Sender property")]
        public Task<User> QuerySenderAsync() {
            // Runs the obsolete QuerySender on the thread pool; its result should match the User
            // property.
            return Task<User>.Factory.StartNew(QuerySender);
        }

        /// <summary>
        /// Returns Avatar, which were used during posting a bit - asynchronous version
        /// </summary>
        /// <returns>Asynchronous operation with results</returns>
        [Obsolete("Use Avatar property")]
        public Task<Avatar> QueryAvatarAsync() {
            // Runs the obsolete QueryAvatar on the thread pool; its result should match the Avatar
            // property.
            return Task<Avatar>.Factory.StartNew(QueryAvatar);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString() {
            // Only Chat and DateTime are printed, so two different bits in the same chat and
            // second can look identical in logs.
            return string.Format("[Bit: Chat={0}, DateTime={1}]", Chat, DateTime);
        }
    }

#pragma warning restore
}
