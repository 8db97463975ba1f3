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
        B_ManualRule = 1
    }
   
}
