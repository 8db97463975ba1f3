using UnityEngine;
namespace Com.Game.Module.Tips
{
    /// <summary>
    /// 气泡自动弹出规则
    /// </summary>
    public enum PopupRule : byte
    {
        /// <summary>
        /// 系统自动调出
        /// </summary>
        A_AutoRule = 0,
        /// <summary>
        /// 手动弹出
        /// </summary>
        B_ManualRule = 1,
        // Placements that callers name; the views treat them as automatic popups.
        CLICK, InRight, B_NONE_STAND, AboutFrom_BOTTOM, ClickEmptyClose, STAND_OUT
    }
   
}
