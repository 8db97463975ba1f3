using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.battle
{
    /// <summary>
    /// Battle state shared by the hero's and pets' AI controllers and the battle views: whether
    /// full or half auto-fight is on, the UI position of the last picked drop and the keys of the
    /// drops picked in this fight.
    /// </summary>
    public class BattleMode : BaseMode<BattleMode>
    {
        public bool IsAutoSystem { get; set; }
        public bool IsHalfAutoSystem { get; set; }
        public Vector3 GoodsPos { get; set; }

        private readonly List<string> dropKeys = new List<string>();

        /// <summary>Records a picked drop's display key once.</summary>
        public void AddDropKey(string key)
        {
            if (!dropKeys.Contains(key))
                dropKeys.Add(key);
        }
    }
}
