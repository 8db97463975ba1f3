/*
 * On each finished attack, this passive first checks that neither its own nor the common cooldown
 * is running. It then rolls spcArg[0]. On success it starts both cooldowns and has BuffMode apply
 * the buff given by buff_id[0] and buff_id[1] to the enemy, with the attacker as source.
 */
using UnityEngine;
using com.game.Public.core;
using com.u3d.bases.display;
using com.game.Public.core;
using Com.Game.Module.Buff;
using com.game.module.test;

namespace com.u3d.bases.controller.passiveSkill
{
    /*普攻增加buff的被动技能*/

    public class PassiveSkillAddBuffAction:PassiveSkillBaseAction
    {
        public PassiveSkillAddBuffAction()
        {
            
        }
        
        public override void OnAttackOver(BaseDisplay attacker, BaseDisplay enemy, ulong cutHp, Damage damage)
        {
            if(IsCD)
            {
                return;
            }

            if(!CheckRate(skillVO.spcArg[0],damage))
            {
                return;
            }

            // Cooldowns start only after a successful roll, so a failed roll leaves the skill
            // ready for the next hit.
            StartCD();

            Singleton<BuffMode>.Instance.AddBuff((uint)skillVO.buff_id[0],(uint)skillVO.buff_id[1],(ActionDisplay)enemy,NeedSyn,attacker);
            
        }

    }
}
