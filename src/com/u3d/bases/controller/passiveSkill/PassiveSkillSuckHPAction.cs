/*
 * Heals the owning player by a share of the damage just dealt, gated by a rate roll. It shows the
 * amount above the owner's head and, on synced maps, sends it for the local player.
 */
using System;
using UnityEngine;
using com.game.Public.core;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.Public.Hud;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;

namespace com.u3d.bases.controller.passiveSkill
{
    /*吸血被动技能*/
    public class PassiveSkillSuckHPAction:PassiveSkillBaseAction
    {
        public PassiveSkillSuckHPAction()
        {

        }

        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage)
        {
            if (controller == null || controller.Me == null)
                return;
            if(!CheckRate(skillVO.spcArg[0],damage))
            {
                return;
            }



            // For example, cutHp 5000 and spcArg[1] 1500 give 750; a cap spcArg[2] of 500 lowers
            // this to 500. A result of 0 is raised to 1.
            ulong m = (ulong)(cutHp * 1f * skillVO.spcArg[1] / 10000f);
            if (skillVO.spcArg[2] > 0)
            {
                m = Math.Min(m, (ulong)skillVO.spcArg[2]);
            }

            if(m == 0)
            {
                m = 1;
            }


            PlayerVo vo = controller.baseControler.Me.GetMeVoByType<PlayerVo>();
            // Clamps so CurHp never goes above Hp.
            if(vo.CurHp + m > vo.Hp)
            {
                vo.CurHp = vo.Hp;
            }
            else
            {
                vo.CurHp += m;
            }

            ShowEffect(m);

            // Sends the amount only when the map needs sync and the attacker is a MeDisplay.
            if(NeedSyn && attacker is MeDisplay)
            {
                Singleton<SkillMode>.Instance.SendAbsorbHp(vo.Id, (byte)controller.Me.GetSkillSynType(), m);
            }
        }

        public override void ShowEffect(object parm)
        {
            ulong val = (ulong)parm;

            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(controller.Me, HeadInfoItemType.HP, "+"+ val);

        }
    }
}
