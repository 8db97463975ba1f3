/*
 * Makes a display use a skill or enter an action state, then finishes after a delay. Run resolves
 * the display from the id: -1 is the local player, -2 is the story pet, a special role is a
 * player, and any other id is a created monster. Each path first forces "idel", then either asks
 * the SkillController for a skill or passes the number straight to the action controller as a
 * state. The skill id comes from a fixed table. Finish is then scheduled through vp_Timer, and
 * CanInterrupt returns the finished flag.
 */
using System;
using UnityEngine;
using com.game;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.net.debug;

namespace Com.Game.Module.Story
{
    public class SpellAction : BaseAction
    {
        protected string createId;
        protected int skill;
        protected bool repeat;
        protected float delay;

        public SpellAction()
        {
        }

        public override bool CanInterrupt
        {
            get
            {
                return finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            createId = node.GetValue("@id");
            skill = Convert.ToInt32(node.GetValue("@skill"));
            // Convert.ToBoolean returns false for a missing attribute and throws on text other
            // than true or false.
            repeat = Convert.ToBoolean(node.GetValue("@repeat"));
            delay = Convert.ToSingle(node.GetValue("@delay"));
        }

        /// <summary>
        /// Turns a number into a SkillController skill id by table lookup. Example: 2 gives 8 and
        /// 17 gives 7. An index outside 0 to 18 throws.
        /// </summary>
        private int GetSkillId(int skill)
        {
            int[] skills = new int[19] { 0, 1, 8, 0, 1, 2, 3, 4, 5, 6, 10, 11, 12, 13, 14, 15, 16, 7, 18 };
            return skills[skill];
        }

        /// <summary>
        /// Pet table: 3, 4, 5 and 6 give 0, 1, 2 and 3. Run calls it only for 3 to 6.
        /// </summary>
        private int GetPetSkillId(int skill)
        {
            int[] skills = new int[7] { 0, 0, 0, 0, 1, 2, 3 };
            return skills[skill];
        }

        public override void Run()
        {
            if ("-1" == createId)
            {
                AppMap.Instance.me.Controller.ACTControler.SetImmediately("idel");

                // For the player, only 2 to 9 and 17 go through the skill table. Other numbers are
                // set directly as action states.
                if ((skill >= 2 && skill <= 9) || skill == 17)
                {
                    AppMap.Instance.me.Controller.SkillController.RequestUseSkill(GetSkillId(skill));
                }
                else
                {
                    AppMap.Instance.me.Controller.ACTControler.SetState(skill);
                    // State 11 on the local player also calls StatisLog.MeStoryDead.
                    if (skill == 11)
                    {
                        StatisLog.MeStoryDead();
                    }
                }
            }
            else if ("-2" == createId)
            {
                // Without a story pet, Run returns before the Finish timer below is scheduled.
                if(AppMap.Instance.me.StroyPetDisplay == null) { return; }
                AppMap.Instance.me.StroyPetDisplay.Controller.ACTControler.SetImmediately("idel");

                if (skill >= 3 && skill <= 6)
                {
                    AppMap.Instance.me.StroyPetDisplay.Controller.SkillController.RequestUseSkill(GetPetSkillId(skill));
                }
                else
                {
                    AppMap.Instance.me.StroyPetDisplay.Controller.ACTControler.SetState(skill);
                }
            }
            else
            {
                ulong specialRole = StoryMode.Instance.GetSpecialRole(createId);
                if(specialRole > 0)
                {
                    PlayerDisplay playerDisplay = AppMap.Instance.GetPlayer(specialRole.ToString());
                    // A missing player display also returns before the Finish timer is scheduled.
                    if (playerDisplay == null) return;
                    playerDisplay.Controller.ACTControler.SetImmediately("idel");
                    if ((skill >= 2 && skill <= 9) || skill == 17)
                    {
                        playerDisplay.Controller.SkillController.RequestUseSkill(GetSkillId(skill));
                    }
                    else
                    {
                        playerDisplay.Controller.ACTControler.SetState(skill);
                    }
                }
                else
                {
                    CreateAction ca = StoryMode.Instance.GetCreateAction(createId);
                    MonsterDisplay md = AppMap.Instance.GetMonster(ca.MonsterId);
                    md.Controller.ACTControler.SetImmediately("idel");
                    // A created display uses a skill only when ca.IsMonster is set and the number
                    // is 3 to 5. Otherwise the number is applied as a state.
                    if (ca.IsMonster && skill >= 3 && skill <= 5)
                    {
                        md.Controller.SkillController.RequestUseSkill(GetSkillId(skill));
                    }
                    else
                    {
                        md.Controller.ACTControler.SetState(skill);
                    }
                }
            }
            // A delay of zero or less falls back to 0.5 seconds. A missing delay attribute
            // converts to 0, so it also takes the fallback.
            if (delay > 0)
            {
                vp_Timer.In(delay, Finish, 1, 0, null);
            }
            else
            {
                vp_Timer.In(0.5f, Finish, 1, 0, null);
            }
        }
    }
}
