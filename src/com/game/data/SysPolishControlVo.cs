/*
 * Field-only record; goods is jagged, so its rows may differ in length.
 */
namespace com.game.data
{
    public class SysPolishControlVo
    {
        public uint unikey;
        public uint id;
        public uint lvl;
        public uint[][] goods;
    }
}
