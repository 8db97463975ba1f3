/*
 * During the damage check, adds a share of the defender's Hp to the pending damage. It is skipped
 * in map type 4, in map type 5 subtype 4, and in map type 6 subtypes 1 to 3. When it runs, it
 * rolls against spcArg[0], and spcArg[1] gives the share in ten-thousandths.
 */
using System;
using com.game.data;
using UnityEngine;
using com.game;
using com.game.module.fight.arpg;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillAddAttackBruiseAction:GuardSkillBaseAction
	{
		public GuardSkillAddAttackBruiseAction()
		{
		}
        public override void OnAttackDamageCheck(GuardSkillDamageCheckVO checkVO)
        {
            if ((MapParser.Instance.MapVo.type == 4) || (MapParser.Instance.MapVo.type == 5 && MapParser.Instance.MapVo.subtype == 4) || (MapParser.Instance.MapVo.type == 6 && (MapParser.Instance.MapVo.subtype == 1 || MapParser.Instance.MapVo.subtype == 2 || MapParser.Instance.MapVo.subtype == 3)))
            {
                return;//秘境&挑战boss&试炼不触发
            }
            if (!CheckRate(skillVO.spcArg[0]))
            {
                return;
            }
            Debug.Log("精灵技能25目标流失："+checkVO.damageVal +":"+ skillVO.spcArg[1]);
            // Computed in float and truncated. Example: Hp 20000 with spcArg[1] 500 gives 20000 *
            // 500 / 10000 = 1000 extra damage.
            UInt64 addVal = (UInt64)(checkVO.der.Hp*1f* skillVO.spcArg[1]/10000);

            checkVO.damageVal += (Int64)addVal;
            ShowEffect(addVal);
        }

        public override void ShowEffect(object parm)
        {
            // Expects a boxed UInt64, matching what OnAttackDamageCheck passes.
            UInt64 effNum = (UInt64)parm;
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            if (me == null || me.GoBase == null || me.BoxCollider == null)
            {
                return;
            }

            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.Thorns, LanguageManager.GetWord("GuardSkillAddAttackBruiseAction_100") + effNum.ToString());
        }
	}
}
