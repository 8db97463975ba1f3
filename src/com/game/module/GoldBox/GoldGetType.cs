/*
 * Int-backed gold gain kinds: Normal 1, SmallCrit 2, LargeCrit 5.
 */
using UnityEngine;

namespace Com.Game.Module.GoldBox
{
    public enum GoldGetType : int
    {
        Normal = 1,
        SmallCrit = 2,
        LargeCrit = 5
    }
}
