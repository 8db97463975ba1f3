/*
 * Red packet claim states as bytes 1 to 4; no member is zero.
 */
using UnityEngine;
namespace Assets.Scripts.com.game.module.RedPacket
{
    public enum RedPacketStatus:byte
    {
        CanGet = 1,     //可领取
        HadGet = 2,     //已领取
        NoLeft = 3,     //被领完
        DateOut = 4     //过期
    }
}
