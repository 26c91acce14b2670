/*
 * Numeric codes for friend operations, IM message kinds, operating systems and social actions; OS
 * starts at 0, while the other three start at 1.
 */
namespace com.lantevan.common
{
    public enum FriendOperation
    {
        QueryList = 1,
        QueryUser = 2,
        AddFriend = 3,
        DeleteFriend = 4,
        QueryPendingFriend = 5,
        inviteFriend = 6,
        GetBatteryFriends = 7,
    }

    public enum IMMessageType
    {
        CommonMessage = 1,
        TopicMesage = 2,
    }

    public enum OS
    {
        Android = 0,
        IOS = 1,
        PC = 2,
        MAC = 3,
    }

    public enum SocialType
    {
        TumblrLike = 1,
        TumblrShare = 2,
        InstagramLike = 3,
    }
}
