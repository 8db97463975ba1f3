/*
 * A plain config row that BaseDataMgr.GetWingAwakenVo finds by its id and lvl pair.
 */
namespace com.game.data
{
    public class SysWingAwakeVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int length;
        public int[] fail_add;
        public int add;
        public int[] att;
    }
}
