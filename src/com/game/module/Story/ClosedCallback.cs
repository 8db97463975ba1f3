/*
 * Parameterless callback for when a story view closes.
 */
using UnityEngine;
namespace Com.Game.Module.Story
{
    public delegate void ClosedCallback();
}
