/*
 * Field-only record; reward alone is signed, and add_reward is a jagged uint array.
 */
namespace com.game.data
{
    public class SysLoveTaskVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint parameter;
        public int reward;
        public string desc;
        public uint[][] add_reward;
    }
}
