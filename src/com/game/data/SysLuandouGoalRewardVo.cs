/*
 * Field-only record holding a signed id and a reward string.
 */
namespace com.game.data
{
    public class SysLuandouGoalRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;
    }
}
