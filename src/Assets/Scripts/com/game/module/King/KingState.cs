using UnityEngine;
namespace Assets.Scripts.com.game.module.King
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum KingState:byte
    {
        /// <summary>
        /// Byte-backed; none is 0, so it is the default.
        /// </summary>
        none=0,//无
        show=1,//选秀
        fight=2,//决斗
        vote=3//投票
    }
}
