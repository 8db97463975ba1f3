/*
 * During the damage check, with chance spcArg[0], drains spcArg[1] mana from the defender. The
 * drain is clamped at zero. It then shows an MP label and, on maps needing sync, reports the drain
 * to the server.
 */
using System;
using com.game.data;
using UnityEngine;
using System.Reflection;
using com.game;
using com.game.module.fight.arpg;
using com.game.module.test;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillAddDelMPAction:GuardSkillBaseAction
	{
		public GuardSkillAddDelMPAction()
		{
		}

        public override void OnAttackDamageCheck(GuardSkillDamageCheckVO checkVO)
        {
            if (!CheckRate(skillVO.spcArg[0]))
            {
                return;
            }
            
            UInt32 effNum = (UInt32)skillVO.spcArg[1];
            // A drain amount of 0 skips the drain, the label and the sync.
            if (effNum > 0)
            {
                // Clamps instead of subtracting past zero. Example: CurMp 30 with effNum 50 leaves
                // 0.
                if (checkVO.der.CurMp < effNum)
                {
                    checkVO.der.CurMp = 0;
                }
                else
                {
                    checkVO.der.CurMp -= effNum;
                }
                Debug.Log("精灵技能14少敌方n2点法力值：" + skillVO.spcArg[1]);

                ShowEffect(effNum);

                if (NeedSyn)
                {
                    // Sends the configured drain amount, not the amount actually removed, and
                    // narrows it to UInt16.
                    Singleton<Com.Game.Module.Role.SkillMode>.Instance.SendChangeOtherMp(checkVO.der.Id, (UInt16)effNum);
                }
            }
        }
	    public override void ShowEffect(object parm)
        {
            UInt32 effNum = (UInt32)parm;
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.MP, LanguageManager.GetWord("GuardSkillAddDelMPAction_100") + effNum.ToString());
        }
	}
}
