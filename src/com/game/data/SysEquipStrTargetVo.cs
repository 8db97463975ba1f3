/*
 * A plain record holding an id and a uint array att, with no logic.
 */
namespace com.game.data
{
    public class SysEquipStrTargetVo
    {
        public uint unikey;
        public uint id;
        public uint[] att;
    }
}
