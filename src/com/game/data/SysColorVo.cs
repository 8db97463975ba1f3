/*
 * Data row with an item, number, level requirement and effect.
 */
namespace com.game.data
{
    public class SysColorVo
    {
        public uint unikey;
        public int item;
        public int number;
        public int need_lvl;
        public int effect;
    }
}
