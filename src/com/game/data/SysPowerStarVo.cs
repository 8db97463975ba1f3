/*
 * Field-only record; cost and reward are unparsed strings, and rate is a plain int with no range
 * check.
 */
namespace com.game.data
{
    public class SysPowerStarVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int rate;
        public string name;
        public string info;
        public int res;
        public string cost;
        public string reward;
        public string desc;
    }
}
