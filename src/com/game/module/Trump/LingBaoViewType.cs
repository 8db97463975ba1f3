using UnityEngine;
namespace Com.Game.Module.Trump
{
    /// <summary>
    /// 界面类型
    /// </summary>
    public enum LingBaoViewType : int
    {
        /// <summary>
        /// ALL is 1 and RENT 2; no member is 0.
        /// </summary>
        ALL = 1,         //显示所有
        RENT = 2
    }
}
