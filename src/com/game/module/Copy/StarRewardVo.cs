/*
 * Holds a group's star grade for one sub-copy and whether its reward was claimed.
 */
namespace Com.Game.Module.Copy
{
    //服务器端返回的星数和对应的领取状态
    public class StarRewardVo
    {
        public uint groupId;                //分组副本的ID
        public uint mapId;                  //子副本ID
        public ushort grade;                //当前分组点的星数
        public bool IsGetReward;
    }
}
