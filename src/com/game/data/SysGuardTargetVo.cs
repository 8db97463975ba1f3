/*
 * A plain record with no logic; attr is a two-level jagged uint array.
 */
namespace com.game.data
{
    public class SysGuardTargetVo
    {
        public uint unikey;
        public uint id;
        public int type;
        public int need;
        public uint[][] attr;
    }
}
