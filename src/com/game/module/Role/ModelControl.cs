/*
 * Callback that receives a model GameObject to act on.
 */
using UnityEngine;

namespace Com.Game.Module.Role
{
    public delegate void ModelControl(GameObject go);
}
