/*
 * Callback that receives the equip view's GameObject in the Trump module.
 */
using UnityEngine;

namespace Com.Game.Module.Trump
{
    public delegate void EquipViewHandle(GameObject equipView);
}
