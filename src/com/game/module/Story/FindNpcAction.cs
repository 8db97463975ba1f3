using System;
using com.game;

namespace Com.Game.Module.Story
{
    /// <summary>Walks the player to the NPC "@id" of the map.</summary>
    public class FindNpcAction : FindMonsterAction
    {
        public override void Run()
        {
            WalkTo(AppMap.Instance.GetNpcDisplay(Convert.ToUInt32(createId)));
        }
    }
}
