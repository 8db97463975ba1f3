using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// 斗士生涯状态
    /// </summary>
    public enum ZiFuState
    {
        /// <summary>
        /// free is 0, so an unset state reads as free.
        /// </summary>
        free = 0,//空闲

        working = 1,//工作

        finished = 2//完成
    }
}
