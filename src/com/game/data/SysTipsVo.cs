/*
 * Field-only record; interval is a string rather than a number.
 */
namespace com.game.data
{
    public class SysTipsVo
    {
        public uint unikey;
        public int lvl;
        public string interval;
        public string content;
        public string tips;
    }
}
