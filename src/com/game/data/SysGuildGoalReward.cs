/*
 * A plain record holding an id and a flat uint array reward, with no logic.
 */
namespace com.game.data
{
    public class SysGuildGoalReward
    {
        public uint unikey;
        public int id;
        public uint[] reward;
    }
}
