/*
 * After a hit lands, may put a buff on the enemy. In map type 6 against type 400 enemies, and in
 * map type 4 against type 300 enemies, it does nothing. Otherwise it rolls against buff_condition.
 * On success it adds the buff named by buff_id[0] and buff_id[1] to the enemy and shows a head
 * label over the controller's own display.
 */
using System;
using com.game.data;
using UnityEngine;
using System.Reflection;
using com.game;
using com.game.module.test;

namespace com.u3d.bases.controller.GuardSkill
{
	public class GuardSkillAddAstheniaAction:GuardSkillBaseAction
	{
		public GuardSkillAddAstheniaAction()
		{
		}

        public override void OnAttackOver(com.u3d.bases.display.BaseDisplay attacker, com.u3d.bases.display.BaseDisplay enemy, UInt64 cutHp)
        {
            if ((MapParser.Instance.MapVo.type == 6 && enemy.GetVo().Type == 400) || (MapParser.Instance.MapVo.type == 4 && enemy.GetVo().Type == 300))
            {
                return;
            }
            if (!CheckRate(skillVO.buff_condition))
            {
                return;
            }

            com.game.vo.BaseRoleVo der = enemy.GetVo() as com.game.vo.BaseRoleVo;
            if (der != null)
            {
                // Passes NeedSyn and the attacker through to the buff module along with the two
                // buff ids.
                Singleton<Com.Game.Module.Buff.BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0], (uint)skillVO.buff_id[1], (com.u3d.bases.display.ActionDisplay)enemy, NeedSyn, attacker);
                ShowEffect(null);
                Debug.Log("精灵技能39虚弱");
            }
        }

        public override void ShowEffect(object parm)
        {
            
            // The parameter is ignored; the label is skipped when the display, its GoBase or its
            // collider is missing.
            com.u3d.bases.display.ActionDisplay me = controller.baseControler.Me as com.u3d.bases.display.ActionDisplay;
            if (me == null || me.GoBase == null || me.BoxCollider == null)
            {
                return;
            }

            com.game.Public.Hud.HeadInfoItemManager.Instance.ShowHeadInfoByTarget(me, com.game.Public.Hud.HeadInfoItemType.Thorns, LanguageManager.GetWord("GuardSkillAddAstheniaAction_100"));
        }
	}
}
