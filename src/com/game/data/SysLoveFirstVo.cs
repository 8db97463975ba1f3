/*
 * Field-only record pairing an unsigned unikey and id with a desc string.
 */
namespace com.game.data
{
    public class SysLoveFirstVo
    {
        public uint unikey;
        public uint id;
        public string desc;
    }
}
