/*
 * Declares four internal factory interfaces that wrap model records for users, channels, avatars
 * and bits in client objects. The avatar and bit factories also take a second model: the user or
 * the channel passed in with the item.
 */
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
    internal interface IUsersFactory
    {
        UserClient CreateUser(Brabebex.Connector.Client.Model.User model);
    }

    internal interface IChatsFactory
    {
        ChatClient CreateChat(Brabebex.Connector.Client.Model.Channel model);
    }

    internal interface IAvatarsFactory
    {
        AvatarClient CreateAvatar(Brabebex.Connector.Client.Model.Avatar avatar, Brabebex.Connector.Client.Model.User user);
    }

    internal interface IBitsFactory
    {
        BitClient CreateBit(Brabebex.Connector.Client.Model.Bit model, Brabebex.Connector.Client.Model.Channel channelModel);
    }
}
