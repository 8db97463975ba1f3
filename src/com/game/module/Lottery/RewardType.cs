using UnityEngine;
namespace Com.Game.Module.Lottery
{
    /// <summary>
    /// 四个不同的界面
    /// </summary>
    public enum RewardType : int
    {
        /// <summary>
        /// RewardPreview is 0, so it is the default view.
        /// </summary>
        RewardPreview=0,//奖励预览
        GetReward=1,//领取奖励

    }
}
