/*
 * Field-only record of signed level, exp and ratio values.
 */
namespace com.game.data
{
    public class SysTianGongGrowUpVo
    {
        public uint unikey;
        public int level;
        public int exp;
        public int ratio;
    }
}
