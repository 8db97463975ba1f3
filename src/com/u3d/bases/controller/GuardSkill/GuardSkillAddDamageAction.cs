/*
 * Raises the pending damage by spcArg[0] ten-thousandths of itself on every check, with no rate
 * roll and no map check.
 */
using System;
using com.game.data;
using UnityEngine;
using com.game;
using com.game.module.fight.arpg;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillAddDamageAction:GuardSkillBaseAction
	{
		public GuardSkillAddDamageAction()
		{
		}

        public override void OnAttackDamageCheck(GuardSkillDamageCheckVO checkVO)
        {
            Debug.Log("精灵技能24伤害增加：" + checkVO.damageVal + ":" + skillVO.spcArg[0]);
            UInt32 effNum = (UInt32)(checkVO.damageVal * skillVO.spcArg[0] /10000);
            // Example: damage 2000 with spcArg[0] 1500 gives 2000 * 1500 / 10000f = 300, so damage
            // becomes 2300. The bonus is truncated to Int32.
            checkVO.damageVal += (Int32)(checkVO.damageVal * skillVO.spcArg[0] / 10000f);
        }

        public override void ShowEffect(object parm)
        {
            // The unboxing cast requires a UInt32 argument.
            UInt32 effNum = (UInt32)parm;
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            if (me == null || me.GoBase == null || me.BoxCollider == null)
            {
                return;
            }

            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.Thorns, LanguageManager.GetWord("GuardSkillAddDamageAction_100") + effNum.ToString());
        }
	}
}
