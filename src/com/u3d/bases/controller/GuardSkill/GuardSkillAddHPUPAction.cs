/*
 * Heals the owner over time. When it is off cooldown and the owner is alive but not at full HP, it
 * restores a fixed amount or a share of max Hp, capped at Hp. It then starts the cooldown, shows
 * the heal and, on maps needing sync, reports it to the server. It runs only through Loop, which
 * the controller calls only for skills with a positive cd.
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
	public class GuardSkillAddHPUPAction:GuardSkillBaseAction
	{
		public GuardSkillAddHPUPAction()
		{
		}

        public override void Update()
        {
            if (isCD)
            {
                return;
            }

            if (controller == null || controller.baseControler == null)
            {
                return;
            }

            com.game.vo.BaseRoleVo me = controller.baseControler.Me.GetMeVoByType<com.game.vo.BaseRoleVo>();

            // At 0 HP or full HP no cooldown is started, so the check repeats every frame until
            // healing is possible.
            if (me.CurHp == 0 || me.CurHp == me.Hp)
            {
                return;
            }
            float addVal = 0;
            // spcArg[1] selects the mode: 0 means spcArg[2] is a flat amount, and anything else
            // means spcArg[2] is in ten-thousandths of Hp.
            if (skillVO.spcArg[1] == 0)
            {//回复固定值
                addVal = skillVO.spcArg[2];
            }
            else
            {
                // Example: Hp 8000 with spcArg[2] 250 gives 8000 * 250 / 10000 = 200.
                addVal = (float)me.Hp * skillVO.spcArg[2]/10000;
            }
            UInt64 effNum = (UInt64)addVal;
            if (me.CurHp + effNum < me.Hp)
            {
                me.CurHp += effNum;
            }
            else
            {
                // effNum is reduced to the HP actually restored, so the label and the sync match.
                // Example: CurHp 7900, Hp 8000 and 200 rolled gives effNum 100 and CurHp 8000.
                effNum = me.Hp - me.CurHp;
                me.CurHp = me.Hp;
            }
            StartCD();
            ShowEffect(effNum);
            Debug.Log("精灵技能18持续恢复生命：" + effNum);
            if (NeedSyn)
            {
                Singleton<Com.Game.Module.Role.SkillMode>.Instance.SendAbsorbHp(me.Id, 2, effNum);
            }
        }
        public override void ShowEffect(object parm)
        {
            UInt64 effNum = (UInt64)parm;
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.HP, effNum.ToString());
        }
	}
}
