/*
 * Parameterless callback for when loading finishes.
 */
using UnityEngine;

namespace Com.Game.Module.Manager
{
    public delegate void LoadFinished();
}
