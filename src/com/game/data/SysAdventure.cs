using UnityEngine;

namespace com.game.data
{
    /// <summary>
    /// All fields are signed ints, so negative table values pass through unchanged.
    /// </summary>
    public class SysAdventure
    {
        public uint unikey;
        /// <summary>
        /// 地图idmap_id
        /// </summary>
        public int map_id;

        /// <summary>
        /// 金币奖励gold_reward
        /// </summary>
        public int gold_reward;

        /// <summary>
        /// 消耗探索值expedition
        /// </summary>
        public int expedition;

        /// <summary>
        /// 额外奖励extra_reward
        /// </summary>
        public string extra_reward;

        /// <summary>
        /// 等级里level
        /// </summary>
        public int level;
    }
}
