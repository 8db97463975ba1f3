/*
 * Field-only record holding an unsigned id and a uint array att.
 */
namespace com.game.data
{
    public class SysPetEquipTargetVo
    {
        public uint unikey;
        public uint id;
        public uint[] att;
    }
}
