using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本宝箱领取状态
    /// </summary>
    public enum CopyBoxAwardStatus
    {
        /// <summary>
        /// Implicit numbering: NotEnough is 0, so it is the default.
        /// </summary>
        NotEnough,  //积分未达到
        Enough, //已达领取积分
        Get   //已领取
    }
}
