/*
 * Reads a target point from its node and, when run, starts a camera tween to it whose completion
 * calls Finish. CanInterrupt reports finished, so the story waits for the tween to end.
 */
using System;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>Glides the map camera to "@x"/"@y"; done when it arrives (or at once without a camera).</summary>
    public class CameraMoveAction : BaseAction
    {
        private float x;
        private float y;

        public override bool CanInterrupt
        {
            get { return finished; }
        }

        public override void ParseNode(XMLNode node)
        {
            x = Convert.ToSingle(node.GetValue("@x"));
            y = Convert.ToSingle(node.GetValue("@y"));
        }

        public override void Run()
        {
            if (Singleton<MapControl>.Instance.MyCamera == null)
            {
                Finish();
                return;
            }
            // The node's y becomes the world z axis, at height 0.
            Singleton<MapControl>.Instance.MyCamera.StartMoveToPointTween(new Vector3(x, 0, y), Finish);
        }
    }
}
