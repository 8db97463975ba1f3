/*
 * Field-only record; size is a uint array, num_mine is a separate count with no check against it,
 * and the four reward_* fields are jagged.
 */
namespace com.game.data
{
    public class SysMinesweeperVo
    {
        public uint unikey;
        public uint lvl;
        public uint[] size;
        public uint num_mine;
        public uint flag;
        public uint[][] reward_personal;
        public uint[][] reward_guild;
        public uint reward_count;
        public uint[][] reward_click;
        public uint[][] reward_diam;
    }
}
