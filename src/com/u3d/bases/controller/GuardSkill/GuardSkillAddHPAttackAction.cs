/*
 * Raises the pending damage by a factor that grows as the attacker loses HP. The missing fraction
 * of HP is divided by spcArg[0] and multiplied by spcArg[1], and that factor is applied to the
 * damage.
 */
using System;
using com.game.data;
using UnityEngine;
using com.game;
using com.game.module.fight.arpg;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillAddHPAttackAction:GuardSkillBaseAction
	{
		public GuardSkillAddHPAttackAction()
		{
		}

        public override void OnAttackDamageCheck(GuardSkillDamageCheckVO checkVO)
        {
            float curRate = 1-(float)checkVO.aer.CurHp / checkVO.aer.Hp;
            // Example: CurHp 6000 of Hp 10000 gives curRate 0.4. With spcArg[0] 100 and spcArg[1]
            // 10, val is 0.04, so damage 2000 gains 80 and becomes 2080.
            float val = curRate / skillVO.spcArg[0] * skillVO.spcArg[1];
            UInt32 effNum = (UInt32)(checkVO.damageVal * val);

            Debug.Log("精灵技能27生命值每减少增加伤害："+effNum);

            checkVO.damageVal += (Int32)effNum;
        }
        public override void ShowEffect(object parm)
        {
            UInt32 effNum = (UInt32)parm;
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            if (me == null || me.GoBase == null || me.BoxCollider == null)
            {
                return;
            }
            
            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.Thorns, LanguageManager.GetWord("GuardSkillAddHPAttackAction_100") + effNum.ToString());
        }

	}
}
