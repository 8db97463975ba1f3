using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// 翅膀二级界面类型
    /// </summary>
    public enum WingViewType
    {
        /// <summary>
        /// Implicit numbering: Advanced is 0 and Acongeal is 3.
        /// </summary>
        Advanced,//进阶
        Awaken,//觉醒
        Change,//外形变更
        Acongeal,//凝神
    }
}
