/*
 * Equipment upgrade modes; members take implicit values 0, 1 and 2 in declaration order.
 */
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{
    public enum EquipmentUpType
    {
        /**强化<平级装备提升进阶界面/> 
        */
      Upgrade,
        UpColor,/**升级品质<平级装备返回Tips界面来*/
        Refine // 精炼
    }
}
