/*
 * Callback that receives the equip view's GameObject.
 */
using UnityEngine;

namespace Com.Game.Module.Role
{
    public delegate void EquipViewHandle(GameObject equipView);
}
