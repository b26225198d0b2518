/*
 * Internal contract fulfilled by the session's current-user implementation. It adds identity
 * checks, login state, bit and chat creation, and model refresh, all hidden from the public
 * CurrentUser API.
 */
using Brabebex.Connector.Client.Model;

namespace Brabebex.Connector.Client
{
	abstract class UserClient : CurrentUser
	{
		internal abstract string ID { get; }

		internal abstract bool IsSame(Model.User user);
		internal abstract bool IsLoggedIn { get; }
		internal abstract Model.Bit CreateBit(Model.Channel channel, byte[] audio, System.TimeSpan duration);
		internal abstract Chat CreateChat(string name, Chat.Type chatType, string ownerId, string subscriberId);
		internal abstract void DeleteChat(Chat chat);
		internal abstract void UpdateModel(Model.User user);
	}
}
