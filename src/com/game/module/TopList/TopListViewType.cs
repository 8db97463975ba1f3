using UnityEngine;
namespace Com.Game.Module.TopList
{
    /// <summary>
    /// 界面类型
    /// </summary>
    public enum TopListViewType : int
    {
        /// <summary>
        /// rank is 0, so it is the default view.
        /// </summary>
        rank = 0,//排行榜
        weekRank = 1//七日活动
    }
}
