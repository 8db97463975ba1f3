using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 出租选择模式
    /// </summary>
    public enum SelectFromMode:int
    {
        /// <summary>
        /// 查看所有出租:显示视图，无点击事件
        /// </summary>
        AllRentViewMode=0,
        /// <summary>
        /// 选择
        /// </summary>
        RentSelectVieMode=1
    }
}
