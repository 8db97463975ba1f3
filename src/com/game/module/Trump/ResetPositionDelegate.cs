/*
 * Parameterless position-reset callback, separate from the Role module's callback of the same
 * name.
 */
using UnityEngine;

namespace Com.Game.Module.Trump
{
    public delegate void ResetPositionDelegate();
}
