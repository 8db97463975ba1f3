/*
 * A plain record holding an id and a flat uint array att, which stays null until assigned.
 */
namespace com.game.data
{
    public class SysEquipPolishTargetVo
    {
        public uint unikey;
        public uint id;
        public uint[] att;
    }
}
