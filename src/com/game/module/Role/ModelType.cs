/*
 * Model kinds as ints 0 to 6, Pet first, Load last.
 */
using UnityEngine;

namespace Com.Game.Module.Role
{
    public enum ModelType : int
    {
        Pet = 0,
        Role = 1,
        Monster = 2,
        Npc = 3,
        Trap=4,
        Teleport = 5,
        Load=6
    }
}
