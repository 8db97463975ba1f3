/*
 * A plain record with no logic; start_npc is uint, while ID and lvl are ints.
 */
namespace com.game.data
{
    public class SysGuideLimitVo
    {
        public uint unikey;
        public int ID;
        public int lvl;
        public uint start_npc;
        public string name;
        public string rules;
    }
}
