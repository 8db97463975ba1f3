using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本失败原因
    /// </summary>
    public enum CopyFailReason
    {
        /// <summary>
        /// 时间耗尽
        /// </summary>
        TIME_OVER=1,
        /// <summary>
        /// 死亡
        /// </summary>
        DEATH=2 
    }
}
