/*
 * A plain record holding an id and a flat uint array att, with no logic.
 */
namespace com.game.data
{
    public class SysEquipGrowTargetVo
    {
        public uint unikey;
        public uint id;
        public uint[] att;
    }
}
