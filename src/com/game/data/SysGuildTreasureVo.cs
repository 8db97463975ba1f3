/*
 * A plain record with no logic; id and type are bytes, so they can only hold values from 0 to 255.
 */
namespace com.game.data
{
    public class SysGuildTreasureVo
    {
        public uint unikey;
        public byte id;
        public byte type;
        public uint[][] goods_reward;
        public string name;
    }
}
