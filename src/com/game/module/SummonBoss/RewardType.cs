using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// Shares its name with Lottery's RewardType; qualify it when both are imported.
    /// </summary>
    public enum RewardType : int
    {
        /// <summary>
        /// 1    胜利
        /// </summary>
        Win = 1,
        /// <summary>
        /// 2    失败
        /// </summary>
        Fail = 2
    }
}
