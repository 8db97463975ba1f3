/*
 * A plain config row that BaseDataMgr.GetWingSendVo picks by type and id, comparing id with a byte
 * argument.
 */
namespace com.game.data
{
    public class SysWingSendVo
    {
        public uint unikey;
        public int type;
        public uint id;
        public int lvl;
        public string condition;
        public uint[][] reward;
        public string title;
        public string reward_explain;
        public string receive_explain;
        public string show_id;
    }
}
