using UnityEngine;
namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// 领取红包类型
    /// </summary>
    public enum RedPacketType:byte
    {
        /// <summary>
        /// World and Guild match the numbers in RedPacketSubViewType.
        /// </summary>
        World = 1,     //世界
        Guild = 2     //帮派
    }
}
