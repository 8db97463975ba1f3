using UnityEngine;
namespace Com.Game.Module.Friend
{
    /// <summary>
    /// 好友类型
    /// </summary>
    public enum FriendViewType:int
    {
        /// <summary>
        /// MyFriend is 0, so it is the default tab.
        /// </summary>
        MyFriend=0,//我的好友
        FriendRecommend=1,//好友推荐 
        FriendApply=2//好友申请
    }
}
