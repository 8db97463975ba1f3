using UnityEngine;
namespace Com.Game.Module.Tips
{
    /// <summary>
    /// Implicit numbering: GOODS is 0 and EQUIP is 1.
    /// </summary>
    public enum TipsRepos : int
    {
        /// <summary>
        /// 普通物品类
        /// </summary>
        GOODS,
        /// <summary>
        /// 装备类
        /// </summary>
        EQUIP
    }
}
