using UnityEngine;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.module.fight.vo;
using com.u3d.bases.display;
using com.u3d.bases.controller;
using Com.Game.Module.Buff;
using PCustomDataType;

namespace com.game.module.fight.arpg
{
    /// <summary>
    /// Hit and skill-coverage checks. Skill table lengths (cover_width, cover_height, mon_spacing,
    /// bullet distances) are in thousandths of a map unit.
    /// </summary>
    public class DamageCheck : Singleton<DamageCheck>
    {
        /// <summary>
        /// Whether the enemy lies in the skill's area from the caster. With onlyReach the facing is
        /// ignored (the skill could hit after turning); otherwise the enemy must be inside the
        /// rectangle (cover_width wide, reach long) in front of the caster.
        /// </summary>
        public bool IsSkillCovered(Damage damage, Transform caster, ActionDisplay enemy, bool onlyReach = false, bool unusedA = false, bool unusedB = false)
        {
            if (damage == null || damage.skillVo == null || caster == null || enemy == null || enemy.Controller == null)
            {
                return false;
            }
            float reach = damage.skillVo.cover_height * 0.001f;
            if (damage.actionVo != null && damage.actionVo.IsBullet)
            {
                reach = damage.actionVo.BulletTravelDistance * 0.001f;
            }
            Vector3 offset = enemy.Controller.transform.position - caster.position;
            offset.y = 0;
            if (onlyReach)
            {
                return offset.sqrMagnitude <= reach * reach;
            }
            Vector3 forward = caster.forward;
            forward.y = 0;
            forward = forward.normalized;
            Vector3 right = new Vector3(forward.z, 0, -forward.x);
            float along = Vector3.Dot(offset, forward);
            float side = Vector3.Dot(offset, right);
            return along >= 0 && along <= reach && Mathf.Abs(side) <= damage.skillVo.cover_width * 0.001f / 2;
        }

        /// <summary>Turns the caster to face the enemy on the ground plane.</summary>
        public void LookAt(Transform caster, ActionDisplay enemy)
        {
            if (caster == null || enemy == null || enemy.Controller == null) return;
            Vector3 target = enemy.Controller.transform.position;
            target.y = caster.position.y;
            caster.LookAt(target);
        }

        /// <summary>
        /// Whether the point lies within radius (thousandths) of the caster and within halfAngle
        /// degrees either side of its facing.
        /// </summary>
        public bool IsPointInCircularSector(Transform caster, float radius, float halfAngle, Vector3 point)
        {
            Vector3 offset = point - caster.position;
            offset.y = 0;
            float r = radius * 0.001f;
            if (offset.sqrMagnitude > r * r) return false;
            if (offset.sqrMagnitude == 0) return true;
            Vector3 forward = caster.forward;
            forward.y = 0;
            float cos = Vector3.Dot(offset.normalized, forward.normalized);
            return cos >= Mathf.Cos(halfAngle * Mathf.Deg2Rad);
        }

        /// <summary>Applies the skill's buff to display when the skill's buff_target is target.</summary>
        public void DoSkillBuff(SysSkillBaseVo skillVo, ActionDisplay display, bool needSyn, int target, BaseDisplay attacker)
        {
            if (skillVo == null || display == null || skillVo.buff_target != target || skillVo.buff_id == null || skillVo.buff_id.Length < 2)
            {
                return;
            }
            Singleton<BuffMode>.Instance.AddBuff((uint)skillVo.buff_id[0], (uint)skillVo.buff_id[1], display, needSyn, attacker, (uint)skillVo.id);
        }

        /// <summary>The hurt record sent to the server for damage dealt by attacker to vo.</summary>
        public PHurt GetSkillPDamage(BaseRoleVo vo, ActionDisplay attacker, ulong hurt, uint skillId = 0, byte missTimes = 0)
        {
            PHurt pHurt = new PHurt();
            pHurt.id = vo.Id;
            pHurt.type = (byte)vo.Type;
            pHurt.hurt = hurt;
            if (attacker != null && attacker.GetVo() != null)
            {
                pHurt.actorType = (byte)attacker.GetVo().Type;
                pHurt.actorId = attacker.GetVo().Id;
            }
            pHurt.skillId = skillId;
            pHurt.missTimes = missTimes;
            return pHurt;
        }

        /// <summary>A hit that kills another role: its HP drops to 0 and death is queued.</summary>
        public void OtherDead(BaseRoleVo vo, ActionDisplay display, Transform attacker, ulong curHp)
        {
            vo.CurHp = 0;
            ActionVo actionVo = new ActionVo();
            actionVo.ActionType = "death";
            display.Controller.AttackController.AddAttackList(actionVo, true);
        }

        /// <summary>A non-lethal hit on another role: curHp loses value and the hit shows.</summary>
        public void OtherReduceHp(BaseRoleVo vo, ActionDisplay display, Transform attacker, ulong value, ulong curHp)
        {
            vo.CurHp = curHp > value ? curHp - value : 0;
            display.StartShowModelBeAttackedEffect();
        }
    }
}
