using UnityEngine;

namespace Com.Game.Module.Soul
{
    /// <summary>
    /// 成就库
    /// </summary>
    public enum SoulRepos:int
    {
        /// <summary>
        ///全部
        /// </summary>
        all=0,
        /// <summary>
        ///背包
        /// </summary>
        bag=1,
        /// <summary>
        ///已锁定
        /// </summary>
        locked=2,
        /// <summary>
        ///人物
        /// </summary>
        role=3
    }
}
