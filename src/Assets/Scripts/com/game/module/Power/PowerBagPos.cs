/*
 * Item location codes stored in a byte, starting at 1 rather than 0.
 */
using UnityEngine;
namespace Assets.Scripts.com.game.module.Power
{
   public  enum PowerBagPos:byte
    {
        bag = 1,//背包
        equip = 2,//身上装备

    }
}
