/*
 * Field-only record; reward is jagged and stays null until assigned.
 */
namespace com.game.data
{
    public class SysSmeltVo
    {
        public uint unikey;
        public uint id;
        public uint[][] reward;
    }
}
