/*
 * FightSpiritData holds one spirit's entry: ownership, state, and talent and skill records looked
 * up by id from BaseDataMgr. FightSpiritTalentSkillAtts applies a talent skill's special effect to
 * a PlayerVo, choosing the behaviour by talentSkill.spcID. Each hook reacts only to its own ID: 40
 * in AddTempAtt, 42 in OnHurt and OnRevive, 35 in DerDefense, and 41 in CheckBuff. Other IDs leave
 * state and inputs unchanged. AddTempAtt and RemoveTempAtt are a pair: the applied type and amount
 * are kept in fields so the same amount can be taken off later. AddAttrById maps a PropertyConst
 * value to the matching PlayerVo field.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Buff;
using com.game.module.test;
using com.u3d.bases.display;

namespace com.game.module.FightAwake
{
    class FightSpiritData
    {
        /// <summary>
        /// Key matched against both the server's fsId and the config record's id.
        /// </summary>
        public uint fsId;

        /// <summary>
        /// Set to true by the view only for entries the server reported.
        /// </summary>
        public bool hav;
        /// <summary>
        /// Read by the view as either 1 or "not 1" for the change button, and flipped by its
        /// request.
        /// </summary>
        public byte state;

        public SysSkillBaseVo talentSkill;

        /// <summary>
        /// Order follows the id list passed to UpdateSkill, so Skills[i] matches id i. The view
        /// reads indices 1 to 4.
        /// </summary>
        public List<SysSkillBaseVo> Skills = new List<SysSkillBaseVo>();
        
        public SysFightAwakeVo sysFightAwake;
        public FightSpiritData()
        {
            
        }

        public void UpdateTalent(uint talentId)
        {
            talentSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(talentId);
        }

        public void UpdateSkill(List<uint> skillIds)
        {
            // Clearing first makes each call replace the list instead of appending. The array
            // overload below does the same.
            Skills.Clear();

            foreach (uint skillId in skillIds)
            {
                SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                Skills.Add(skillBaseVo);
            }
        }

        public void UpdateSkill(uint[] skillIds)
        {
            Skills.Clear();

            foreach (uint skillId in skillIds)
            {
                SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                Skills.Add(skillBaseVo);

            }
        }
    }

    /// <summary>
    /// 神兵觉醒技能类
    /// </summary>
    class FightSpiritTalentSkillAtts
    {
        public const int FIGHT_CONST_JOBID = 10001;

        SysSkillBaseVo talentSkill;
        PlayerVo player;

        /// <summary>
        /// True while a bonus from AddTempAtt is applied and not yet removed.
        /// </summary>
        private bool isAdd = false;
        /// <summary>
        /// The type and amount actually applied, kept so RemoveTempAtt can reverse exactly that
        /// amount.
        /// </summary>
        private byte addType;
        private uint addValue;
        /// <summary>
        /// Latch that makes the spcID 42 effect fire only once until OnRevive clears it.
        /// </summary>
        private bool is42;

        public FightSpiritTalentSkillAtts(PlayerVo vo, uint talentSkillId)
        {
            player = vo;
            // The talent record is looked up once here; every hook branches on its spcID.
            talentSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(talentSkillId);
        }

        public void AddTempAtt()
        {
            // Any earlier bonus is removed before a new one is applied, so repeated calls do not
            // stack.
            if (isAdd)
            {
                RemoveTempAtt();
            }

            switch (talentSkill.spcID)
            {
                case 40:
                    addType = (byte)talentSkill.spcArg[0];
                    // The bonus scales with the fraction of missing HP. For example, Hp 1000,
                    // CurHp 400 and spcArg[1] 50 give (600 / 1000) * 50 = 30, and the uint cast
                    // drops any fraction.
                    addValue = (uint)(((float)(player.Hp - player.CurHp) / (float)player.Hp) * talentSkill.spcArg[1]);
                    AddAttrById(addType, addValue, true);
                    // Set only in the case 40 branch. For other IDs nothing is applied and isAdd
                    // stays false.
                    isAdd = true;
                    break;
            }
        }

        public void RemoveTempAtt()
        {
            // Does nothing when no bonus is applied, so calling it twice is harmless.
            if (!isAdd)
            {
                return;
            }

            // Subtracts the stored amount rather than recomputing it, so HP changes since
            // AddTempAtt do not affect the reversal.
            AddAttrById(addType, addValue, false);
            isAdd = false;
        }

        /// <summary>
        /// 增减属性
        /// </summary>
        private void AddAttrById(int type, uint value, bool isAdd)
        {
            // Without a player there is nothing to change.
            if (player == null)
            {
                return;
            }

            // Type values with no matching case are ignored. Every case adds when isAdd is true
            // and subtracts otherwise.
            switch ((PropertyConst)type)
            {
                case PropertyConst.hp:
                    if (isAdd)
                    {
                        player.Hp += value;
                    }
                    else
                    {
                        player.Hp -= value;
                    }
                    break;
                case PropertyConst.mp:
                    if (isAdd)
                    {
                        player.Mp += value;
                    }
                    else
                    {
                        player.Mp -= value;
                    }
                    break;
                case PropertyConst.att_p_min:
                    if (isAdd)
                    {
                        player.AttPMin += value;
                    }
                    else
                    {
                        player.AttPMin -= value;
                    }
                    break;
                case PropertyConst.att_p_max:
                    if (isAdd)
                    {
                        player.AttPMax += value;
                    }
                    else
                    {
                        player.AttPMax -= value;
                    }
                    break;
                case PropertyConst.att_m_min:
                    if (isAdd)
                    {
                        player.AttMMin += value;
                    }
                    else
                    {
                        player.AttMMin -= value;
                    }
                    break;
                case PropertyConst.att_m_max:
                    if (isAdd)
                    {
                        player.AttMMax += value;
                    }
                    else
                    {
                        player.AttMMax -= value;
                    }
                    break;
                case PropertyConst.luck:
                    if (isAdd)
                    {
                        player.Luck += value;
                    }
                    else
                    {
                        player.Luck -= value;
                    }
                    break;
                case PropertyConst.def_p:
                    if (isAdd)
                    {
                        player.DefP += value;
                    }
                    else
                    {
                        player.DefP -= value;
                    }
                    break;
                case PropertyConst.def_m:
                    if (isAdd)
                    {
                        player.DefM += value;
                    }
                    else
                    {
                        player.DefM -= value;
                    }
                    break;
                case PropertyConst.def_re:
                    if (isAdd)
                    {
                        player.DefRe += value;
                    }
                    else
                    {
                        player.DefRe -= value;
                    }
                    break;
                case PropertyConst.hit:
                    if (isAdd)
                    {
                        player.Hit += value;
                    }
                    else
                    {
                        player.Hit -= value;
                    }
                    break;
                case PropertyConst.dodge:
                    if (isAdd)
                    {
                        // Dodge is the one field here adjusted through an int cast; the others
                        // take the uint value directly.
                        player.Dodge += (int)value;
                    }
                    else
                    {
                        player.Dodge -= (int)value;
                    }
                    break;
                case PropertyConst.crit:
                    if (isAdd)
                    {
                        player.Crit += value;
                    }
                    else
                    {
                        player.Crit -= value;
                    }
                    break;
                case PropertyConst.flex:
                    if (isAdd)
                    {
                        player.Flex += value;
                    }
                    else
                    {
                        player.Flex -= value;
                    }
                    break;
                case PropertyConst.mp_burning:
                    if (isAdd)
                    {
                        player.MpBurn += value;
                    }
                    else
                    {
                        player.MpBurn -= value;
                    }
                    break;
                case PropertyConst.mp_feedback:
                    if (isAdd)
                    {
                        player.MpRecover += value;
                    }
                    else
                    {
                        player.MpRecover -= value;
                    }
                    break;
                case PropertyConst.def_ignore:
                    if (isAdd)
                    {
                        player.DefIgnore += value;
                    }
                    else
                    {
                        player.DefIgnore -= value;
                    }
                    break;
                case PropertyConst.cd_reduce_1:
                    if (isAdd)
                    {
                        player.Skill1CdRe += value;
                    }
                    else
                    {
                        player.Skill1CdRe -= value;
                    }
                    break;
                case PropertyConst.cd_reduce_2:
                    if (isAdd)
                    {
                        player.Skill2CdRe += value;
                    }
                    else
                    {
                        player.Skill2CdRe -= value;
                    }
                    break;
                case PropertyConst.cd_reduce_3:
                    if (isAdd)
                    {
                        player.Skill3CdRe += value;
                    }
                    else
                    {
                        player.Skill3CdRe -= value;
                    }
                    break;
                case PropertyConst.cd_reduce_4:
                    if (isAdd)
                    {
                        player.Skill4CdRe += value;
                    }
                    else
                    {
                        player.Skill4CdRe -= value;
                    }
                    break;
                case PropertyConst.revenge:
                    if (isAdd)
                    {
                        player.Revenge += value;
                    }
                    else
                    {
                        player.Revenge -= value;
                    }
                    break;
                case PropertyConst.combo:
                    if (isAdd)
                    {
                        player.Combo += value;
                    }
                    else
                    {
                        player.Combo -= value;
                    }
                    break;
                case PropertyConst.hurt_re_p:
                    if (isAdd)
                    {
                        player.HurtReP += value;
                    }
                    else
                    {
                        player.HurtReP -= value;
                    }
                    break;
                case PropertyConst.hurt_re_m:
                    if (isAdd)
                    {
                        player.HurtReM += value;
                    }
                    else
                    {
                        player.HurtReM -= value;
                    }
                    break;
                // Applies the same amount to both the P and M variants. The hurt_add case below
                // does the same for HurtAddPerP and HurtAddPerM.
                case PropertyConst.hurt_re:
                    if (isAdd)
                    {
                        player.HurtReP += value;
                        player.HurtReM += value;
                    }
                    else
                    {
                        player.HurtReP -= value;
                        player.HurtReM -= value;
                    }
                    break;
                case PropertyConst.hurt_add:
                    if (isAdd)
                    {
                        player.HurtAddPerP += value;
                        player.HurtAddPerM += value;
                    }
                    else
                    {
                        player.HurtAddPerP -= value;
                        player.HurtAddPerM -= value;
                    }
                    break;
                case PropertyConst.hurt_add_p:
                    if (isAdd)
                    {
                        player.HurtAddPerP += value;
                    }
                    else
                    {
                        player.HurtAddPerP -= value;
                    }
                    break;
                case PropertyConst.hurt_add_m:
                    if (isAdd)
                    {
                        player.HurtAddPerM += value;
                    }
                    else
                    {
                        player.HurtAddPerM -= value;
                    }
                    break;
                case PropertyConst.hurt_p:
                    if (isAdd)
                    {
                        player.HurtP += value;
                    }
                    else
                    {
                        player.HurtP -= value;
                    }
                    break;
                case PropertyConst.hurt_m:
                    if (isAdd)
                    {
                        player.HurtM += value;
                    }
                    else
                    {
                        player.HurtM -= value;
                    }
                    break;
                case PropertyConst.hurt:
                    if (isAdd)
                    {
                        player.Hurt += value;
                    }
                    else
                    {
                        player.Hurt -= value;
                    }
                    break;
                case PropertyConst.hurt_final:
                    if (isAdd)
                    {
                        player.HurtFinal += value;
                    }
                    else
                    {
                        player.HurtFinal -= value;
                    }
                    break;
                case PropertyConst.speed:
                    if (isAdd)
                    {
                        player.Speed += value;
                    }
                    else
                    {
                        player.Speed -= value;
                    }
                    break;
                case PropertyConst.att_speed:
                    if (isAdd)
                    {
                        player.AttSpeed += value;
                    }
                    else
                    {
                        player.AttSpeed -= value;
                    }
                    break;
                case PropertyConst.ratio_fire_wall:
                    if (isAdd)
                    {
                        player.RatioFireWall += value;
                    }
                    else
                    {
                        player.RatioFireWall -= value;
                    }
                    break;
                case PropertyConst.ratio_thunder:
                    if (isAdd)
                    {
                        player.RatioThunder += value;
                    }
                    else
                    {
                        player.RatioThunder -= value;
                    }
                    break;
                case PropertyConst.ratio_ice_frost:
                    if (isAdd)
                    {
                        player.RatioIceFrost += value;
                    }
                    else
                    {
                        player.RatioIceFrost -= value;
                    }
                    break;
                case PropertyConst.hurt_fire_wall:
                    if (isAdd)
                    {
                        player.HurtFireWall += value;
                    }
                    else
                    {
                        player.HurtFireWall -= value;
                    }
                    break;
                case PropertyConst.hurt_thunder:
                    if (isAdd)
                    {
                        player.HurtThunder += value;
                    }
                    else
                    {
                        player.HurtThunder -= value;
                    }
                    break;
                case PropertyConst.hurt_ice_frost:
                    if (isAdd)
                    {
                        player.HurtIceFrost += value;
                    }
                    else
                    {
                        player.HurtIceFrost -= value;
                    }
                    break;
                case PropertyConst.crit_hurt:
                    if (isAdd)
                    {
                        player.CritHurt += value;
                    }
                    else
                    {
                        player.CritHurt -= value;
                    }
                    break;
                case PropertyConst.def_vertigo:
                    if (isAdd)
                    {
                        player.DefVertigo += value;
                    }
                    else
                    {
                        player.DefVertigo -= value;
                    }
                    break;
                case PropertyConst.def_fire_wall:
                    if (isAdd)
                    {
                        player.DefFireWall += value;
                    }
                    else
                    {
                        player.DefFireWall -= value;
                    }
                    break;
                case PropertyConst.def_thunder:
                    if (isAdd)
                    {
                        player.DefThunder += value;
                    }
                    else
                    {
                        player.DefThunder -= value;
                    }
                    break;
                case PropertyConst.def_ice_frost:
                    if (isAdd)
                    {
                        player.DefIceFrost += value;
                    }
                    else
                    {
                        player.DefIceFrost -= value;
                    }
                    break;
            }
        }

        public void OnHurt(BaseDisplay attDisplay, ulong cutHp)
        {
            switch (talentSkill.spcID)
            {
                case 42:
                    // Fires once when CurHp falls below 30% of Hp. For example, with Hp 1000 the
                    // threshold is 300, so CurHp 299 triggers it and CurHp 300 does not.
                    if (!is42 && player.CurHp < player.Hp * 0.3f)
                    {
                        is42 = true;
                        // Adds buff 100011 to AppMap.Instance.me, with the attacking display
                        // passed as the last argument.
                        Singleton<BuffMode>.Instance.AddBuff(100011, 1, AppMap.Instance.me, MapParser.Instance.NeedSyn, attDisplay);
                        Debug.Log("FightSprite ReflectHurt 100011");
                    }
                    break;
            }
        }

        public void OnRevive()
        {
            switch (talentSkill.spcID)
            {
                case 42:
                    // Re-arms the spcID 42 latch so the effect can fire again in the next life.
                    is42 = false;
                    break;
            }
        }

        public long DerDefense(long derDef)
        {
            switch (talentSkill.spcID)
            {
                case 35:
                    // For spcID 35, if CheckRate passes with spcArg[0], the returned defense is 0.
                    // Otherwise the input comes back unchanged.
                    if (CheckRate(talentSkill.spcArg[0]))
                    {
                        Debug.Log("FightSprite Defense 0");
                        return 0;
                    }
                    break;
            }
            return derDef;
        }

        public void CheckBuff(BuffData buffvo)
        {
            switch (talentSkill.spcID)
            {
                case 41:
                    // For spcID 41, a debuff has its endTime set to 0 when spcArg[0] is greater
                    // than a random roll. Other buffs, and failed rolls, are left as they are.
                    if(buffvo.buffVo.is_debuff && talentSkill.spcArg[0] > MathUtils.Random())
                    {
                        Debug.Log("FightSprite Buff:" + buffvo.buffVo.name + buffvo.id + " EndTime:" + buffvo.endTime + " val:" + buffvo.pBuff.val);
                        buffvo.endTime = 0;
                    }
                    break;
            }
        }

        public static bool CheckRate(int rate)
        {
            // Uses a strict comparison: a roll equal to rate fails. The scale of rate must match
            // the range MathUtils.Random returns.
            return rate > MathUtils.Random();
        }
    }
}
