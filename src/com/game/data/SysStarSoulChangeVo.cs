/*
 * Field-only record of unsigned values; goods_re is a uint array.
 */
namespace com.game.data
{
    public class SysStarSoulChangeVo
    {
        public uint unikey;
        public uint id;
        public uint pro;
        public uint pro_add;
        public uint[] goods_re;
        public uint gold;
    }
}
