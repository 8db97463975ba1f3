/*
 * Field-only record of unsigned values; reward stays null until assigned.
 */
namespace com.game.data
{
    public class SysLoveBabyLvlVo
    {
        public uint unikey;
        public uint lvl;
        public uint exp;
        public uint[] reward;
    }
}
