/*
 * Applies the timed effects of configured buffs and debuffs to a role, and the life-steal heal
 * after an attack. TriggerEvent reads the buff's valueArray as property id, mode and amount. When
 * mode is 1 it scales the amount, then routes by is_debuff and property to the add or reduce
 * helpers. HP changes go to the role's vo and show floating text or HUD numbers. When
 * MapParser.Instance.NeedSyn is set, they are also reported through BuffControl.BuffUpdateHpMp for
 * the local player or a pet it owns. MP changes always apply to MeVo.instance.
 */
using System.Linq;
using com.game;
using com.game.vo;
using com.game.module.test;
using com.game.consts;
using com.u3d.bases.consts;
using com.game.data;
using UnityEngine;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.map;
using com.game.module.fight.arpg;
using com.game.module.fight.vo;
using com.game.utils;
using com.game.Public.Hud;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Buff
{
    /// <summary>
    /// Shared through Singleton&lt;BuffEffect&gt; and holds no state of its own, so each result
    /// depends on the vo passed in and on the global MeVo, AppMap and MapParser instances.
    /// </summary>
    public class BuffEffect : Singleton<BuffEffect>
    {
        /// <summary>
        /// Does nothing until the local player's display exists, and skips buffs whose type is
        /// state-begin or state-end.
        /// </summary>
        public void TriggerEvent(BuffData buff, BaseRoleVo roleVo, ActionDisplay actionDisplay)
        {
            if (AppMap.Instance.me == null)
                return;
            if (buff.type == BuffConst.BuffEffectStateBegin || buff.type == BuffConst.BuffEffectStateEnd)
                return;
            SysBuffVo BuffVo = buff.buffVo;
            int[] _valueArray = BuffVo.valueArray;
            // Both handlers read indexes 0 to 2, so configs with three or fewer values are
            // ignored.
            if (_valueArray.Count() > 2)
            {
                if (BuffVo.is_debuff)
                {
                    TriggerDebuffEvent(roleVo, actionDisplay, _valueArray, buff);
                }
                else
                {
                    TriggerBuffEvent(roleVo, actionDisplay, _valueArray, buff);
                }
            }
        }
        private void TriggerBuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, BuffData buff)
        {
            // valueArray[0] is the property id, valueArray[1] the mode and valueArray[2] the
            // amount.
            ulong panelType = (ulong)valueArray[2];
            int prop = valueArray[0];

            // Mode 1 treats the amount as parts per ten thousand of the role's value for that
            // property; e.g. attribute 5000 and amount 2000 give 5000 / 10000 * 2000 = 1000, and
            // the float result is truncated back to ulong.
            if (valueArray[1] == 1)
            {
                ulong allTypeValue = VoUtils.GetAttrValueById(roleVo,prop);
                panelType = (ulong)(allTypeValue / 10000f * panelType);
            }
            // Only hp, mp and att have an effect; any other property id is ignored.
            switch ((PropertyConst)prop)
            {
                case PropertyConst.hp:
                    AddHp(actionDisplay, roleVo, buff.id, panelType);
                    break;
                case PropertyConst.mp:
                    AddMp(buff.id, (uint)panelType);
                    break;
                case PropertyConst.att:
                    AddAtk(actionDisplay, roleVo,buff.id, panelType);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Computes the value the same way as TriggerBuffEvent, but only hp and mp are handled for
        /// debuffs.
        /// </summary>
        private void TriggerDebuffEvent(BaseRoleVo roleVo, ActionDisplay actionDisplay, int[] valueArray, BuffData buff)
        {
            ulong panelType = (ulong)valueArray[2];
            int prop = valueArray[0];
            if (valueArray[1] == 1)
            {
                ulong allTypeValue = VoUtils.GetAttrValueById(roleVo, prop);
                panelType = (ulong)(allTypeValue / 10000f * panelType);
            }
            switch ((PropertyConst)prop)
            {
                case PropertyConst.hp:
                    if (roleVo.Id == MeVo.instance.Id)
                    {
                        ReduceHpMe(roleVo, buff.id, panelType);
                    }
                    else
                    {
                        ReduceHpOther(roleVo, actionDisplay, buff.id, panelType);
                    }
                    break;
                case PropertyConst.mp:
                    ReduceMp(buff.id, (uint)panelType);
                    break;
                default:
                    break;
            }
        }
        //自己加血
        private void AddHp(ActionDisplay actionDisplay, BaseRoleVo roleVo, uint buff_id, ulong value)
        {
            // A dead role gets no heal. The amount is clamped to the missing HP: a role at 900 of
            // 1000 healed for 300 gains only 100, and a role at full HP gains nothing and shows no
            // text.
            if (roleVo.CurHp <= 0)
                return;
            value = System.Math.Min(value, roleVo.Hp - roleVo.CurHp);
            if (value <= 0)
            {
                return;
            }

            roleVo.CurHp += value;
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.HP, value.ToString(), HeadTextConst.Style_Default, HeadTextConst.Size_Default, HeadTextConst.Life_Default, Global.FlyHeight, HeadTextConst.Grade_Default, false, false, 0, false);

            // Only the local player and pets whose master is the local player are reported; this
            // heal passes code 1, while the reduce paths pass 2.
            if (MapParser.Instance.NeedSyn)
            {
                if (MeVo.instance == roleVo)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(BuffConst.Target_Type_Me, 0, 1, value);

                }
                else if (roleVo.Type == ObjConst.TRUMP && ((TrumpVo)roleVo).MasterVo == MeVo.instance)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(BuffConst.Target_Type_UnMe, (uint)roleVo.Id, 1, value);

                }


            }
        }

        /// <summary>
        /// Only shows the value as floating text; no attack value is changed here.
        /// </summary>
        private void AddAtk(ActionDisplay actionDisplay, BaseRoleVo roleVo,uint buff_id, ulong value)
        {
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.Attr, value.ToString(), HeadTextConst.Style_Default, HeadTextConst.Size_Default, HeadTextConst.Life_Default, Global.FlyHeight, HeadTextConst.Grade_Default, false, false, 0, false);
        }
        //自己扣血        
        private void ReduceHpMe(BaseRoleVo roleVo, uint buff_id, ulong value)
        {
            // Works on MeVo.instance regardless of roleVo; the loss is clamped to current HP, so
            // 200 damage at 150 HP takes 150 and CurHp stops at zero.
            value = System.Math.Min(value, MeVo.instance.CurHp);
            if (value <= 0)
            {
                return;
            }
            MeVo.instance.CurHp -= value;

            // Reaching zero queues a death action on the local player's attack controller.
            if (MeVo.instance.CurHp <= 0)
            {
                ActionVo actionVo = new ActionVo();
                actionVo.ActionType = "death";
                MeVo.instance.Controller.AttackController.AddAttackList(actionVo, true);
            }
            MeVo.instance.Controller.AiController.AddHudView(false,false,false, (long)value, MeVo.instance.CurHp, Color.yellow,false,false);

            if (MapParser.Instance.NeedSyn)
            {
                Singleton<BuffControl>.Instance.BuffUpdateHpMp(BuffConst.Target_Type_Me, 0, 2, value);
            }
        }

        //其他扣血    
        private void ReduceHpOther(BaseRoleVo roleVo, ActionDisplay actionDisplay, uint buff_id, ulong value)
        {

            // Buff 100004 deals half damage to monsters whose MonsterVO.quality is 3; integer
            // division turns 901 into 450.
            if (roleVo.Type == ObjConst.MONSTER && buff_id == 100004 && (roleVo as MonsterVo).MonsterVO.quality == 3)
            {
                value = value / 2;
            }
            value = System.Math.Min(value, roleVo.CurHp);
            // When syncing, a target left at 1 HP takes no further buff damage here.
            if (value <= 0 || (MapParser.Instance.NeedSyn && roleVo.CurHp == 1))
            {
                return;
            }
            // A lethal tick is resolved locally only when not syncing; with sync on, no death or
            // HUD text is produced here and only the pet report below runs.
            if ((roleVo.CurHp - value) <= 0)
            {
                if (!MapParser.Instance.NeedSyn)
                {
                    DamageCheck.Instance.OtherDead(roleVo, actionDisplay, MeVo.instance.Controller.SkillController.transform, roleVo.CurHp);
                    actionDisplay.Controller.AiController.AddHudView(false, false, false, (long)value, roleVo.CurHp, ColorConst.Blood,false,false);
                }
            }
            else
            {
                DamageCheck.Instance.OtherReduceHp(roleVo, actionDisplay, null, value, roleVo.CurHp);
                actionDisplay.Controller.AiController.AddHudView(false,false,false, (long)value, roleVo.CurHp, ColorConst.Blood, false, false);
            }

            if (MapParser.Instance.NeedSyn)
            {
                if (roleVo.Type == ObjConst.TRUMP && ((TrumpVo)roleVo).MasterVo == MeVo.instance)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(BuffConst.Target_Type_UnMe, (uint)roleVo.Id, 2, value);

                }

            }
        }



        //自己加魔法
        private void AddMp(uint buff_id, uint value)
        {
            // The gain is clamped to missing MP: at 80 of 100 MP, a gain of 50 adds 20.
            value = System.Math.Min(value, MeVo.instance.Mp - MeVo.instance.CurMp);
            if (value <= 0)
            {
                return;
            }
            MeVo.instance.CurMp += value;
        }
        //自己扣魔法
        private void ReduceMp(uint buff_id, uint value)
        {
            // The loss is clamped to current MP, so CurMp stops at zero.
            value = System.Math.Min(value, MeVo.instance.CurMp);
            if (value <= 0)
            {
                return;
            }
            MeVo.instance.CurMp -= value;
        }
        /// <summary>
        /// 攻击之后判断 吸血
        /// </summary>
        /// <param name="atk">攻击者</param>
        /// <param name="beAtk">被攻击者</param>
        /// <param name="cutHp">攻击伤害值</param>
        public void OnAttackOver(BaseRoleVo atk , BaseRoleVo beAtk, ulong cutHp) 
        {
            // BuffMode.CheckSpecialBuff sets the life-steal end time, level and rate when the buff
            // is applied; the window is measured on the real-time clock.
            if (atk.BuffSuckBloodEndTime >= Time.realtimeSinceStartup) //吸血时效有效
            {
            
                //吸血计算有上限， 暂定上限为   buff 等级 * 1000
                uint cut = (uint)(1000 * atk.BuffSuckBloodBuffLevel);

                // The heal is damage times rate, capped at 1000 per buff level and at least 1. For
                // example, 3000 damage at rate 0.1 and level 2 gives min(300, 2000) = 300. At rate
                // 0.0001, 5000 damage gives 0.5, which truncates to 0 and becomes 1.
                uint addhp = (uint)System.Math.Min((cutHp * atk.BuffSuckBloodRate), cut);
                if (addhp == 0)
                    addhp = 1;
                // CurHp never goes above Hp, but the floating text below shows the uncapped heal.
                if (atk.CurHp + addhp > atk.Hp)
                {
                    atk.CurHp = atk.Hp;
                }
                else
                {
                    atk.CurHp += addhp;
                }

                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(atk.Controller.Me as ActionDisplay, HeadInfoItemType.HP, "+" + addhp, HeadTextConst.Style_Default, HeadTextConst.Size_Default, HeadTextConst.Life_Default, Global.FlyHeight, HeadTextConst.Grade_Default, false, false, 0, false);
            }
        }
    }
}
