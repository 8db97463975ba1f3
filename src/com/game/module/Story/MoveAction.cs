/*
 * Moves a story role and tracks the walk in MapMode.InStoryMove: the flag is set when the walk
 * starts and cleared on arrival or when the story stops the action. CanInterrupt follows finished,
 * so the story player waits for OnArrived. FindMonsterAction reuses MoveTo with its own target.
 */
using System;
using com.game.module.map;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Walks the role "@id" (see StoryMode.GetRoleDisplay) to "@x"/"@y"; done on arrival, or at
    /// once when the role is not on the map.
    /// </summary>
    public class MoveAction : BaseAction
    {
        protected string createId;
        protected float x;
        protected float y;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            x = Convert.ToSingle(node.GetValue("@x"));
            y = Convert.ToSingle(node.GetValue("@y"));
        }

        public override void Run()
        {
            MoveTo(StoryMode.Instance.GetRoleDisplay(createId));
        }

        protected void MoveTo(ActionDisplay display)
        {
            if (display == null)
            {
                Finish();
                return;
            }
            // The flag is set only when a walk really starts; a missing role finishes without
            // touching it.
            MapMode.InStoryMove = true;
            display.Controller.MoveTo(x, y, OnArrived, true);
        }

        private void OnArrived(BaseControler controler)
        {
            MapMode.InStoryMove = false;
            Finish();
        }

        /// <summary>
        /// Stop clears the flag without calling Finish, so an interrupted walk leaves no story move
        /// marked.
        /// </summary>
        public override void Stop()
        {
            MapMode.InStoryMove = false;
        }
    }
}
