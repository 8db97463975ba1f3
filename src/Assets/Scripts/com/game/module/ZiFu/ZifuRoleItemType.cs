using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    public enum ZifuRoleItemType
    {
        /// <summary>
        /// none is 0 and the default; the other values are explicit.
        /// </summary>
        none = 0,
        /// <summary>
        /// 挑战
        /// </summary>
        attack = 1,
        /// <summary>
        /// 防守日志
        /// </summary>
        defenseLog = 2,

        /// <summary>
        /// 复仇日志
        /// </summary>
        attackLog = 3
    }
}
