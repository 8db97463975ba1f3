/*
 * Reuses MoveAction's walk with a different mover. WalkTo copies the target's position into x and
 * y and sends the player's own display through MoveTo, so arrival finishes the action as in
 * MoveAction. The player walks, not the role named by "@id".
 */
using com.game;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>Walks the player to the character of the create step "@id".</summary>
    public class FindMonsterAction : MoveAction
    {
        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
        }

        public override void Run()
        {
            WalkTo(StoryMode.Instance.GetRoleDisplay(createId));
        }

        protected void WalkTo(BaseDisplay target)
        {
            if (target == null)
            {
                Finish();
                return;
            }
            Vector3 pos = target.GoBase.transform.position;
            // The world z is stored in y, the field MoveTo reads as the second map axis.
            x = pos.x;
            y = pos.z;
            MoveTo(AppMap.Instance.me);
        }
    }
}
