/*
 * Parameterless callback for loading action data.
 */
using UnityEngine;
namespace Com.Game.Module.Story
{
    public delegate void LoadActionData();
}
