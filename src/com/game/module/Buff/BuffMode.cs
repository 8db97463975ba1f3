/*
 * Keeps the buff lists of the local player, monsters, other players and pets in step with the
 * server and the local simulation. Once SetMeBuff has delivered the player's buffs, Update runs
 * CheckBuffs every half second. That pass removes each role's expired buffs and calls TriggerEvent
 * on the rest. AddBuff filters immunity and special cases, builds a BuffData from config through
 * MakePBuff, notifies BuffControl when needed and handles stacking. It then copies special effect
 * parameters onto the role in CheckSpecialBuff. In AddBuff, RemoveBuff and expiry,
 * BuffAttr.CalcAttr recalculates attributes only for roles other than MeVo.instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.data;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.map;
using PCustomDataType;
using com.game.consts;
using com.u3d.bases.consts;
using com.game.manager;
using com.game.utils;
using com.game.Public.Hud;
using UnityEngine;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.module.hud;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Buff
{
    public class BuffMode : BaseMode<BuffMode>
    {
        /// <summary>
        /// Damage-share buff; AddBuff records the attacker as the role that shares the damage.
        /// </summary>
        private const int BUFFID_DAMAGE_SHARE = 100064;

        /// <summary>
        /// Event codes passed to DataUpdate: UPDATE_ME_BUFF after SetMeBuff, and REMOVE_ME_BUFF
        /// when one of the player's own buffs expires.
        /// </summary>
        public readonly int UPDATE_SYS_BUFF     = 1;
        public readonly int UPDATE_ME_BUFF      = 1000; //自己的buff更新
        public readonly int REMOVE_ME_BUFF      = 2000; //自己的buff移除

        /// <summary>
        /// Values for RemoveAllBuff's removeType: every buff, only non-debuffs, or only debuffs.
        /// </summary>
        public readonly int BUFF_ALL = 1;
        public readonly int BUFF_ALL_BUFF = 2;
        public readonly int BUFF_ALL_DEBUFF = 3;

        //无敌buff在人物身上产生一个不能攻击的标志
        private readonly int BUFFID_UNBEAT = 100011;    //无敌buffId
        //魅惑buff会攻击旧的攻击者，发起新一轮攻击
        private readonly int BUFFID_CHARM  = 100033;    //魅惑buffId

        /// <summary>
        /// Set by SetMeBuff; until then Update never checks buffs. nextTime holds the Time.time
        /// after which the next check may run.
        /// </summary>
        private bool BuffInit = false;
        private float nextTime = 0;

        /// <summary>
        /// Filled by InitConfig and read through GetBuffStateFlag.
        /// </summary>
        private Dictionary<int,uint> BuffStateFlags = new Dictionary<int,uint>();

        /// <summary>
        /// Saved base attributes of pets, keyed by the pet's Id.
        /// </summary>
        public Dictionary<ulong, TrumpVo> BaseTrumpAttrs = new Dictionary<ulong, TrumpVo>();

        /// <summary>
        /// Stores a new TrumpVo filled from vo by setAttr, replacing any entry already saved for
        /// the same Id.
        /// </summary>
        public void SaveTrumpBaseAttr(TrumpVo vo)
        {
            TrumpVo baseAttr = new TrumpVo();
            baseAttr.setAttr(vo, false);

            if(BaseTrumpAttrs.ContainsKey(vo.Id))
                BaseTrumpAttrs[vo.Id] = baseAttr;
            else
                BaseTrumpAttrs.Add(vo.Id, baseAttr);
        }

        /// <summary>
        /// Writes the saved attributes back onto vo and returns true; if nothing is saved for
        /// vo.Id, vo is left as it is and false is returned.
        /// </summary>
        public bool GetTrumpBaseAttr(TrumpVo vo)
        {
            ulong petId = vo.Id;
            if(BaseTrumpAttrs.ContainsKey(petId))
            {
                TrumpVo baseAttr = BaseTrumpAttrs[petId];
                vo.setAttr(baseAttr, false);
                
                return true;
            }
            return false;
        }

        // 在地图更新时调用
        public void CheckBuffs()
        {
            // Nothing is checked while a scene change is in progress.
            if (Singleton<MapMode>.Instance.IsChangingScene)
                return;

            // 自己的buff
            CheckBuffsOne(MeVo.instance, AppMap.Instance.me, (byte)CardScoreConst.DATA_TYPE_PLAYER);

            // 怪物的
            IList<ActionDisplay> monsterList = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();
            // Each list is iterated as a copy made by ToList, so changes to the map's own lists
            // during the pass do not affect the loop.
            foreach (ActionDisplay actionDisplay in monsterList)
            {
                BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(roleVo, actionDisplay, (byte)CardScoreConst.DATA_TYPE_MON);
            }

            // 其他玩家的
            IList<ActionDisplay> playerList = AppMap.Instance.playerList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actionDisplay in playerList)
            {
                BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
                // Skips players without a controller or AI controller, and the local player, whose
                // buffs were already checked above.
                if (actionDisplay.Controller != null && actionDisplay.Controller.AiController!=null
                    && roleVo.Id != MeVo.instance.Id)
                {
                    
                    CheckBuffsOne(roleVo, actionDisplay, (byte)CardScoreConst.DATA_TYPE_PLAYER);
                }
            }

            // 战魂的
            IList<ActionDisplay> trumpList = AppMap.Instance.petList.Cast<ActionDisplay>().ToList();
            foreach (ActionDisplay actionDisplay in trumpList)
            {
                BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
                CheckBuffsOne(roleVo, actionDisplay, (byte)CardScoreConst.DATA_TYPE_TRUMP);
            }

        }

        // 检查各个对象的buff
        private void CheckBuffsOne(BaseRoleVo roleVo, ActionDisplay actionDisplay, byte objType)
        {
            if (roleVo == null)
                return;

            // isRemovedBuff lets attributes be recalculated once after the loop rather than per
            // buff. The loop runs from the last index down, so if removeBuff shortens the list,
            // the indexes still to visit stay valid.
            bool isRemovedBuff = false;
            // 检查buff是否到期
            for (int i = roleVo.BufferCount - 1; i >= 0; i--)
            {
                BuffData buff = roleVo.GetBuff(i);
                bool isExpired = CheckExpire(buff);
                if (isExpired)
                {
                    isRemovedBuff = true;
                    // For the player's own non-global buffs, the expiry is also sent to the server
                    // through BuffControl.RemoveBuff and announced with REMOVE_ME_BUFF; other
                    // buffs are removed locally only.
                    roleVo.removeBuff(buff.id);

                    //非全局BUFF，即客户端和服务器都存在
                    if (roleVo == MeVo.instance && !VoUtils.IsGlobalBuff(buff.pBuff))
                    {
                        //清除对应自己BUFF，通知服务器
                        Singleton<BuffControl>.Instance.RemoveBuff(objType, roleVo.Id, buff.id);
                        DataUpdate(REMOVE_ME_BUFF);
                    }
                }
                else
                {
                    // 处理杀毒、洞察
                    buff.TriggerEvent(roleVo, actionDisplay);
                }
            }

            
            
            if (isRemovedBuff && roleVo != MeVo.instance) //其它MEVO刷新BUFF
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        // 检查buff是否过期
        private bool CheckExpire(BuffData buff)
        {
            // Only timed and state-begin buffs expire here, once Time.realtimeSinceStartup reaches
            // endTime; buffs of any other type never expire through this check.
            bool expired = false;
            switch (buff.type)
            {
                case BuffConst.BuffEffect_Last_Time:    // 时效
                case BuffConst.BuffEffectStateBegin:    // 状态
                    expired = Time.realtimeSinceStartup >= buff.endTime;
                    break;
            }

            return expired;
        }

        // 更新状态信息，主角状态及状态自动在同步状态中实现
        public void UpdateStateFlag(byte type, ulong objId, uint stateFlag)
        {
            // Monsters are found by their id as a string, players through MeVo or PlayerMgr;
            // unknown objects and other target types are ignored.
            switch (type)
            {
                case BuffConst.Target_Type_Monster:
                    MonsterVo monster = Singleton<MonsterMgr>.Instance.GetMonster(objId.ToString());
                    if (monster != null)
                        monster.StateFlag = stateFlag;
                    break;
                case BuffConst.Target_Type_Player:
                    if (MeVo.instance.Id == objId)
                        MeVo.instance.StateFlag = stateFlag;
                    else
                    {
                        PlayerVo player = PlayerMgr.instance.getPlayer(objId);
                        if (player != null)
                            player.StateFlag = stateFlag;
                    }
                    break;
            }
        }

        // 通过策划配置的
        public void InitConfig()
        {
            // Fixed table; GetBuffStateFlag returns these values and 0 for any id not listed.
            BuffStateFlags[100] = 3;
            BuffStateFlags[101] = 2;
            BuffStateFlags[102] = 7;
            BuffStateFlags[103] = 19;
            BuffStateFlags[105] = 8;
            BuffStateFlags[106] = 16;
            BuffStateFlags[107] = 1;
            BuffStateFlags[110] = 32;
            BuffStateFlags[114] = 64;
        }
        public uint GetBuffStateFlag(int buffAttrId)
        {
            if (BuffStateFlags.ContainsKey(buffAttrId))
                return BuffStateFlags[buffAttrId];
            else
                return 0;
        }

        public void Update()
        {
            // Throttled to one check per half second of Time.time, while expiry itself uses
            // Time.realtimeSinceStartup; a check at 10.3 sets the next one after 10.8.
            if (BuffInit && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;
                CheckBuffs();
            }
        }

        // 更新自己的buff
        public void SetMeBuff(List<PBuff> mebuff)
        {
            List<BuffData> buffs = new List<BuffData>();
            foreach (PBuff buff in mebuff)
            {
                // val of timed and state-begin buffs is multiplied by 1000 before BuffData is
                // built, so 5 becomes 5000; this changes the caller's PBuff objects in place.
                if (buff.type == BuffConst.BuffEffect_Last_Time || buff.type == BuffConst.BuffEffectStateBegin)
                {
                    buff.val = buff.val * 1000;
                }
                buffs.Add(new BuffData(buff));
            }
            // The player's buff list is replaced, not merged, and BuffInit switches on the
            // periodic checks in Update.
            MeVo.instance.Buffer = buffs;
            BuffInit = true;

            //主角状态buff信息更新
            for (int i = 0; i < buffs.Count; i++)
            {
                BuffData buff = buffs[i];
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);

                // Reapplies special effect fields such as absorb, reflect or life steal for each
                // received buff.
                CheckSpecialBuff(MeVo.instance, buffVo, buff);
            }

            DataUpdate(UPDATE_ME_BUFF);
        }

        /// <summary>
        /// Builds a PBuff from config as if it had come from the server and wraps it in a BuffData.
        /// </summary>
        public BuffData MakePBuff(SysBuffVo buffVo, BuffParm parm = null)
        {
            //模拟消息
            PBuff pbuff = new PBuff();
            pbuff.id = (uint)buffVo.id;
            pbuff.lvl = (byte)buffVo.lvl;
            pbuff.lastEffectTime = (uint)buffVo.last_interval;  //buff效果间隔时间
            if (buffVo.is_debuff)
                pbuff.isDebuff = 1;
            else
                pbuff.isDebuff = 0;
            // last_type 1 to 4 selects timed, affect, passive or state-begin; any other value
            // leaves type at its default.
            switch (buffVo.last_type)
            {
                case 1:
                    pbuff.type = BuffConst.BuffEffect_Last_Time; break;
                case 2:
                    pbuff.type = BuffConst.BuffEffect_Last_Affect; break;
                case 3:
                    pbuff.type = BuffConst.BuffEffect_Last_Passive; break;
                case 4:
                    pbuff.type = BuffConst.BuffEffectStateBegin; break;
                default:
                    break;
            }
            // Pet-applied buffs get extra value per evolution step: last_val 3000, last_val_pet
            // 200 and evolution 3 give 3000 + 600 = 3600.
            pbuff.val = (uint)buffVo.last_val;
            if (buffVo.last_val_pet > 0 && parm != null)
            {
                pbuff.val += (uint)(buffVo.last_val_pet * parm.petEvolution);
            }

            pbuff.overlap = 1;//重叠数为1
            
            return new BuffData(pbuff);
        }

        // buff改变
        public void BuffListChange(ActionDisplay actionDisplay, List<uint> buffList)
        {
            // buffList holds flat id and level pairs, so it needs an even length; index i is the
            // id and i + 1 the level. The role's list is replaced and its attributes recalculated,
            // including for the local player.
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            
            List<BuffData> buffs = new List<BuffData>();
            for (int i = 0; i < buffList.Count; i += 2)
            {
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffList[i], buffList[i + 1]);
                BuffData buffData = MakePBuff(buffVo);
                buffs.Add(buffData);

                CheckSpecialBuff(roleVo, buffVo, buffData);
            }
            roleVo.Buffer = buffs;
            Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
        }

        // 增加一个buff
        public void AddBuff(uint buffId, uint level, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId=0, BuffParm parm = null)
        {
            // Looks up the config for the id and level, then continues in the SysBuffVo overload.
            SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buffId, level);
            AddBuff(buffVo, actionDisplay, needSyn, attDisplay, skillId, parm);
        }

        // 增加一个buff
        public void AddBuff(SysBuffVo buffVo, ActionDisplay actionDisplay, bool needSyn, BaseDisplay attDisplay, uint skillId, BuffParm parm = null)
        {
            // Follow displays never receive buffs.
            if (actionDisplay is FollowDisplay)
            {
                return;
            }

            // Buff 100004 is not applied to monster 910000, and monster 710091 takes no buff at
            // all.
            if(buffVo.id == 100004 //大地震怒
               && (actionDisplay is MonsterDisplay //怪物
               && (actionDisplay as MonsterDisplay).GetMeVoByType<MonsterVo>().monsterId == 910000U)) //训练木桩
            {
                return;
            }

            if (actionDisplay is MonsterDisplay //怪物
                && (actionDisplay as MonsterDisplay).GetMeVoByType<MonsterVo>().monsterId == 710091U)
            {
                return;
            }
            //异常debuff免疫
            if (buffVo.is_debuff && actionDisplay.Controller!=null && actionDisplay.Controller.m_GuardSkillController!=null && actionDisplay.Controller.m_GuardSkillController.CheckDeBuffMiss(buffVo,attDisplay))
                return;

            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            // An immune role blocks any debuff and shows Miss text; a debuff dodged by the guard
            // skill controller just above is dropped with no text.
            if (roleVo.IsImmunity() && buffVo.is_debuff)
            {
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(actionDisplay, HeadInfoItemType.Miss, LanguageManager.GetWord("BuffMode_100"), HeadTextConst.Style_Default, HeadTextConst.Size_Default, HeadTextConst.Life_Default, Global.FlyHeight, HeadTextConst.Grade_Default);
                return;
            }

            //准备传到buff模拟
            if (attDisplay is PetDisplay)
            {
                // When a pet attacks, its evolution goes into parm, creating one if needed; a parm
                // passed by the caller is changed in place.
                int evolution = (attDisplay as PetDisplay).GetMeVoByType<TrumpVo>().pTrump.evolution;
                if (parm != null)
                {
                    parm.petEvolution = evolution;
                }
                else
                {
                    parm = new BuffParm();
                    parm.petEvolution = evolution;
                }
            }

            BuffData buff = MakePBuff(buffVo,parm);

            // The server is told about the buff when the target is the local player, or when
            // needSyn is set and the target is a player or monster; attacker type and id stay 0
            // when there is no attacker.
            if (MeVo.instance == roleVo 
                || (needSyn && (actionDisplay.Type == ObjConst.PLAYER || actionDisplay.Type == ObjConst.MONSTER)))
            {
                byte type = (byte)GameConst.GetObjType(actionDisplay.Type);
                byte attackerType = 0;
                ulong attackerId = 0;
                if (attDisplay != null)
                {
                    attackerType = (byte)GameConst.GetObjType(attDisplay.Type);
                    attackerId = attDisplay.GetVo().Id;
                }

                Singleton<BuffControl>.Instance.AddBuff(type, roleVo.Id, (uint)buffVo.id, buffVo.lvl, skillId, attackerType, attackerId);
            }

            // A buff with the same id already on the role adds its overlap: an old overlap of 2
            // makes the new one 3.
            BuffData oldbuff= roleVo.GetBuffForBuffId(buff.id);
            if (oldbuff!=null)
            {
                buff.pBuff.overlap += oldbuff.pBuff.overlap;
                // Stack-type buffs read valueArray as buff id, level and threshold. Once overlap
                // reaches the threshold, the configured buff is added through a nested AddBuff
                // call with the same target, attacker and parm.
                if (buffVo.type == BuffConst.Type_Stack)
                {
                    if (buff.pBuff.overlap >= buffVo.valueArray[2])
                    {
                        AddBuff((uint)buffVo.valueArray[0], (uint)buffVo.valueArray[1], actionDisplay, needSyn, attDisplay, skillId, parm);
                    }
                }
            }

            roleVo.AddBuff(buff);

            //自己主角不能重新刷新身上的属性，通过加蓝和血的方式来增加蓝和血，其他角色会重新刷新身上的属性
            if (roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }

            // 设置特定状态
            if (buffVo.id == BUFFID_UNBEAT)
                roleVo.SetUnbeatFlag();

            // Charm records the attacker's id and type on the target; without an attacker nothing
            // is recorded.
            if (buffVo.id == BUFFID_CHARM && attDisplay != null)
            {
                roleVo.CharmTargetID = attDisplay.GetVo().Id;
                roleVo.CharmTargetType = attDisplay.Type;
            }

            // Damage share records the attacker's vo, but sets end time and rate only when
            // valueArray[0] is BUFF_DAMAGESHARE_ID; a value of 2500 gives a rate of 0.25.
            if (buffVo.id == BUFFID_DAMAGE_SHARE && attDisplay != null)
            {
                roleVo.BuffDamageShareRole = (BaseRoleVo)attDisplay.GetVo();
                if (buffVo.valueArray.Length > 2)
                {
                    if (buffVo.valueArray[0] == BuffAttrConst.BUFF_DAMAGESHARE_ID) //只有战魂伤害共享BUFF才更新
                    {
                        roleVo.BuffDamageShareEndTime = buff.endTime;
                        roleVo.BuffDamageShareRate = buffVo.valueArray[2] / 10000.0f;
                    }
                }
            }

            //特殊处理的buff状态
            CheckSpecialBuff(roleVo,buffVo, buff);

            // 更新战魂buff
            if (needSyn && actionDisplay.Type == ObjConst.TRUMP)
            {
                // Pet buffs with needSyn are sent through SendPetBuff with the master's Id, or 0
                // when the pet has no master.
                TrumpVo vo = actionDisplay.GetMeVoByType<TrumpVo>();
                ulong ownerId = 0;
                if (vo != null && vo.MasterVo != null)
                {
                    ownerId = vo.MasterVo.Id;
                }
                Singleton<BuffControl>.Instance.SendPetBuff((uint)actionDisplay.GetVo().Id, ownerId, (uint)buffVo.id, buffVo.lvl, attDisplay);
            }
        }

        public void RemoveBuff(uint buffID, ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            
            // removeBuff's result tells whether anything changed; when it is false, nothing is
            // sent or recalculated.
            bool updateRole = roleVo.removeBuff(buffID);

            if (updateRole && MeVo.instance == roleVo)
            {
                // 自己的buff
                byte type = (byte)Assets.Scripts.com.game.consts.CardScoreConst.DATA_TYPE_PLAYER;
                // The server notice for the player's own removal uses the player data type, or the
                // monster type when the display is a monster.
                if (actionDisplay.Type == ObjConst.MONSTER)
                    type = (byte)Assets.Scripts.com.game.consts.CardScoreConst.DATA_TYPE_MON;
                Singleton<BuffControl>.Instance.RemoveBuff(type, roleVo.Id, buffID);
            }
            if (updateRole && roleVo != MeVo.instance)
            {
                Singleton<BuffAttr>.Instance.CalcAttr(roleVo);
            }
        }

        // 驱散Buff/Debuff
        public void RemoveAllBuff(ActionDisplay actionDisplay, int removeType, int rate)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            bool needSyn = roleVo.Id == MeVo.instance.Id;
            // 移除buff
            for (int i = roleVo.BufferCount - 1; i >= 0; i--)
            {
                BuffData buff = roleVo.GetBuff(i);
                SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);

                // Immune-type buffs are never dispelled. Each other buff matching removeType
                // passes its own CheckRate roll, so with a partial rate some matching buffs may
                // stay.
                bool bRemove = false;

                //清除类型为免疫的不可驱散
                if(buffVo.type == BuffConst.Type_Immune)
                {
                    bRemove = false;
                }
                else if (removeType == BUFF_ALL)
                {
                    bRemove = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_BUFF && !buffVo.is_debuff)
                {
                    bRemove = CheckRate(rate);
                }
                else if (removeType == BUFF_ALL_DEBUFF && buffVo.is_debuff)
                {
                    bRemove = CheckRate(rate);
                }

                if (bRemove)
                {
                    RemoveBuff(buff.id, actionDisplay, needSyn);
                }
            }
        }

        // 被打醒
        public void AwakeAfterBeAttack(ActionDisplay actionDisplay, bool needSyn)
        {
            BaseRoleVo roleVo = actionDisplay.GetMeVoByType<BaseRoleVo>();
            // Only a sleeping role loses its Sleep buff.
            if (roleVo.isSleep())
                RemoveBuff(BuffConst.Sleep, actionDisplay, needSyn);
        }

        // 几率判断
        private bool CheckRate(int rate)
        {
            // The buff is removed when the roll from MathUtils.Random is at most rate, so rate
            // must use the same scale as that roll.
            int roll = MathUtils.Random();
            return roll <= rate;
        }

        /// <summary>
        /// Copies effect parameters from config onto role fields read elsewhere, such as
        /// BuffEffect.OnAttackOver for life steal; each effect records buff.endTime as its own end
        /// time.
        /// </summary>
        private void CheckSpecialBuff(BaseRoleVo roleVo,SysBuffVo buffVo, BuffData buff)
        {
            // State-end config reads valueArray[0] to [2] as spread buff id, level and percent, so
            // it needs at least three values.
            if (buffVo.type == BuffConst.BuffEffectStateEnd)
            {
                roleVo.BuffSpreadEndTime = buff.endTime;

                int[] _valueArray = buffVo.valueArray;
                roleVo.BuffSpreadId = (uint)_valueArray[0];
                roleVo.BuffSpreadLvl = (uint)_valueArray[1];
                roleVo.BuffSpreadPercent = _valueArray[2];
            }

            //反伤
            if (buffVo.valueArray.Length > 1)
            {
                if (buffVo.valueArray[0] == BuffAttrConst.BUFF_R_HURT_ID)
                {
                    roleVo.BuffReflectEndTime = buff.endTime;

                    int[] _valueArray = buffVo.valueArray;
                    // Reflect is percentage-based when valueArray[1] is 1; valueArray[2] is the
                    // amount.
                    roleVo.BuffReflectHurtPercent = _valueArray[1] == 1;
                    roleVo.BuffReflectHurtValue = _valueArray[2];
                }
            }

            //吸收 (结束后消失)
            if (buffVo.valueArray.Length > 1)
            {
                if (buffVo.valueArray[0] == BuffAttrConst.BUFF_ABSORB_ID) //吸收血量
                {
                    roleVo.BuffAbsorbEndTime = buff.endTime;

                    int[] _valueArray = buffVo.valueArray;
                    // Percent absorb is parts per ten thousand of max HP, rounded up: 1500 with Hp
                    // 8000 gives 1200.
                    if (_valueArray[1] == BuffConst.Buff_Absorb_Type_Percent) //百分比
                    {
                        roleVo.BuffAbsorbValue = (int)System.Math.Ceiling(_valueArray[2] * 1.0f * roleVo.Hp / 10000); //吸收百分比
                    }
                    else
                    {
                        roleVo.BuffAbsorbValue = _valueArray[2]; //吸收值
                    }


                    // The pet assimilate absorb is raised by the role's refine data_per, also per
                    // ten thousand: 1200 with data_per 2000 becomes 1200 * 1.2 = 1440. Only a
                    // positive value changes it.
                    if (buffVo.id == BuffConst.BuffID_PetActive_Assimilate)
                    {
                        float reduceAbsorb = 0.0f;
                        roleVo.refineDic.TryGetValue(SkillConst.EffectID_Refine_ReduceAbsorb, out SysSkillRefineVo refineAbsorb);
                        if (refineAbsorb != null)
                        {
                            reduceAbsorb = refineAbsorb.data_per / 10000.0f;
                            if (reduceAbsorb > 0.0f)
                            {
                                roleVo.BuffAbsorbValue = (int)(roleVo.BuffAbsorbValue * (1 + reduceAbsorb));
                            }
                        }
                    }
                    
                    
                    // Only the first absorb buff's id is kept; later absorb buffs update the value
                    // and end time but not the id.
                    if (roleVo.buffAbsortId == 0U)
                    {
                        roleVo.buffAbsortId = buff.id;
                    }
                }
            }
            

            //吸血
            if (buffVo.valueArray.Length > 1)
            {
                if (buffVo.valueArray[0] == BuffAttrConst.BUFF_SUCKBLOOD_ID) //吸血buff
                {
                    roleVo.BuffSuckBloodEndTime = buff.endTime;
                    roleVo.BuffSuckBloodBuffLevel = buff.pBuff.lvl;

                    int[] _valueArray = buffVo.valueArray;
                    // Rate per ten thousand of damage dealt: 1000 gives 0.1.
                    roleVo.BuffSuckBloodRate = _valueArray[2] / 10000.0f; 
                    
                }
            }

            //移速 减速
            if (buffVo.valueArray.Length > 1)
            {
                if (buffVo.valueArray[0] == BuffAttrConst.BUFF_MOVE_SPEED_ID) //移速/减速 buff
                {
                    roleVo.BuffMoveSpeedEndTime = buff.endTime;

                    int[] _valueArray = buffVo.valueArray;
                    // Rate per ten thousand: 3000 gives 0.3.
                    roleVo.BuffMoveSpeedRate = _valueArray[2] / 10000.0f;
                }
            }

            // Debuffs on players are also passed to CheckFightSpiritBuff.
            if (buffVo.is_debuff)
            {
                if (roleVo is PlayerVo)
                {
                    PlayerVo Player = roleVo as PlayerVo;
                    Player.CheckFightSpiritBuff(buff);
                }
            }
        }
    }
    /// <summary>
    /// Carries the attacking pet's evolution from AddBuff into MakePBuff.
    /// </summary>
    public class BuffParm
    {
        public int petEvolution;
    }
}
