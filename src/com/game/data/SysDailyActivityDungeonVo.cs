using UnityEngine;

namespace com.game.data
{
    /// <summary>
    /// Parallel arrays with no length link. A byte level caps at 255.
    /// </summary>
    public class SysDailyActivityDungeonVo
    {
        public uint unikey;
        /// <summary>
        /// 地图id
        /// </summary>
        public uint[] map_id;
        /// <summary>
        /// 4系需要开启的等级
        /// </summary>
        public byte[] need_lvl;
    }
}
