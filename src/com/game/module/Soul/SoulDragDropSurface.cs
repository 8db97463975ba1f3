/*
 * Empty marker component that SoulDragDropItem searches for to find valid drop targets.
 */
namespace Com.Game.Module.Soul
{
    using UnityEngine;

    internal class SoulDragDropSurface : MonoBehaviour
    {
    }
}
