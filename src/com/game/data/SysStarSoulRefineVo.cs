/*
 * Field-only record; pro and pro_add are signed, while gold is uint.
 */
namespace com.game.data
{
    public class SysStarSoulRefineVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int pro_add;
        public uint[] goods_re;
        public uint gold;
    }
}
