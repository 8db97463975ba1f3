using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// Stages run 1 to 3; no stage is 0.
    /// </summary>
    public enum BossStateType : int
    {
        /// <summary>
        /// 1-猜测阶段
        /// </summary>
        Guessing = 1, 
        /// <summary>
        /// 2-击杀阶段
        /// </summary>
        Killing = 2, 
        /// <summary>
        /// 3-结束
        /// </summary>
        Over = 3
    }
}
