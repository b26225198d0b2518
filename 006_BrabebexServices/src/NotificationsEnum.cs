/*
 * Notification kinds; NotificationsCount comes last and equals the count of real kinds.
 */
namespace Brabebex.Services
{
    public enum NotificationsEnum
    {
        NewPrivateMessage,
        NewChannelUnlocked,
        FriendJoinedBrabebex,
        NotificationsCount
    }
}
