/*
 * Red packet sub-view tabs as byte values 1 to 3.
 */
namespace Assets.Scripts.com.game.module.RedPacket
{
    public enum RedPacketSubViewType:byte
    {
        world=1,//世界
        guild=2,//帮派
        record=3//记录
    }
}
