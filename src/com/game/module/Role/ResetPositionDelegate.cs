/*
 * Parameterless callback for resetting a position.
 */
using UnityEngine;

namespace Com.Game.Module.Role
{
    public delegate void ResetPositionDelegate();
}
