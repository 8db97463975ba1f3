/*
 * Turns a display about its Y axis to a configured heading. ParseNode turns the dir attribute into
 * a target Euler angle. Run resolves the transform from the id: -1 is the local player, -2 is the
 * story pet, a special role is a player, and any other id is a created monster. Run also moves the
 * start angle onto the near side of the target. Each read of CanInterrupt then moves the rotation
 * one step and reports whether it has arrived. If no transform was found, the action counts as
 * done at once.
 */
using System;
using UnityEngine;
using com.game;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    public class DirectionAction : BaseAction
    {
        private string createId;
        private int dir;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;

        public DirectionAction()
        {
        }

        public override bool CanInterrupt
        {
            get
            {
                if (null == tf)
                {
                    return true;
                }
                // Moves the angle vector at most 15 units toward the target on each read. Example:
                // going from Y 0 to Y 90 takes six reads.
                curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15);
                tf.eulerAngles = curEulerAngles;

                float diff = curEulerAngles.y - eulerAngles.y;
                // Done once Y is within 0.1 of the target. Only Y is compared.
                if (-0.1 <= diff && diff <= 0.1)
                {
                    return true;
                }
                return false;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            // Applies a -45 offset and wraps negative results into 0 to 360. Example: dir 30
            // becomes -15, then 345. Values of 360 or more are left as they are.
            dir = Convert.ToInt32(node.GetValue("@dir")) - 45;
            while (dir < 0)
            {
                dir += 360;
            }
            eulerAngles = new Vector3(0, dir, 0);
        }

        public override void Run()
        {
            // Later calls do nothing once a transform has been resolved.
            if (null != tf)
            {
                return;
            }
            if ("-1" == createId)
            {
                tf = AppMap.Instance.me.Controller.transform;
            }
            else if ("-2" == createId)
            {
                // If there is no story pet, tf stays null and CanInterrupt returns true.
                if(AppMap.Instance.me.StroyPetDisplay == null) { return; }
                tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
            }
            else
            {
                ulong specialRole = StoryMode.Instance.GetSpecialRole(createId);
                if (specialRole > 0)
                {
                    PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(specialRole.ToString());
                    if (playerDisplay == null) return;
                    tf = playerDisplay.Controller.transform;
                }
                else
                {
                    CreateAction ca = StoryMode.Instance.GetCreateAction(createId);
                    tf = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                }
            }
            curEulerAngles = tf.eulerAngles;
            // Picks the shorter way round. Example: current 350, target 10. The difference is 340,
            // so current becomes -10 and the turn is 20 degrees through zero.
            if (Math.Abs(curEulerAngles.y - eulerAngles.y) > 180)
            {
                if (curEulerAngles.y > eulerAngles.y)
                {
                    curEulerAngles.y -= 360;
                }
                else
                {
                    curEulerAngles.y += 360;
                }
            }
        }
    }
}
