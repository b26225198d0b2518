/*
 * Forwards every UserClient member to ActualUserClient, a settable inner client. Because that
 * property is typed UserClientNonAuthorized, it can hold either that class or
 * UserClientAuthorized. Assigning a different instance changes the behavior of the same proxy
 * object. Only IsSame checks for null, and every other member dereferences ActualUserClient
 * directly. The property must therefore be assigned before any other member is used.
 */
using System;
using System.Collections.Generic;
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
    internal class UserClientProxy: UserClient
    {
        internal UserClientNonAuthorized ActualUserClient { get; set; }

        internal override string ID { get { return ActualUserClient.ID; } }

        internal override bool IsLoggedIn { get { return ActualUserClient.IsLoggedIn; } }

        internal override void UpdateModel(Brabebex.Connector.Client.Model.User user)
        {
            ActualUserClient.UpdateModel(user);
        }

        internal override bool IsSame(Brabebex.Connector.Client.Model.User user)
        {
            // Returns false instead of throwing while no inner client is set. A non-authorized
            // inner client also always returns false.
            return ActualUserClient != null && ActualUserClient.IsSame(user);
        }

        public override Avatar CreateNewAvatar(byte[] avatar, bool setAsDefault = false)
        {
            // The setAsDefault argument arrives in the inner client as setAsCurrent.
            return ActualUserClient.CreateNewAvatar(avatar, setAsDefault);
        }

        public override void UpdateProfile(Brabebex.Connector.Profile profile)
        {
            ActualUserClient.UpdateProfile(profile);
        }

        public override bool ChangePassword(string oldPassword, string newPassword)
        {
            return ActualUserClient.ChangePassword(oldPassword, newPassword);
        }

        public override Brabebex.Connector.Profile Profile { get { return ActualUserClient.Profile; } }
        public override bool IsBlocked { get { return ActualUserClient.IsBlocked; } }
        public override Avatar Avatar { get { return ActualUserClient.Avatar; } }
        public override int BitsCount { get { return ActualUserClient.BitsCount; } }
        public override IEnumerable<Avatar> QueryAvatars() { return ActualUserClient.QueryAvatars(); }
        [Obsolete]
        public override Avatar QueryAvatar() { return ActualUserClient.QueryAvatar(); }
        public override void BlockUser() { ActualUserClient.BlockUser(); }
        public override void UnblockUser() { ActualUserClient.UnblockUser(); }
        public override void Report(TypeReport typeReport) { ActualUserClient.Report(typeReport); }

        /// <summary>
        /// Internal chat and bit operations are forwarded too, and whether they succeed depends on
        /// the type of the inner client.
        /// </summary>
        internal override Chat CreateChat(string name, Chat.Type chatType, string ownerId, string subscriberId) { return ActualUserClient.CreateChat(name, chatType, ownerId, subscriberId); }
        internal override void DeleteChat(Chat chat) { ActualUserClient.DeleteChat(chat); }
        internal override Brabebex.Connector.Client.Model.Bit CreateBit(Brabebex.Connector.Client.Model.Channel channel, byte[] audio, TimeSpan duration) { return ActualUserClient.CreateBit(channel, audio, duration); }
    }
}
