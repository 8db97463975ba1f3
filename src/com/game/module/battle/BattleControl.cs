/*
 * Declares an empty singleton controller for the battle module.
 */
using com.game.module.test;



using UnityEngine;

namespace com.game.module.battle
{
    public class BattleControl : BaseControl<BattleControl>
    {
        public BattleControl()
        {
        }
    }
}
