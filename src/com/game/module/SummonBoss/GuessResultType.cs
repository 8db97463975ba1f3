using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// 猜测结果类型
    /// </summary>
    public enum GuessResultType : int
    {
        /// <summary>
        /// 0:未下注 Win 玩家界面显示:为下注 系统界面显示:未曾下注
        /// </summary>
        NOBet = 0,
        /// <summary>
        /// 1:是(猜投资成功)
        /// </summary>
        Win=1,
        /// <summary>
        /// 2:否(猜投资失败)
        /// </summary>
        Fail=2
    }
}
