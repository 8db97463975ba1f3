using System.Collections.Generic;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>A summoned boss of the day that was born: its slot id, the boss, and the player's bet on it.</summary>
    public class BOSSHistoryVo
    {
        public ushort id;
        public uint boren_boss;
        public byte bet_rateNum;
        public List<uint> list_betBoss;
    }
}
