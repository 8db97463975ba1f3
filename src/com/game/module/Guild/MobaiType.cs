using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 膜拜类型
    /// </summary>
    public enum MobaiType:int
    {
        /// <summary>
        /// Free：免费
        /// </summary>
        TypeFree = 1,
        /// <summary>
        /// Gold：金币
        /// </summary>
        TypeGold = 2,
        /// <summary>
        /// Diam：钻石
        /// </summary>
        TypeDiam = 3
    }
}
