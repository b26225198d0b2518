/*
 * Declares the remote API contract that the user client classes call for registration, login,
 * profiles, avatars, channels, bits and blocking. Callers treat RestApiException as a failure they
 * can recover from. UserClientNonAuthorized catches it around GetUserCurrentAvatar and falls back
 * to marking no avatar current.
 */
using System;
using System.Collections.Generic;

namespace Brabebex.Connector.Client.Model
{
    public interface IRestApi
    {
        string Register(Device device);

        bool ConnectivityEnabled { get; set; }

        void Logoff();

        void PublishPushToken(Device device);

        void PublishLocation(double latitude, double longitude);

        void PublishContacts(IEnumerable<Contact> contacts);

        void InvalidateChannels();

        void InvalidateChannelUsers(string channelId);

        void InvalidateChannelBits(string channelId);

        void InvalidateChannelSubscribers(string channelId);


        User Login(Device device, User user);

        User RegisterUser(Device device, User user);

        /// <summary>
        /// Follows the Try pattern: the bool reports the outcome, and the out parameter must be
        /// assigned whatever the result is.
        /// </summary>
        bool TryGetLocalAvatar(Avatar avatar, out byte[] body);

        byte[] DownloadAvatar(Avatar avatar);

        bool TryGetLocalAudio(Bit bit, out byte[] body);

        byte[] DownloadAudio(Bit bit);

        Bit PostAudio(Channel channel, Avatar avatar, byte[] body, TimeSpan duration);

        /// <summary>
        /// UserClientAuthorized.CreateNewAvatar passes its setAsCurrent flag here as isDefault.
        /// </summary>
        Avatar PostAvatar(User user, byte[] body, bool isDefault);

        /// <summary>
        /// The returned Channel is what UserClientAuthorized.CreateChat hands to IChatsFactory to
        /// build a Chat.
        /// </summary>
        Channel PostChat(string name, Chat.Type chatType, string ownerId, string subscriberId);

        void NotifyNewBitInChannel(string channelId);


        List<Channel> GetChannels();

        List<Channel> GetChats();

        List<Channel> GetChannelsGeo(bool enabled);

        /// <summary>
        /// A call that passes only the channel sends limit 20 and start 0.
        /// </summary>
        List<Bit> GetChannelBits(Channel channel, int limit = 20, int start = 0);

        List<User> GetChannelSubscribers(Channel channel);

        List<User> GetChannelUsers(Channel channel);

        List<User> GetBlockedUsers();

        void BlockUser(string userId);

        void UnblockUser(string userId);

        void ReportUser(string userId, TypeReport typeReport);

        Bit GetOneBit(Channel channel, string bitId);

        Channel GetOneChannel(string channelId);

        User GetChannelBitUser(Channel channel, Bit bit);

        List<Avatar> GetUserAvatars(User user);

        /// <summary>
        /// UserClientAuthorized.CreateBit catches any exception from this call and posts audio with
        /// a null avatar instead.
        /// </summary>
        Avatar GetUserCurrentAvatar(User user);

        void SetUserCurrentAvatar(User user, Avatar avatar);

        User GetUserProfile(string id);

        void SetUserProfile(User user);

        Avatar GetChannelBitAvatar(Channel channel, Bit bit);

        void EnterChat(Channel channel);

        void DeleteAvatar(string userId, string avatarId);
    }
}
