/*
 * Hurts the enemy by a share of cutHp when a reflect event fires. The same map and enemy-type
 * exclusions as the weaken skill apply, and the effect rolls against spcArg[0]. spcArg[1] gives
 * the share in ten-thousandths of cutHp. It never takes the enemy below 1 HP. It shows the amount
 * and, when sync is needed, sends one hurt record to the server.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using System.Reflection;
using com.game;
using com.game.module.fight.arpg;
using com.game.module.test;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillAddThornsAction:GuardSkillBaseAction
	{
		public GuardSkillAddThornsAction()
		{

		}

        public override void OnReflectHurt(com.u3d.bases.display.BaseDisplay attacker, com.u3d.bases.display.BaseDisplay enemy, UInt64 cutHp)
        {
            if ((MapParser.Instance.MapVo.type == 6 && enemy.GetVo().Type == 400) || (MapParser.Instance.MapVo.type == 4 && enemy.GetVo().Type == 300))
            {
                return;
            }

            com.game.vo.BaseRoleVo der = enemy.GetVo() as com.game.vo.BaseRoleVo;
            if (der != null)
            {
                if (!CheckRate(skillVO.spcArg[0]))
                {
                    return;
                }
                // Enemies at 1 HP or less are skipped, so this effect can never kill.
                if (der.CurHp <= 1)
                {
                    return;
                }
                // Example: cutHp 3000 with spcArg[1] 2000 gives 600.
                UInt64 addVal = (UInt64)(cutHp * 1f * skillVO.spcArg[1] / 10000);
                UInt64 dealt = addVal;
                // Clamp example: CurHp 400 with addVal 600 gives dealt 399 and leaves CurHp at 1.
                if (der.CurHp <= addVal)
                {
                    dealt = der.CurHp - 1;
                    der.CurHp = 1;
                }
                else
                {
                    der.CurHp -= addVal;
                }
                // The label shows addVal, the unclamped amount, while dealt is what goes to the
                // server.
                ShowEffect(addVal);
                Debug.Log("精灵技能23反射伤害：" +addVal+":"+ skillVO.spcArg[0]);

                //发送sl
                if (NeedSyn)
                {
                    // The server is sent the HP actually removed locally.
                    PCustomDataType.PHurt hurt = DamageCheck.Instance.GetSkillPDamage(enemy.GetVo() as com.game.vo.BaseRoleVo,
                        attacker as com.u3d.bases.display.ActionDisplay, dealt, 0, 0);
                    hurt.hurtType = 1;
                    // The hurt is wrapped in a one-item list because the send call takes a list.
                    List<PCustomDataType.PHurt> lists = new List<PCustomDataType.PHurt>();
                    lists.Add(hurt);
                    Singleton<Com.Game.Module.Role.SkillMode>.Instance.SendHeroSkillDamageList(lists);
                }
            }
        }
        public override void ShowEffect(object parm)
        {
            UInt64 effNum = (UInt64)parm;
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            if (me == null || me.GoBase == null || me.BoxCollider == null)
            {
                return;
            }

            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.Thorns, LanguageManager.GetWord("GuardSkillAddThornsAction_100") + effNum.ToString());
        }
	}
}
