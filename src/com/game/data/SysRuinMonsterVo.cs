/*
 * Field-only record; hp, power and their *_add_rate partners are separate uint fields, and nothing
 * here combines them.
 */
namespace com.game.data
{
    public class SysRuinMonsterVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public string explain;
        public int type;
        public uint[] param;
        public uint hp;
        public uint hp_add_rate;
        public uint power;
        public uint power_add_rate;
        public uint drop;
        public string res_id;
    }
}
