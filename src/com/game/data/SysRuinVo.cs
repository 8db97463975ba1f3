/*
 * Field-only record; item_param, monster_param and pass_reward are jagged, while item_number is
 * uint and monster_number is signed.
 */
namespace com.game.data
{
    public class SysRuinVo
    {
        public uint unikey;
        public uint id;
        public uint next;
        public uint[][] item_param;
        public uint item_number;
        public uint[][] monster_param;
        public int monster_number;
        public int key_param;
        public uint[][] pass_reward;
    }
}
