/*
 * A plain record with no logic; goods is a three-level jagged array and chance is a flat uint
 * array.
 */
namespace com.game.data
{
    public class SysGuardSublimateVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int type;
        public int skill;
        public uint[][][] goods;
        public uint[] chance;
        public int is_close;
    }
}
