/*
 * Bonus targets numbered 1 and 2; zero is undefined.
 */
using UnityEngine;

namespace Com.Game.Module.Trump

{
    public enum PetEvloveAttrAddType
    {
        /** 自己本身 */
        Self = 1,
        /** 主人 */
        Master = 2
    }
}
