/*
 * Parameterless callback with no return value, for story code.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public delegate void Callback();
}
