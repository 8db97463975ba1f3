/*
 * Turns one display to face another. Run resolves the source transform and the target transform
 * from their ids. It calls Transform.LookAt to get the goal Euler angles, then restores the
 * original rotation. CanInterrupt then rotates toward the goal step by step, in the same way as
 * DirectionAction. When source or target can't be found, tf is left null, so CanInterrupt returns
 * true at once.
 */
using System;
using UnityEngine;
using com.game;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    public class LookAtAction : BaseAction
    {
        private string createId;
        private string target;
        private Vector3 eulerAngles;
        private Vector3 curEulerAngles;
        private Transform tf;

        public LookAtAction()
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
                // Moves the angle vector at most 15 units per read, and finishes once Y is within
                // 0.1 of the goal.
                curEulerAngles = Vector3.MoveTowards(curEulerAngles, eulerAngles, 15);
                tf.eulerAngles = curEulerAngles;

                float diff = curEulerAngles.y - eulerAngles.y;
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
            target = node.GetValue("@target");
        }

        public override void Run()
        {
            // Once a source transform has been stored, later Run calls do nothing.
            if (null != tf)
            {
                return;
            }
            // When the local player is the source, the target can only be the story pet (-2) or a
            // created-action id. Special roles are not checked here.
            if ("-1" == createId)
            {
                tf = AppMap.Instance.me.Controller.transform;
                curEulerAngles = tf.eulerAngles;
                Transform toTransform;
                if ("-2" == target)
                {
                    // tf was already assigned above, so it is reset to null. This makes
                    // CanInterrupt return true and lets a later Run try again past the guard.
                    if(AppMap.Instance.me.StroyPetDisplay == null) { tf = null; return; }
                    toTransform = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                }
                else
                {
                    CreateAction ca = StoryMode.Instance.GetCreateAction(target);
                    toTransform = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                }
                // LookAt turns the transform at once. Reading eulerAngles and then restoring
                // curEulerAngles keeps the goal without snapping, so the turn happens gradually in
                // CanInterrupt.
                tf.LookAt(toTransform);
                eulerAngles = tf.eulerAngles;
                tf.eulerAngles = curEulerAngles;
            }
            else if ("-2" == createId)
            {
                if(AppMap.Instance.me.StroyPetDisplay == null) { return; }
                tf = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                curEulerAngles = tf.eulerAngles;
                Transform toTransform;
                if ("-1" == target)
                {
                    toTransform = AppMap.Instance.me.Controller.transform;
                }
                else
                {
                    CreateAction ca = StoryMode.Instance.GetCreateAction(target);
                    toTransform = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                }
                tf.LookAt(toTransform);
                eulerAngles = tf.eulerAngles;
                tf.eulerAngles = curEulerAngles;
            }
            else
            {
                // For any other source, a special role resolves to a player display, and otherwise
                // the id resolves to a created monster. If either lookup fails, Run returns with
                // tf still null.
                ulong specialRole = StoryMode.Instance.GetSpecialRole(createId);
                if(specialRole > 0)
                {
                    PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(specialRole.ToString());
                    if (playerDisplay == null) return;
                    tf = playerDisplay.Controller.transform;
                }
                else
                {
                    CreateAction ca = StoryMode.Instance.GetCreateAction(createId);
                    if (ca == null) return;
                    tf = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                }
                
                curEulerAngles = tf.eulerAngles;
                Transform toTransform;
                // For these sources the target can be the player, the story pet, a special-role
                // player or a created monster.
                if ("-1" == target)
                {
                    toTransform = AppMap.Instance.me.Controller.transform;
                }
                else if ("-2" == target)
                {
                    // Each failed target lookup clears tf, because tf was already set to the
                    // source above.
                    if(AppMap.Instance.me.StroyPetDisplay == null) { tf = null; return; }
                    toTransform = AppMap.Instance.me.StroyPetDisplay.Controller.transform;
                }
                else
                {
                    specialRole = StoryMode.Instance.GetSpecialRole(target);
                    if (specialRole > 0)
                    {
                        PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(specialRole.ToString());
                        if (playerDisplay == null) { tf = null; return; }
                        toTransform = playerDisplay.Controller.transform;
                    }
                    else
                    {
                        CreateAction ca = StoryMode.Instance.GetCreateAction(target);
                        if (ca == null) { tf = null; return; }
                        toTransform = AppMap.Instance.GetMonster(ca.MonsterId).Controller.transform;
                    }
                }
                tf.LookAt(toTransform);
                eulerAngles = tf.eulerAngles;
                tf.eulerAngles = curEulerAngles;
            }
            // Puts the start angle on the near side. Example: current 10, goal 300. The difference
            // is 290, so current becomes 370 and the turn passes through 360.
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
