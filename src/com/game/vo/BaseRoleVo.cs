/*
 * Holds a combat role's state: numeric stats kept in Mixer wrapper fields behind plain properties,
 * a word of state bit flags, the list of active buffs, and skill and refine lookups. Stats are
 * filled in bulk by setAttrByPBase, setAttrByDict, setAttr, setAttrByAdd and setAttrWithDiv, or
 * one at a time by the two SetAttrById overloads. Writing StateFlag and adding or removing buffs
 * push side effects to the attached Controller: stopping a walk, collect text in the HUD, buff
 * effects and model scale. Those side effects are skipped while Controller is null. Listeners
 * subscribe to DataUpdatedHandler and are called through DataUpdate with an int code such as
 * DATA_HP_UPDATE.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Buff;
using com.game.Public.core;
using com.game.vo;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.fight.arpg;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using com.game.module.hud;
using com.game.utils;
namespace com.game.vo
{
    /// <summary>
    /// Id, Name, Type, ChangedBody and ChangeAttackRadio are used here but not declared here, so
    /// they come from the DisplayVo base. Subclasses such as PlayerVo are tested for with "is"
    /// inside the Buffer setter.
    /// </summary>
    public class BaseRoleVo : DisplayVo
    {
        /// <summary>
        /// The code that CheckFlagLimit sends through DataUpdate each time StateFlag is written.
        /// Other callers can pass their own codes, because DataUpdate forwards any int unchanged.
        /// </summary>
        public static readonly int DATA_HP_UPDATE = 1;
        public delegate void MeMonsterDataUpateHandler(int code);
        /// <summary>
        /// Subscribers get only the int code. The two-argument DataUpdate overload drops its extra
        /// parameter before the listeners are called.
        /// </summary>
        public event MeMonsterDataUpateHandler DataUpdatedHandler;

        public uint mapId;
        public float attackTime;
        public float attackDistance;
        public bool isDie = false;
        public ulong lastHp;
        public uint guildId;
        public uint servId;
        private bool _isVertigo;
        private bool _isSilent;
        private int _interferenceNumber1;                         //扰乱值1
        private int _interferenceNumber2;                         //扰乱值2
        private int _interferenceNumber3;                         //扰乱值3

        /// <summary>
        /// A plain field rather than a Mixer. No bulk setter or SetAttrById case reads or writes
        /// it, so it keeps its value across attribute reloads.
        /// </summary>
        private uint _hurtResist = 0; //对受到的法术伤害的抵抗
        public uint HurtDownResist = 0; //受到伤害降低
        /// <summary>
        /// Combined with state bit 16 in the IsUnbeatable getter. The setter writes only this
        /// field.
        /// </summary>
        private bool _isUnbeatable = false; //无敌

        public bool NeedKeep = false; //存起怪
        public ulong CharmTargetID = 0; //受击者ID
        public int CharmTargetType = 0; //受击者类型: 1 怪物;  2 角色
        /// <summary>
        /// Bit word read by the state queries below: 1 by IsNoMove, 2 by isNoUseSkill, 4 by
        /// isSleep, 8 by isHide, 16 by isNoBeAttack, 32 by IsCharm, 64 by IsImmunity, 128 by
        /// IsCollecting and 256 by IsMeditation. Write it through StateFlag so that CheckFlagLimit
        /// runs.
        /// </summary>
        uint stateFlag;
        /// <summary>
        /// HUD text object owned by this vo. CheckFlagLimit destroys it on every flag change and
        /// recreates it only while the collecting bit is set on another player's display.
        /// </summary>
        private GameObject goCollectTxt;
        /// <summary>怪物类型下的视野标识</summary>
        public float BuffSpreadEndTime = 0f;
        public uint BuffSpreadId = 0;
        public uint BuffSpreadLvl = 0;
        public int BuffSpreadPercent = 0;

        /// <summary>投石标识</summary>
        public float BuffReflectEndTime = 0f;
        public int BuffReflectHurtValue = 0;
        public bool BuffReflectHurtPercent = false;

        /// <summary>吸收伤害BUFF</summary>
        public float BuffAbsorbEndTime = 0f;
        public int BuffAbsorbValue = 0;
        public uint buffAbsortId;

        public float BuffSuckBloodEndTime = 0f;         //吸血有效期
        public float BuffSuckBloodRate = 0;             //吸血比例

        public float BuffDamageShareEndTime = 0f;        //伤害共享有效期
        public BaseRoleVo BuffDamageShareRole = null; //伤害共享目的角色
        public float BuffDamageShareRate = 0;           //伤害共享比例
        public List<uint> InitBuffList;
        public float damage_per = 1;
        #region 属性与状态
        /// <summary>
        /// Each stat below is kept in a Mixer wrapper and is read or written only through its
        /// property's Value. Every setter and bulk copy in this class goes through the properties,
        /// never through these fields directly.
        /// </summary>
        private UintMixer _curMp = new UintMixer(0u);
        //由于血量从2147483647存到4294967295, 把C#端uint转成long类型
        private UlongMixer _curHp = new UlongMixer(0ul);
        //等级;
        private IntMixer _level = new IntMixer();
        //生命_总;
        private UlongMixer _hp = new UlongMixer(0ul);
        //蓝_总;
        private UintMixer _mp = new UintMixer(0u);
        //攻击类型:1 物攻 2 魔攻;
        private UintMixer _attType = new UintMixer(0u);
        //物理攻击力-最小值;
        private UlongMixer _attPMin = new UlongMixer(0ul);
        //物理攻击力-最大值; 
        private UlongMixer _attPMax = new UlongMixer(0ul);
        //魔法攻击力-最小值
        private UlongMixer _attMMin = new UlongMixer(0ul);
        //魔法攻击力-最大值
        private UlongMixer _attMMax = new UlongMixer(0ul);
        //幸运;
        private UintMixer _luck = new UintMixer(0u);
        //物理防御力
        private UlongMixer _defP = new UlongMixer(0ul);
        //魔法防御力
        private UlongMixer _defM = new UlongMixer(0ul);
        //对所有攻击伤害减少
        private UintMixer _defRe = new UintMixer(0u);
        //命中
        private UintMixer _hit = new UintMixer(0u);
        //闪避;
        private IntMixer _dodge = new IntMixer();
        //暴击;
        private UintMixer _crit = new UintMixer(0u);
        //格挡;
        private UintMixer _flex = new UintMixer(0u);
        //物理攻击对目标真象对目标真实伤害增加百分比(万分比)
        private UintMixer _hurtReP = new UintMixer(0u);
        //魔法攻击对目标真实伤害增加百分比
        private UintMixer _hurtReM = new UintMixer(0u);
        //所有伤害增加百分比
        private UintMixer _hurtRe = new UintMixer(0u);
        //对目标技能即普通攻击伤害值增加百分比
        private UintMixer _hurtAddPer = new UintMixer(0u);
        //对目标物理技能即普通攻击伤害值增加百分比
        private UintMixer _hurtAddPerP = new UintMixer(0u);
        //对目标魔法技能即普通攻击伤害值增加百分比
        private UintMixer _hurtAddPerM = new UintMixer(0u);
        //物理(系)(法术)攻击伤害
        private UlongMixer _hurtP = new UlongMixer(0ul);
        //魔法(系)(法术)攻击伤害
        private UlongMixer _hurtM = new UlongMixer(0ul);
        //攻击时造成额外伤害值
        private UlongMixer _hurt = new UlongMixer(0ul);
        //最终伤害
        private UlongMixer _hurtFinal = new UlongMixer(0ul);
        //移动速度
        private UintMixer _speed = new UintMixer(0u);
        //普通攻击速度
        private UintMixer _attSpeed = new UintMixer(0u);
        //火墙伤害增加比例
        private UintMixer _ratioFireWall = new UintMixer(0u);
        //雷电伤害增加比例
        private UintMixer _ratioThunder = new UintMixer(0u);
        //冰霜伤害增加比例
        private UintMixer _ratioIceFrost = new UintMixer(0u);
        //火墙伤害增加
        private UlongMixer _hurtFireWall = new UlongMixer(0ul);
        //雷电伤害增加
        private UlongMixer _hurtThunder = new UlongMixer(0ul);
        //冰霜伤害增加
        private UlongMixer _hurtIceFrost = new UlongMixer(0ul);
        //暴击时普通攻击伤害加成
        private UintMixer _critHurt = new UintMixer(0u);
        //麻痹抗性
        private UintMixer _defVertigo = new UintMixer(0u);
        //火墙伤害减少
        private UlongMixer _defFireWall = new UlongMixer(0ul);
        //雷电伤害减少
        private UlongMixer _defThunder = new UlongMixer(0ul);
        //冰霜伤害减少
        private UlongMixer _defIceFrost = new UlongMixer(0ul);
        //技能1冷却缩减
        private UintMixer _skill1CdRe = new UintMixer(0u);
        //技能2冷却缩减
        private UintMixer _skill2CdRe = new UintMixer(0u);
        //技能3冷却缩减
        private UintMixer _skill3CdRe = new UintMixer(0u);
        //技能4冷却缩减
        private UintMixer _skill4CdRe = new UintMixer(0u);
        //忽视目标防御
        private UintMixer _defIgnore = new UintMixer(0u);
        //吸收目标魔法值增加自身魔法值
        private UintMixer _mpRecover = new UintMixer(0u);
        //对目标造成的魔法伤害转化为目标自身蓝量消耗的百分比
        private UintMixer _mpBurn = new UintMixer(0u);
        //战斗力
        private UlongMixer _fightPoint = new UlongMixer(0ul);
        //伤害加深(净增加)
        private UintMixer _hurtAdd = new UintMixer(0u);
        //龙蛋伤害加深(净增加)
        private UintMixer _hurtAdd_LD = new UintMixer(0u);
        //守卫伤害加深(净增加)
        private UintMixer _hurtAdd_GW = new UintMixer(0u);
        //反击
        private UintMixer _revenge = new UintMixer(0u);
        //连击
        private UintMixer _combo = new UintMixer(0u);
        //技能类型伤害万分比
        private UintMixer _skillHurtRate = new UintMixer(0u);
        //干扰值
        private UintMixer _vertigo = new UintMixer(0u);
        private UintMixer _silence = new UintMixer(0u);
        //抗干扰值
        private UintMixer _defSilence = new UintMixer(0u);
        private UintMixer _charm = new UintMixer(0u);
        private UintMixer _defCharm = new UintMixer(0u);
        private UintMixer _freeze = new UintMixer(0u);
        private UintMixer _defFreeze = new UintMixer(0u);

        //移动速度_百分比_值(0-1)
        public float MoveRatio = 1f;
        #endregion
        public uint stiffOpp = 6000;
        public int BuffSuckBloodBuffLevel = 1;              //吸血BUFF等级

        /// <summary>
        /// Replaced as a whole by the skills setter, which sorts it. SetSkillList builds a new list
        /// on every call instead of editing this one.
        /// </summary>
        private List<uint> _skills = new List<uint>();
        /// <summary>
        /// Active buffs in arrival order. AddBuff keeps at most one entry per id by removing older
        /// entries with the same id before it appends.
        /// </summary>
        private List<BuffData> buffer = new List<BuffData>();
        /// <summary>
        /// 1 means no scaling buff is active. AddBuff sets it from a buff's valueArray, and
        /// removeBuff divides the model scale by it and then resets it to 1.
        /// </summary>
        private float modeScale = 1f;
        /// <summary>
        /// Vector3.zero means no original scale has been captured yet. AddBuff captures it on the
        /// first scaling buff and never resets it, so later buffs reuse the first captured value.
        /// </summary>
        private Vector3 modeOriginScale = Vector3.zero;

        /// <summary>
        /// Copying the event into a local means the null check and the calls use the same delegate,
        /// even if a listener unsubscribes during the loop. Each subscriber in the invocation list
        /// is called in order with the same code. An exception thrown by one listener stops the
        /// rest from being called.
        /// </summary>
        public void DataUpdate(int code = 0)
        {
            var handler = DataUpdatedHandler;
            if (handler != null)
            {
                Delegate[] delArray = handler.GetInvocationList();
                foreach (MeMonsterDataUpateHandler listener in delArray)
                {
                    listener(code);
                }
            }
        }
        /// <summary>
        /// Overload for callers that carry an extra argument. param is discarded and only code
        /// reaches the listeners.
        /// </summary>
        public void DataUpdate(int code, object param)
        {
            DataUpdate(code);
        }
        /// <summary>
        /// Virtual, so subclasses can override it. The base version stores the value with no clamp
        /// against Hp, so a current HP above the total is kept as given.
        /// </summary>
        public virtual ulong CurHp
        {
            get
            {
                return this._curHp.Value;
            }
            set
            {
                this._curHp.Value = value;
            }
        }
        public virtual uint CurMp
        {
            get
            {
                return this._curMp.Value;
            }
            set
            {
                this._curMp.Value = value;

            }
        }
        /// <summary>
        /// Holds a CacheDamageVo through an auto-property. Nothing in this class reads it.
        /// </summary>
        public CacheDamageVo CacheDamageVo { get; set; }
        /// <summary>
        /// Every display side effect in this class goes through this controller: buff effects, walk
        /// stop, hide checks, model scale and HUD text. Each of those steps checks first whether
        /// the controller is null.
        /// </summary>
        public virtual com.u3d.bases.display.controler.ActionControler Controller { get; set; }
        /// <summary>
        /// Every write, including a write of the same value, runs CheckFlagLimit. SetUnbeatFlag
        /// changes the backing field directly and so skips this refresh.
        /// </summary>
        public uint StateFlag
        {
            get { return stateFlag; }
            set
            {
                stateFlag = value;
                CheckFlagLimit();
            }
        }

        #region Level getset -------------------------------------------------------------------------------
        public virtual int Level
        {
            get
            {
                return this._level.Value;
            }
            set
            {
                this._level.Value = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the stored total unless ChangedBody is set; then it multiplies by
        /// ChangeAttackRadio. For example, a stored 1000 with a ratio of 2 reads as 2000. The
        /// setter stores the raw value. So reading Hp and writing it back while ChangedBody is set
        /// stores the scaled figure, which affects setAttrByAdd, resetHpMp and copies from a
        /// changed-body source.
        /// </summary>
        public virtual ulong Hp
        {
            get
            {
                ulong hp = _hp.Value;
                if (ChangedBody)
                {
                    return hp * ChangeAttackRadio;
                }
                return hp;
            }
            set { _hp.Value = value; }
        }

        /// <summary>
        /// Unlike Hp, the getter applies no body-change scaling.
        /// </summary>
        public uint Mp
        {
            get { return _mp.Value; }
            set { _mp.Value = value; }
        }

        /// <summary>
        /// Looks up the config for skills[0], which is the smallest id once the skills setter has
        /// sorted the list. With no skills it logs the role's Name and Id and returns null, so
        /// callers must check for null.
        /// </summary>
        public SysSkillBaseVo skillNormalVO
        {
            get
            {
                if (skills.Count > 0)
                {
                    return BaseDataMgr.instance.GetSysSkillBaseVo(skills[0]);
                }
                Debug.Log(Name + "玩家没有技能！！ID:" + Id);
                return null;
            }
        }

        /// <summary>
        /// The setter sorts the assigned list in place and keeps that same instance, so the
        /// caller's list is reordered too. A null value throws at Sort.
        /// </summary>
        public List<uint> skills
        {
            get
            {
                return this._skills;
            }
            set
            {
                this._skills = value;
                this._skills.Sort();
            }
        }
        /// <summary>
        /// Filled by SetSkillList with the ids whose config type is 6. These ids never appear in
        /// skills.
        /// </summary>
        public List<uint> equipSkillList = new List<uint>();
        /// <summary>
        /// Sorts ids by the type in their SysSkillBaseVo config: type 6 goes to equipSkillList and
        /// every other type to skills. Ids with no config are dropped. For example, [1001, 2001,
        /// 3001], where 2001 has type 6 and 3001 has no config, gives skills [1001] and
        /// equipSkillList [2001]. Both lists are replaced rather than merged.
        /// </summary>
        public void SetSkillList(List<uint> list)
        {
            List<uint> newSkills = new List<uint>();
            List<uint> newEquipSkills = new List<uint>();
            for (int i = 0; i < list.Count; i++)
            {
                SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(list[i]);
                if (skillBaseVo != null)
                {
                    if (skillBaseVo.type == 6)
                    {
                        newEquipSkills.Add(list[i]);
                    }
                    else
                    {
                        newSkills.Add(list[i]);
                    }
                }
            }
            // Goes through the skills setter, so the new list is sorted before it is stored.
            skills = newSkills;
            equipSkillList = newEquipSkills;
        }
        /// <summary>
        /// The getter hands out the live list, so callers who change it directly bypass AddBuff and
        /// removeBuff and their effect and scale handling.
        /// </summary>
        public List<Com.Game.Module.Buff.BuffData> Buffer
        {
            get
            {
                return this.buffer;
            }
            set
            {

                // Walks backwards because removeBuff deletes from buffer while the loop indexes
                // into it. Each current buff whose id is absent from value is removed together
                // with its effect. When value is null, every current buff is removed.
                for (int i = this.buffer.Count - 1; i >= 0; i--)
                {
                    var buff = this.buffer[i];

                    // Buffs are matched by id alone. A buff whose id is still present keeps going
                    // and is replaced by the incoming object below.
                    if (value == null || value.Find((o) => { return buff.id == o.id; }) == null)
                    {
                        this.removeBuff(buff.id);
                    }

                }
                // Each incoming buff goes through AddBuff, including ones that were already
                // present. AddBuff then finds the old entry, replaces it and does not replay the
                // effect. The body-change check that follows runs only for a PlayerVo whose map
                // camera is running and whose controller is set.
                if (value != null)
                {
                    foreach (var buff in value)
                    {
                        AddBuff(buff);
                    }
                }


                //检测换装buff
                if (this is PlayerVo && com.u3d.bases.display.character.DisplayCreater.CheckChangeCard(this as PlayerVo, null)
                    && Singleton<MapControl>.Instance.MyCamera != null && Singleton<MapControl>.Instance.MyCamera.IsRuning
                    && Controller != null)
                {
                    (Controller.Me as PlayerDisplay).ChangeBody(this as PlayerVo, this.ChangedBody, 3, 1);
                }
            }
        }

        public int BufferCount
        {
            get
            {
                return buffer.Count;
            }
        }

        /// <summary>
        /// List.FindAll returns a new list, but the BuffData objects in it are the same ones held
        /// in buffer.
        /// </summary>
        public List<Com.Game.Module.Buff.BuffData> FindtBuffAll(Predicate<BuffData> match)
        {
            return buffer.FindAll(match);

        }
        /// <summary>
        /// Returns null rather than throwing when index is at or past the end of the list.
        /// </summary>
        public BuffData GetBuff(int index)
        {
            if (index < buffer.Count)
                return buffer[index];
            return null;
        }
        /// <summary>
        /// Returns the first buff with that id, or null. While buffs arrive through AddBuff, there
        /// is at most one entry per id.
        /// </summary>
        public BuffData GetBuffForBuffId(uint buffId)
        {
            return buffer.Find((o) => { return o.id == buffId; });
        }

        /// <summary>
        /// Stored as a uint and cast through int back to the enum. Among the bulk setters, only
        /// setAttrByPBase writes it. setAttr, setAttrByDict and setAttrByAdd leave it as it was.
        /// </summary>
        public Assets.Scripts.com.game.consts.AttType AttType
        {
            get { return (Assets.Scripts.com.game.consts.AttType)(int)_attType.Value; }
            set { _attType.Value = (uint)value; }
        }

        /// <summary>
        /// 穿戴装备获得属性
        /// </summary>
        public ulong Att
        {
            // Each read rolls a new value, so two reads in the same frame can differ. Callers that
            // need one consistent figure should read it once.
            get
            {
                ulong attTmp = 0;
                if (AttType == AttType.phy)
                {
                    // Luck pulls the lower bound toward the maximum: lower = round(min + (max -
                    // min) * Luck / 10). For example, min 100, max 200 and Luck 3 give 100 + 300 /
                    // 10 = 130, so MathUtils.Random receives 130 and 200. Luck 0 keeps the full
                    // range.
                    attTmp = MathUtils.Random(
                        (ulong)Math.Round(AttPMin + ((AttPMax - AttPMin) * Luck) / 10f), AttPMax);
                }
                else
                {
                    // Any AttType other than phy uses the magic range, with the same Luck formula
                    // as the physical branch.
                    attTmp = MathUtils.Random((uint)Math.Round(AttMMin + ((AttMMax - AttMMin) * Luck) / 10f), AttMMax);
                }
                // The same body-change multiplier as Hp. For example, a roll of 150 with
                // ChangeAttackRadio 2 returns 300.
                if (ChangedBody)
                {
                    return attTmp* ChangeAttackRadio;
                }
                return attTmp;
            }
        }

        /// <summary>
        /// Picks the upper bound of the range that matches AttType, with no random roll and no
        /// body-change scaling, unlike Att.
        /// </summary>
        public ulong AttMax
        {
            get
            {
                return AttType == AttType.phy ? AttPMax : AttMMax;
            }
        }

        /// <summary>
        /// The lower counterpart of AttMax. Luck is ignored here.
        /// </summary>
        public ulong AttMin
        {
            get
            {
                return AttType == AttType.phy ? AttPMin : AttMMin;
            }
        }

        public ulong AttPMax
        {
            get { return _attPMax.Value; }
            set { _attPMax.Value = value; }
        }

        public ulong AttPMin
        {
            get { return _attPMin.Value; }
            set { _attPMin.Value = value; }
        }

        public ulong AttMMax
        {
            get { return _attMMax.Value; }
            set { _attMMax.Value = value; }
        }

        public ulong AttMMin
        {
            get { return _attMMin.Value; }
            set { _attMMin.Value = value; }
        }

        public uint Luck
        {
            get { return _luck.Value; }
            set { _luck.Value = value; }
        }

        public ulong DefP
        {
            get { return _defP.Value; }
            set { _defP.Value = value; }
        }
        public ulong DefM
        {
            get { return _defM.Value; }
            set { _defM.Value = value; }
        }

        public uint DefRe
        {
            get { return _defRe.Value; }
            set { _defRe.Value = value; }
        }

        public uint Hit
        {
            get { return _hit.Value; }
            set { _hit.Value = value; }
        }

        public int Dodge
        {
            get { return _dodge.Value; }
            set { _dodge.Value = value; }
        }
        public uint Crit
        {
            get { return _crit.Value; }
            set { _crit.Value = value; }
        }
        public uint Flex
        {
            get { return _flex.Value; }
            set { _flex.Value = value; }
        }

        public uint HurtReP
        {
            get { return _hurtReP.Value; }
            set { _hurtReP.Value = value; }
        }
        public uint HurtReM
        {
            get { return _hurtReM.Value; }
            set { _hurtReM.Value = value; }
        }
        public uint HurtRe
        {
            get { return _hurtRe.Value; }
            set { _hurtRe.Value = value; }
        }
        public uint HurtAddPer
        {
            get { return _hurtAddPer.Value; }
            set { _hurtAddPer.Value = value; }
        }
        public uint HurtAddPerP
        {
            get { return _hurtAddPerP.Value; }
            set { _hurtAddPerP.Value = value; }
        }
        public uint HurtAddPerM
        {
            get { return _hurtAddPerM.Value; }
            set { _hurtAddPerM.Value = value; }
        }

        /// <summary>
        /// Takes the attack type as a raw int. Any value other than AttType.phy, including one
        /// outside the enum, yields the magic figure.
        /// </summary>
        public uint GetHurtAddPerByType(int attType)
        {
            Assets.Scripts.com.game.consts.AttType type = (Assets.Scripts.com.game.consts.AttType)attType;
            if (type == Assets.Scripts.com.game.consts.AttType.phy) return this.HurtAddPerP;
            return this.HurtAddPerM;
        }

        /// <summary>
        /// Same selection rule as GetHurtAddPerByType, applied to the phy and magic HurtRe stats.
        /// </summary>
        public uint GetHurtReByType(int attType)
        {
            var type = (Assets.Scripts.com.game.consts.AttType)attType;
            if (type == Assets.Scripts.com.game.consts.AttType.phy) return this.HurtReP;
            return this.HurtReM;
        }

        public ulong HurtP
        {
            get { return _hurtP.Value; }
            set { _hurtP.Value = value; }
        }
        public ulong HurtM
        {
            get { return _hurtM.Value; }
            set { _hurtM.Value = value; }
        }
        /// <summary>
        /// Compares against the literal 1 instead of the enum. 1 selects HurtP and anything else
        /// selects HurtM.
        /// </summary>
        public ulong GetHurtByType(int attType)
        {
            return attType == 1 ? this.HurtP : this.HurtM;
        }
        public ulong Hurt
        {
            get { return _hurt.Value; }
            set { _hurt.Value = value; }
        }
        public ulong HurtFinal
        {
            get { return _hurtFinal.Value; }
            set { _hurtFinal.Value = value; }
        }

        public uint Speed
        {
            get { return _speed.Value; }
            set { _speed.Value = value; }
        }
        public uint AttSpeed
        {
            get { return _attSpeed.Value; }
            set { _attSpeed.Value = value; }
        }
        public uint RatioFireWall
        {
            get { return _ratioFireWall.Value; }
            set { _ratioFireWall.Value = value; }
        }
        public uint RatioThunder
        {
            get { return _ratioThunder.Value; }
            set { _ratioThunder.Value = value; }
        }
        public uint RatioIceFrost
        {
            get { return _ratioIceFrost.Value; }
            set { _ratioIceFrost.Value = value; }
        }
        public ulong HurtFireWall
        {
            get { return _hurtFireWall.Value; }
            set { _hurtFireWall.Value = value; }
        }
        public ulong HurtThunder
        {
            get { return _hurtThunder.Value; }
            set { _hurtThunder.Value = value; }
        }
        public ulong HurtIceFrost
        {
            get { return _hurtIceFrost.Value; }
            set { _hurtIceFrost.Value = value; }
        }
        public uint CritHurt
        {
            get { return _critHurt.Value; }
            set { _critHurt.Value = value; }
        }
        public uint DefVertigo
        {
            get { return _defVertigo.Value; }
            set { _defVertigo.Value = value; }
        }
        public uint Vertigo
        {
            get { return _vertigo.Value; }
            set { _vertigo.Value = value; }
        }
        public uint Silence
        {
            get { return _silence.Value; }
            set { _silence.Value = value; }
        }
        public uint DefSilence
        {
            get { return _defSilence.Value; }
            set { _defSilence.Value = value; }
        }
        public uint Charm
        {
            get { return _charm.Value; }
            set { _charm.Value = value; }
        }
        public uint DefCharm
        {
            get { return _defCharm.Value; }
            set { _defCharm.Value = value; }
        }
        public uint Freeze
        {
            get { return _freeze.Value; }
            set { _freeze.Value = value; }
        }
        public uint DefFreeze
        {
            get { return _defFreeze.Value; }
            set { _defFreeze.Value = value; }
        }

        public ulong DefFireWall
        {
            get { return _defFireWall.Value; }
            set { _defFireWall.Value = value; }
        }
        public ulong DefThunder
        {
            get { return _defThunder.Value; }
            set { _defThunder.Value = value; }
        }
        public ulong DefIceFrost
        {
            get { return _defIceFrost.Value; }
            set { _defIceFrost.Value = value; }
        }
        public ulong FightPoint
        {
            get { return _fightPoint.Value; }
            set { _fightPoint.Value = value; }
        }

        public uint HurtAdd
        {
            get { return _hurtAdd.Value; }
            set { _hurtAdd.Value = value; }
        }
        public uint Skill1CdRe
        {
            get { return _skill1CdRe.Value; }
            set { _skill1CdRe.Value = value; }
        }
        public uint Skill2CdRe
        {
            get { return _skill2CdRe.Value; }
            set { _skill2CdRe.Value = value; }
        }
        public uint Skill3CdRe
        {
            get { return _skill3CdRe.Value; }
            set { _skill3CdRe.Value = value; }
        }
        public uint Skill4CdRe
        {
            get { return _skill4CdRe.Value; }
            set { _skill4CdRe.Value = value; }
        }
        /// <summary>
        /// Builds a new five-element array on every read, with index 0 fixed at 0. Skill slot n
        /// therefore reads SkillCdRes[n] for n from 1 to 4, and writing into the array changes
        /// nothing.
        /// </summary>
        public uint[] SkillCdRes
        {
            get { return new uint[] { 0, Skill1CdRe, Skill2CdRe, Skill3CdRe, Skill4CdRe }; }
        }
        public uint DefIgnore
        {
            get { return _defIgnore.Value; }
            set { _defIgnore.Value = value; }
        }
        public uint MpRecover
        {
            get { return _mpRecover.Value; }
            set { _mpRecover.Value = value; }
        }
        public uint MpBurn
        {
            get { return _mpBurn.Value; }
            set { _mpBurn.Value = value; }
        }
        public uint Revenge
        {
            get { return _revenge.Value; }
            set { _revenge.Value = value; }
        }
        public uint Combo
        {
            get { return _combo.Value; }
            set { _combo.Value = value; }
        }
        public uint SkillHurtRate
        {
            get { return _skillHurtRate.Value; }
            set { _skillHurtRate.Value = value; }
        }
        public uint HurtAdd_LD
        {
            get { return this._hurtAdd_LD.Value; }
            set { this._hurtAdd_LD.Value = value; }
        }
        public uint HurtAdd_GW
        {
            get { return this._hurtAdd_GW.Value; }
            set { this._hurtAdd_GW.Value = value; }
        }
        public uint HurtResist
        {
            get
            {
                return _hurtResist;
            }
            set
            {
                _hurtResist = value;
            }
        }
        /// <summary>
        /// True when either the explicit flag or state bit 16 is set. Setting false clears only the
        /// explicit flag, so a role with bit 16 set still reads as unbeatable.
        /// </summary>
        public bool IsUnbeatable
        {
            get
            {
                return _isUnbeatable || isNoBeAttack();
            }
            set
            {
                _isUnbeatable = value;
            }
        }

        /**
 * 玩家是否处于眩晕状态
 * @return
 *
 */

        public bool IsVertigo
        {
            get
            {
                return _isVertigo;
            }
            // Kept apart from stateFlag. The equality check only skips an identical write; either
            // way no refresh or event follows.
            set
            {
                if (value != this._isVertigo)
                {
                    _isVertigo = value;
                }
            }
        }
        /// <summary>
        /// Reads bit 32 of stateFlag. This is separate from the numeric Charm stat.
        /// </summary>
        public bool IsCharm()
        {
            return (this.stateFlag & 32u) != 0;
            
        }
        /**
 * 玩家是否处于禁止移动状态
 * @return
 *
 */
        public bool IsNoMove()
        {
            if (this.Id == MeVo.instance.Id && MapMode.DisableInput) return false;//保护人和防守人攻击水晶设为false
            // Outside the local-player case above, bit 1 decides. CheckFlagLimit calls this to
            // stop a walk as soon as the bit is set.
            return (this.stateFlag & 1u) != 0;
        }

        /**
  * 技能禁止移动状态
  * @return
  *
  */
        public bool isNoUseSkill()
        {
            // Bit 2 of stateFlag. Nothing in this class acts on it; it is only reported.
            return (this.stateFlag & 2u) != 0;
        }

        /**
         * 玩家是否处于睡眠状态
         * @return
         *
         */
        public bool isSleep()
        {
            return (this.stateFlag & 4u) != 0;
        }

        /**
  * 玩家是否处于采集状态
  * @return
  *
  */
        public bool IsCollecting()
        {
            // Bit 128 of stateFlag. While it is set, CheckFlagLimit puts collect text over player
            // displays other than the local player's.
            return (this.stateFlag & 128u) != 0;
        }
        public bool IsMeditation()
        {

            // Bit 256 of stateFlag. CheckFlagLimit calls SetMeditationEffect on player displays
            // after every flag write, whether or not this bit changed.
            return (this.stateFlag & 256u) != 0;
        }

        /**
 * 玩家是否处于隐藏状态
 * @return
 *
 */
        public bool isHide()
        {
            // Bit 8 of stateFlag. CheckFlagLimit calls Controller.Me.CheckHide on every flag
            // write.
            return (this.stateFlag & 8u) != 0;
        }

        /**
* 玩家是否处于免疫状态
* @return
*
*/
        public bool IsImmunity()
        {
            return (this.stateFlag & 64u) != 0;
        }

        /**
 * 玩家是否处于无法攻击状态
 * @return
 *
 */
        public bool isNoBeAttack()
        {
            // Bit 16 of stateFlag. SetUnbeatFlag sets this same bit, and IsUnbeatable also reads
            // it.
            return (this.stateFlag & 16u) != 0;
        }

        /**
* 设置玩家处于无法攻击状态
* @return
*
*/
        public void SetUnbeatFlag()
        {
            // ORs in bit 16 on the field directly, bypassing the StateFlag setter. CheckFlagLimit
            // therefore does not run: no hide check, no DATA_HP_UPDATE event and no walk stop.
            this.stateFlag = this.stateFlag | 16u;
        }

        /// <summary>
        /// Shows or hides the effect of every current buff through the controller, and does nothing
        /// without a controller. The buff list itself is not changed.
        /// </summary>
        public void SetBuffEffect(bool bVisible, bool clear = true)
        {
            if (this.Controller == null) return;
            foreach (var buff in buffer)
            {
                Controller.SetBuffEffect(buff.id, bVisible, false);
            }
        }
        /// <summary>
        /// Runs from the StateFlag setter. It needs both Controller and Controller.Me; if either is
        /// null, no refresh happens at all. The DATA_HP_UPDATE event goes to the vo returned by
        /// Controller.GetMeVo(), which need not be this object.
        /// </summary>
        public void CheckFlagLimit()
        {
            if (Controller == null||Controller.Me==null)
            {
                return;
            }
            Controller.Me.CheckHide();
            Controller.GetMeVo().DataUpdate(DATA_HP_UPDATE);
            // A no-move flag stops any walk in progress at once, with StopWalk passed true.
            if (IsNoMove() == true)
            {
                if (Controller != null)
                    Controller.StopWalk(true);
            }
            // The collect text is destroyed on every flag write and rebuilt below only if it is
            // still needed. So it cannot outlive the collecting bit, and repeated writes do not
            // stack copies.
            if (this.goCollectTxt != null)
            {
                GameObject.Destroy(this.goCollectTxt); this.goCollectTxt = null;
            }

            // Only player displays get the collect text and the meditation effect. Casting with
            // "as" and then testing with "is" is true exactly when Me is a PlayerDisplay.
            if (Controller != null && Controller.Me != null && (this.Controller.Me as PlayerDisplay) is PlayerDisplay)
            {
                // The local player, matched by MeVo.instance.Id, never gets this text. Others get
                // the localized text anchored to their name object's transform with an offset of
                // (0, 30).
                if (IsCollecting() && Id != MeVo.instance.Id)
                {
                    this.goCollectTxt = HudView.Instance.AddItem(LanguageManager.GetWord("BaseRoleVo_200"), (Controller.Me as PlayerDisplay).InitNameObj().transform, HudView.Type.Text, 18, new Vector3(0, 30));
                }
                //播放打坐的特效
                (Controller.Me as PlayerDisplay).SetMeditationEffect();
            }

        }


        /// <summary>
        /// Normalizes the buff, stores it with one entry per id, and applies its effect and any
        /// model scale only when the id is new to this role.
        /// </summary>
        public void AddBuff(Com.Game.Module.Buff.BuffData buff)
        {
            // An overlap of 0 is stored as 1 on the buff's pBuff object itself, so every holder of
            // that pBuff sees the change.
            if (buff.pBuff.overlap == 0)
            {
                buff.pBuff.overlap = 1;
            }
            // Removing any entry with the same id before appending keeps one entry per id and
            // moves a refreshed buff to the end. count records whether the id was already present.
            int count = this.buffer.RemoveAll((o) => { return o.id == buff.id; });
            this.buffer.Add(buff);
            // A buff that was already present is replaced silently, so its effect is not
            // restarted. Without a controller the buff is stored with no effect and no scale
            // change.
            if (count <= 0 && this.Controller != null) //防止重复刷新buff特效
            {

                var sysBuffVo = this.Controller.SetBuffEffect(buff.id, true);

                // Only one scaling buff applies at a time: while modeScale is not 1, another
                // scaling buff changes nothing. valueArray[2] is in ten-thousandths, so 5000 gives
                // 0.5 and halves the model's localScale.
                if (modeScale == 1 && sysBuffVo.valueArray.Length > 1 && sysBuffVo.valueArray[0] == 115)
                {
                    modeScale = sysBuffVo.valueArray[2] * 0.0001f;
                    // The original scale is captured only once, so removeBuff can snap back to the
                    // pre-buff size even after several apply and remove cycles.
                    if (modeOriginScale == Vector3.zero)
                        modeOriginScale = this.Controller.transform.localScale;
                    this.Controller.transform.localScale *= modeScale;
                }
            }

        }

        /// <summary>
        /// Returns true only if at least one entry was removed. The effect removal, the shield
        /// restore and the scale undo still run when nothing was removed, as long as a controller
        /// exists.
        /// </summary>
        public bool removeBuff(uint id)
        {
            int count = buffer.RemoveAll((o) => { return o.id == id; });

            if (this.Controller != null)
            {
                var sysBuffVo = this.Controller.SetBuffEffect(id, false);
                // For this buff id on a role of Type 400, the attack controller restores its
                // shield defence. This step requires AttackController to be a
                // MonsterAttackController.
                if (id == 100024 && this.Type == 400)
                {
                    (this.Controller.AttackController as MonsterAttackController).RecoveryShieldDef();
                }

                // Undoes the scale by dividing by modeScale. If the result differs from the saved
                // original, it snaps to the original, then marks no scale as active. For example,
                // (2,2,2) scaled by 0.5 to (1,1,1) divides back to (2,2,2).
                if (modeScale != 1 && sysBuffVo.valueArray.Length > 1 && sysBuffVo.valueArray[0] == 115)
                {

                    this.Controller.transform.localScale /= modeScale;
                    if (modeOriginScale != Vector3.zero && this.Controller.transform.localScale != modeOriginScale) this.Controller.transform.localScale = modeOriginScale;
                    modeScale = 1;

                }
            }
            // This reports only whether the list changed, not whether any effect was removed.
            return count > 0;
        }





        #region


        /***设置属性**/
        public void setAttrByPBase(PCustomDataType.PBaseAttr attr, bool setCurHpMp = true)
        {
            // Copies a server attribute block. Totals are set before current values. With
            // setCurHpMp false, CurHp and CurMp keep their values while the totals change, so
            // current HP can end up above a lowered Hp. AttType comes from the block, and dodge is
            // cast to int.
            this.Hp = attr.hpFull;
            this.Mp = attr.mpFull;
            if (setCurHpMp)
            {
                this.CurHp = attr.hpCur;
                this.CurMp = attr.mpCur;
            }
            this.AttPMin = attr.attPMin;
            this.AttPMax = attr.attPMax;
            this.AttMMin = attr.attMMin;
            this.AttMMax = attr.attMMax;
            this.AttType = (Assets.Scripts.com.game.consts.AttType)attr.attType;
            this.Luck = attr.luck;
            this.DefP = attr.defP;
            this.DefM = attr.defM;
            this.DefRe = attr.defRe;
            this.Hit = attr.hit;
            this.Dodge = (int)attr.dodge;
            this.Crit = attr.crit;
            this.Flex = attr.flex;
            this.HurtReP = attr.hurtReP;
            this.HurtReM = attr.hurtReM;
            this.HurtRe = attr.hurtRe;
            this.Skill1CdRe = attr.skill1CdRe;
            this.Skill2CdRe = attr.skill2CdRe;
            this.Skill3CdRe = attr.skill3CdRe;
            this.Skill4CdRe = attr.skill4CdRe;
            this.DefIgnore = attr.defIgnore;
            this.MpRecover = attr.mpRecover;
            this.MpBurn = attr.mpBurn;
            this.Revenge = attr.revenge;
            this.Combo = attr.combo;
            this.HurtP = attr.hurtP;
            this.HurtM = attr.hurtM;
            this.Hurt = attr.hurt;
            this.HurtFinal = attr.hurtFinal;
            this.Speed = attr.speed;
            this.AttSpeed = attr.attSpeed;
            this.RatioFireWall = attr.ratioFireWall;
            this.RatioThunder = attr.ratioThunder;
            this.RatioIceFrost = attr.ratioIceFrost;
            this.HurtFireWall = attr.hurtFireWall;
            this.HurtThunder = attr.hurtThunder;
            this.HurtIceFrost = attr.hurtIceFrost;
            this.CritHurt = attr.critHurt;
            this.DefVertigo = attr.defVertigo;
            this.Vertigo = attr.vertigo;
            this.Silence = attr.silence;
            this.DefSilence = attr.defSilence;
            this.Charm = attr.charm;
            this.DefCharm = attr.defCharm;
            this.Freeze = attr.freeze;
            this.DefFreeze = attr.defFreeze;
            this.DefFireWall = attr.defFireWall;
            this.DefThunder = attr.defThunder;
            this.DefIceFrost = attr.defIceFrost;
            this.FightPoint = attr.fightPoint;
            this.SkillHurtRate = attr.skillHurtRate;
            this.HurtAddPerP = attr.hurtAddP;
            this.HurtAddPerM = attr.hurtAddM;


        }
        //属性对应表
        public void setAttrByDict(Dictionary<PropertyConst, long> dic)
        {

            // hp is read with the indexer, so the dictionary must contain it or a
            // KeyNotFoundException is thrown. Every other key is optional, and a missing key sets
            // its stat to 0 instead of keeping the old value.
            this.Hp = (ulong)dic[PropertyConst.hp];
            // Values arrive as long and are cast to each stat's width. CurHp, CurMp, AttType,
            // Level and the Skill CD reductions are not set from the dictionary.
            this.Mp = dic.ContainsKey(PropertyConst.mp) ? (uint)dic[PropertyConst.mp] : 0;
            this.AttPMin = (ulong)(dic.ContainsKey(PropertyConst.att_p_min) ? dic[PropertyConst.att_p_min] : 0);
            this.AttPMax = (ulong)(dic.ContainsKey(PropertyConst.att_p_max) ? dic[PropertyConst.att_p_max] : 0);
            this.AttMMin = (ulong)(dic.ContainsKey(PropertyConst.att_m_min) ? dic[PropertyConst.att_m_min] : 0);
            this.AttMMax = (ulong)(dic.ContainsKey(PropertyConst.att_m_max) ? dic[PropertyConst.att_m_max] : 0);

            this.Luck = dic.ContainsKey(PropertyConst.luck) ? (uint)dic[PropertyConst.luck] : 0;
            this.DefP = (ulong)(dic.ContainsKey(PropertyConst.def_p) ? dic[PropertyConst.def_p] : 0);
            this.DefM = (ulong)(dic.ContainsKey(PropertyConst.def_m) ? dic[PropertyConst.def_m] : 0);
            this.DefRe = dic.ContainsKey(PropertyConst.def_re) ? (uint)dic[PropertyConst.def_re] : 0;
            this.Hit = dic.ContainsKey(PropertyConst.hit) ? (uint)dic[PropertyConst.hit] : 0;
            // Dodge is the one signed stat, so it is cast to int instead of uint.
            this.Dodge = dic.ContainsKey(PropertyConst.dodge) ? (int)dic[PropertyConst.dodge] : 0;
            this.Crit = dic.ContainsKey(PropertyConst.crit) ? (uint)dic[PropertyConst.crit] : 0;
            this.Flex = dic.ContainsKey(PropertyConst.flex) ? (uint)dic[PropertyConst.flex] : 0;

            this.HurtReP = dic.ContainsKey(PropertyConst.hurt_re_p) ? (uint)dic[PropertyConst.hurt_re_p] : 0;
            this.HurtReM = dic.ContainsKey(PropertyConst.hurt_re_m) ? (uint)dic[PropertyConst.hurt_re_m] : 0;
            this.HurtRe = dic.ContainsKey(PropertyConst.hurt_re) ? (uint)dic[PropertyConst.hurt_re] : 0;
            this.HurtP = (ulong)(dic.ContainsKey(PropertyConst.hurt_p) ? dic[PropertyConst.hurt_p] : 0);
            this.HurtM = (ulong)(dic.ContainsKey(PropertyConst.hurt_m) ? dic[PropertyConst.hurt_m] : 0);
            this.Hurt = (ulong)(dic.ContainsKey(PropertyConst.hurt) ? dic[PropertyConst.hurt] : 0);
            this.HurtFinal = (ulong)(dic.ContainsKey(PropertyConst.hurt_final) ? dic[PropertyConst.hurt_final] : 0);

            this.Speed = dic.ContainsKey(PropertyConst.speed) ? (uint)dic[PropertyConst.speed] : 0;
            this.AttSpeed = dic.ContainsKey(PropertyConst.att_speed) ? (uint)dic[PropertyConst.att_speed] : 0;

            this.Revenge = dic.ContainsKey(PropertyConst.revenge) ? (uint)dic[PropertyConst.revenge] : 0;
            this.Combo = dic.ContainsKey(PropertyConst.combo) ? (uint)dic[PropertyConst.combo] : 0;
            this.DefIgnore = dic.ContainsKey(PropertyConst.def_ignore) ? (uint)dic[PropertyConst.def_ignore] : 0;
            this.MpBurn = dic.ContainsKey(PropertyConst.mp_burning) ? (uint)dic[PropertyConst.mp_burning] : 0;
            this.MpRecover = dic.ContainsKey(PropertyConst.mp_feedback) ? (uint)dic[PropertyConst.mp_feedback] : 0;

            this.RatioFireWall = dic.ContainsKey(PropertyConst.ratio_fire_wall) ? (uint)dic[PropertyConst.ratio_fire_wall] : 0;
            this.RatioThunder = dic.ContainsKey(PropertyConst.ratio_thunder) ? (uint)dic[PropertyConst.ratio_thunder] : 0;
            this.RatioIceFrost = dic.ContainsKey(PropertyConst.ratio_ice_frost) ? (uint)dic[PropertyConst.ratio_ice_frost] : 0;
            this.HurtFireWall = (ulong)(dic.ContainsKey(PropertyConst.hurt_fire_wall) ? dic[PropertyConst.hurt_fire_wall] : 0);
            this.HurtThunder = (ulong)(dic.ContainsKey(PropertyConst.hurt_thunder) ? dic[PropertyConst.hurt_thunder] : 0);
            this.HurtIceFrost = (ulong)(dic.ContainsKey(PropertyConst.hurt_ice_frost) ? dic[PropertyConst.hurt_ice_frost] : 0);
            this.CritHurt = dic.ContainsKey(PropertyConst.crit_hurt) ? (uint)dic[PropertyConst.crit_hurt] : 0;
            this.DefVertigo = dic.ContainsKey(PropertyConst.def_vertigo) ? (uint)dic[PropertyConst.def_vertigo] : 0;
            this.DefFireWall = (ulong)(dic.ContainsKey(PropertyConst.def_fire_wall) ? dic[PropertyConst.def_fire_wall] : 0);
            this.DefThunder = (ulong)(dic.ContainsKey(PropertyConst.def_thunder) ? dic[PropertyConst.def_thunder] : 0);
            this.DefIceFrost = (ulong)(dic.ContainsKey(PropertyConst.def_ice_frost) ? dic[PropertyConst.def_ice_frost] : 0);

            this.HurtAddPer = dic.ContainsKey(PropertyConst.hurt_add) ? (uint)dic[PropertyConst.hurt_add] : 0;
            this.HurtAddPerM = dic.ContainsKey(PropertyConst.hurt_add_m) ? (uint)dic[PropertyConst.hurt_add_m] : 0;
            this.HurtAddPerP = dic.ContainsKey(PropertyConst.hurt_add_p) ? (uint)dic[PropertyConst.hurt_add_p] : 0;
            this.Vertigo = dic.ContainsKey(PropertyConst.vertigo) ? (uint)dic[PropertyConst.vertigo] : 0;
            this.Silence = dic.ContainsKey(PropertyConst.silence_attr) ? (uint)dic[PropertyConst.silence_attr] : 0;
            this.DefSilence = dic.ContainsKey(PropertyConst.def_silence) ? (uint)dic[PropertyConst.def_silence] : 0;
            this.Charm = dic.ContainsKey(PropertyConst.charm) ? (uint)dic[PropertyConst.charm] : 0;
            this.DefCharm = dic.ContainsKey(PropertyConst.def_charm) ? (uint)dic[PropertyConst.def_charm] : 0;
            this.Freeze = dic.ContainsKey(PropertyConst.freeze) ? (uint)dic[PropertyConst.freeze] : 0;
            this.DefFreeze = dic.ContainsKey(PropertyConst.def_freeze) ? (uint)dic[PropertyConst.def_freeze] : 0;
        }

        /// <summary>
        /// Copies every stat from another vo. setCurHpMp defaults to false here, unlike
        /// setAttrByPBase, so current HP and MP are kept unless asked for. AttType, Level,
        /// HurtResist, buffs and skills are not copied.
        /// </summary>
        public void setAttr(BaseRoleVo attr, bool setCurHpMp = false)
        {
            if (setCurHpMp)
            {
                this.CurHp = attr.CurHp;
                this.CurMp = attr.CurMp;
            }
            // attr.Hp is read through its getter, so a source with ChangedBody set hands over its
            // scaled total.
            this.Hp = attr.Hp;
            this.Mp = attr.Mp;
            this.AttPMin = attr.AttPMin;
            this.AttPMax = attr.AttPMax;
            this.AttMMin = attr.AttMMin;
            this.AttMMax = attr.AttMMax;

            this.Luck = attr.Luck;
            this.DefP = attr.DefP;
            this.DefM = attr.DefM;
            this.DefRe = attr.DefRe;
            this.Hit = attr.Hit;
            this.Dodge = attr.Dodge;
            this.Crit = attr.Crit;
            this.Flex = attr.Flex;

            this.HurtReP = attr.HurtReP;
            this.HurtReM = attr.HurtReM;
            this.HurtRe = attr.HurtRe;
            this.HurtAddPer = attr.HurtAddPer;
            this.HurtAddPerP = attr.HurtAddPerP;
            this.HurtAddPerM = attr.HurtAddPerM;
            this.HurtP = attr.HurtP;
            this.HurtM = attr.HurtM;
            this.Hurt = attr.Hurt;
            this.HurtFinal = attr.HurtFinal;

            this.Speed = attr.Speed;
            this.AttSpeed = attr.AttSpeed;

            this.Revenge = attr.Revenge;
            this.Combo = attr.Combo;
            this.DefIgnore = attr.DefIgnore;
            this.MpBurn = attr.MpBurn;
            this.MpRecover = attr.MpRecover;
            this.Skill1CdRe = attr.Skill1CdRe;
            this.Skill2CdRe = attr.Skill2CdRe;
            this.Skill3CdRe = attr.Skill3CdRe;
            this.Skill4CdRe = attr.Skill4CdRe;

            this.RatioFireWall = attr.RatioFireWall;
            this.RatioThunder = attr.RatioThunder;
            this.RatioIceFrost = attr.RatioIceFrost;
            this.HurtFireWall = attr.HurtFireWall;
            this.HurtThunder = attr.HurtThunder;
            this.HurtIceFrost = attr.HurtIceFrost;
            this.CritHurt = attr.CritHurt;
            this.DefVertigo = attr.DefVertigo;
            this.DefFireWall = attr.DefFireWall;
            this.DefThunder = attr.DefThunder;
            this.DefIceFrost = attr.DefIceFrost;

            this.Vertigo = attr.Vertigo;
            this.Silence = attr.Silence;
            this.DefSilence = attr.DefSilence;
            this.Charm = attr.Charm;
            this.DefCharm = attr.DefCharm;
            this.Freeze = attr.Freeze;
            this.DefFreeze = attr.DefFreeze;
            this.FightPoint = attr.FightPoint;
        }

        /**设置总的属性,累加**/
        public void setAttrByAdd(BaseRoleVo attr)
        {

            // Adds each stat of attr onto this one; for example, Hp 1000 plus 250 gives 1250.
            // CurHp, CurMp, AttType and Level are not touched, so resetHpMp is the step that
            // refills current values to the new totals. The sums are plain unsigned additions with
            // no clamp.
            this.Hp += attr.Hp;
            this.Mp += attr.Mp;
            this.AttPMin += attr.AttPMin;
            this.AttPMax += attr.AttPMax;
            this.AttMMin += attr.AttMMin;
            this.AttMMax += attr.AttMMax;

            this.Luck += attr.Luck;
            this.DefP += attr.DefP;
            this.DefM += attr.DefM;
            this.DefRe += attr.DefRe;
            this.Hit += attr.Hit;
            // Dodge is added as int, so a negative dodge on attr lowers the total.
            this.Dodge += attr.Dodge;
            this.Crit += attr.Crit;
            this.Flex += attr.Flex;

            this.HurtReP += attr.HurtReP;
            this.HurtReM += attr.HurtReM;
            this.HurtRe += attr.HurtRe;
            this.HurtAddPer += attr.HurtAddPer;
            this.HurtAddPerP += attr.HurtAddPerP;
            this.HurtAddPerM += attr.HurtAddPerM;
            this.HurtP += attr.HurtP;
            this.HurtM += attr.HurtM;
            this.Hurt += attr.Hurt;
            this.HurtFinal += attr.HurtFinal;

            this.Speed += attr.Speed;
            this.AttSpeed += attr.AttSpeed;

            this.Revenge += attr.Revenge;
            this.Combo += attr.Combo;
            this.DefIgnore += attr.DefIgnore;
            this.MpBurn += attr.MpBurn;
            this.MpRecover += attr.MpRecover;
            this.Skill1CdRe += attr.Skill1CdRe;
            this.Skill2CdRe += attr.Skill2CdRe;
            this.Skill3CdRe += attr.Skill3CdRe;
            this.Skill4CdRe += attr.Skill4CdRe;

            this.RatioFireWall += attr.RatioFireWall;
            this.RatioThunder += attr.RatioThunder;
            this.RatioIceFrost += attr.RatioIceFrost;
            this.HurtFireWall += attr.HurtFireWall;
            this.HurtThunder += attr.HurtThunder;
            this.HurtIceFrost += attr.HurtIceFrost;
            this.CritHurt += attr.CritHurt;
            this.DefVertigo += attr.DefVertigo;
            this.DefFireWall += attr.DefFireWall;
            this.DefThunder += attr.DefThunder;
            this.DefIceFrost += attr.DefIceFrost;

            this.Vertigo += attr.Vertigo;
            this.Silence += attr.Silence;
            this.DefSilence += attr.DefSilence;
            this.Charm += attr.Charm;
            this.DefCharm += attr.DefCharm;
            this.Freeze += attr.Freeze;
            this.DefFreeze += attr.DefFreeze;
            this.FightPoint += attr.FightPoint;
        }
        /**设置属性**/
        public void setAttrWithDiv(float ratio, bool notHp = false)
        {
            // Passes this object as the source, so every stat is divided in place. Each line reads
            // a property and then writes that same property, so no stat reads an already-divided
            // neighbour.
            setAttrWithDiv(this, ratio, notHp);
        }
        /**设置属性**/
        public void setAttrWithDiv(BaseRoleVo attr, float ratio, bool notHp = false)
        {
            // Each stat becomes the source value divided by ratio, truncated toward zero by the
            // cast. For example, Hp 1000 with ratio 3 gives 333. notHp true leaves CurHp and Hp
            // alone; CurMp and Mp are always divided.
            if (!notHp)
            {
                this.CurHp = (uint)(attr.CurHp / ratio);
                this.Hp = (uint)(attr.Hp / ratio);
            }

            // From here on, every stat is divided whatever the value of notHp, including
            // FightPoint and the Skill CD reductions.
            this.CurMp = (uint)(attr.CurMp / ratio);
            this.Mp = (uint)(attr.Mp / ratio);
            this.AttPMin = (uint)(attr.AttPMin / ratio);
            this.AttPMax = (uint)(attr.AttPMax / ratio);
            this.AttMMin = (uint)(attr.AttMMin / ratio);
            this.AttMMax = (uint)(attr.AttMMax / ratio);

            this.Luck = (uint)(attr.Luck / ratio);
            this.DefP = (uint)(attr.DefP / ratio);
            this.DefM = (uint)(attr.DefM / ratio);
            this.DefRe = (uint)(attr.DefRe / ratio);
            this.Hit = (uint)(attr.Hit / ratio);
            this.Dodge = (int)(attr.Dodge / ratio);
            this.Crit = (uint)(attr.Crit / ratio);
            this.Flex = (uint)(attr.Flex / ratio);

            this.HurtReP = (uint)(attr.HurtReP / ratio);
            this.HurtReM = (uint)(attr.HurtReM / ratio);
            this.HurtRe = (uint)(attr.HurtRe / ratio);
            this.HurtAddPer = (uint)(attr.HurtAddPer / ratio);
            this.HurtAddPerP = (uint)(attr.HurtAddPerP / ratio);
            this.HurtAddPerM = (uint)(attr.HurtAddPerM / ratio);
            this.HurtP = (uint)(attr.HurtP / ratio);
            this.HurtM = (uint)(attr.HurtM / ratio);
            this.Hurt = (uint)(attr.Hurt / ratio);
            this.HurtFinal = (uint)(attr.HurtFinal / ratio);
            this.Speed = (uint)(attr.Speed / ratio);
            this.AttSpeed = (uint)(attr.AttSpeed / ratio);

            this.RatioFireWall = (uint)(attr.RatioFireWall / ratio);
            this.RatioThunder = (uint)(attr.RatioThunder / ratio);
            this.RatioIceFrost = (uint)(attr.RatioIceFrost / ratio);
            this.HurtFireWall = (uint)(attr.HurtFireWall / ratio);
            this.HurtThunder = (uint)(attr.HurtThunder / ratio);
            this.HurtIceFrost = (uint)(attr.HurtIceFrost / ratio);
            this.MpBurn = (uint)(attr.MpBurn / ratio);
            this.MpRecover = (uint)(attr.MpRecover / ratio);
            this.DefIgnore = (uint)(attr.DefIgnore / ratio);
            this.Skill1CdRe = (uint)(attr.Skill1CdRe / ratio);
            this.Skill2CdRe = (uint)(attr.Skill2CdRe / ratio);
            this.Skill3CdRe = (uint)(attr.Skill3CdRe / ratio);
            this.Skill4CdRe = (uint)(attr.Skill4CdRe / ratio);
            this.Revenge = (uint)(attr.Revenge / ratio);
            this.Combo = (uint)(attr.Combo / ratio);
            this.FightPoint = (uint)(attr.FightPoint / ratio);
            this.CritHurt = (uint)(attr.CritHurt / ratio);
            this.DefVertigo = (uint)(attr.DefVertigo / ratio);
            this.DefFireWall = (uint)(attr.DefFireWall / ratio);
            this.DefThunder = (uint)(attr.DefThunder / ratio);
            this.DefIceFrost = (uint)(attr.DefIceFrost / ratio);

            this.Vertigo = (uint)(attr.Vertigo / ratio);
            this.Silence = (uint)(attr.Silence / ratio);
            this.DefSilence = (uint)(attr.DefSilence / ratio);
            this.Charm = (uint)(attr.Charm / ratio);
            this.DefCharm = (uint)(attr.DefCharm / ratio);
            this.Freeze = (uint)(attr.Freeze / ratio);
            this.DefFreeze = (uint)(attr.DefFreeze / ratio);
        }

        /**设置属性**/
        public void resetHpMp()
        {
            // Refills current HP and MP to their totals. Hp is read through its getter, so with
            // ChangedBody set, CurHp becomes the scaled total.
            this.CurHp = this.Hp;
            this.CurMp = this.Mp;
        }

        /// <summary>
        /// Adds the fixed amount first, then scales by percent in ten-thousandths. For example, val
        /// 100, add 20 and percent 5000 give (100 + 20) * 1.5 = 180. A zero percent skips the float
        /// step, so the sum stays exact; otherwise the result passes through float and is truncated
        /// by the cast.
        /// </summary>
        private static uint AddAndMul(uint val,int add,int percent)
        {
            val += (uint)add;
            if(percent!=0)
            val = (uint)(val * (1 + ((float)percent) / 10000));
            return val;
        }
        /// <summary>
        /// The same two steps for the ulong stats. For example, 1000 with add 0 and percent -2000
        /// gives 1000 * 0.8 = 800; a negative percent shrinks the value.
        /// </summary>
        private static ulong AddAndMulLong(ulong val, int add, int percent)
        {
            val += (ulong)add;
            if (percent != 0)
                val = (ulong)(val * (1 + ((float)percent) / 10000));
            return val;
        }
        /// <summary>
        /// Applies one modifier to a single stat: data_fixed is added and data_per scales in
        /// ten-thousandths, through AddAndMul or AddAndMulLong depending on the stat's width. A
        /// type with no case leaves every stat unchanged.
        /// </summary>
        public void SetAttrById(int type, int data_per, int data_fixed)
        {
            switch ((PropertyConst)type)
            {
                // Both the total and the current key change the total and then set the current
                // value equal to it. A damaged role therefore ends at full HP after any HP
                // modifier.
                case PropertyConst.hp:
                case PropertyConst.hp_cur:
                    this.Hp = AddAndMulLong(this.Hp, data_fixed, data_per);
                    this.CurHp = this.Hp;
                    break;
                case PropertyConst.mp:
                case PropertyConst.mp_cur:
                    // Same refill rule for mana: CurMp is set to the new Mp after the change.
                    this.Mp = AddAndMul(this.Mp, data_fixed, data_per);
                    this.CurMp = this.Mp;
                    break;
                case PropertyConst.att_p_min:
                    this.AttPMin = AddAndMulLong(this.AttPMin, data_fixed, data_per);
                    break;
                case PropertyConst.att_p_max:
                    this.AttPMax = AddAndMulLong(this.AttPMax, data_fixed, data_per);
                    break;
                case PropertyConst.att_m_min:
                    this.AttMMin = AddAndMulLong(this.AttMMin, data_fixed, data_per);
                    break;
                case PropertyConst.att_m_max:
                    this.AttMMax = AddAndMulLong(this.AttMMax, data_fixed, data_per);
                    break;

                case PropertyConst.luck:
                    this.Luck = AddAndMul(this.Luck, data_fixed, data_per);
                    break;
                case PropertyConst.def_p:
                    this.DefP = AddAndMulLong(this.DefP, data_fixed, data_per);
                    break;
                case PropertyConst.def_m:
                    this.DefM = AddAndMulLong(this.DefM, data_fixed, data_per);
                    break;
                case PropertyConst.def_re:
                    this.DefRe = AddAndMul(this.DefRe, data_fixed, data_per);
                    break;
                case PropertyConst.hit:
                    this.Hit = AddAndMul(this.Hit, data_fixed, data_per);
                    break;
                case PropertyConst.dodge:
                    // Dodge is signed, so it is converted to uint for the helper and back to int.
                    this.Dodge = (int)AddAndMul((uint)this.Dodge, data_fixed, data_per);
                    break;
                case PropertyConst.crit:
                    this.Crit = AddAndMul(this.Crit, data_fixed, data_per);
                    break;
                case PropertyConst.flex:
                    this.Flex = AddAndMul(this.Flex, data_fixed, data_per);
                    break;

                case PropertyConst.hurt_re_p:
                    this.HurtReP = AddAndMul(this.HurtReP, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_re_m:
                    this.HurtReM = AddAndMul(this.HurtReM, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_re:
                    this.HurtRe = AddAndMul(this.HurtRe, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_add:
                    this.HurtAddPer = AddAndMul(this.HurtAddPer, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_add_p:
                    this.HurtAddPerP = AddAndMul(this.HurtAddPerP, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_add_m:
                    this.HurtAddPerM = AddAndMul(this.HurtAddPerM, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_p:
                    this.HurtP = AddAndMulLong(this.HurtP, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_m:
                    this.HurtM = AddAndMulLong(this.HurtM, data_fixed, data_per);
                    break;
                case PropertyConst.hurt:
                    this.Hurt = AddAndMulLong(this.Hurt, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_final:
                    this.HurtFinal = AddAndMulLong(this.HurtFinal, data_fixed, data_per);
                    break;

                case PropertyConst.speed:
                    this.Speed = AddAndMul(this.Speed, data_fixed, data_per);
                    break;
                case PropertyConst.att_speed:
                    break;


                case PropertyConst.ratio_fire_wall:
                    this.RatioFireWall = AddAndMul(this.RatioFireWall, data_fixed, data_per);
                    break;
                case PropertyConst.ratio_thunder:
                    this.RatioThunder = AddAndMul(this.RatioThunder, data_fixed, data_per);
                    break;
                case PropertyConst.ratio_ice_frost:
                    this.RatioIceFrost = AddAndMul(this.RatioIceFrost, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_fire_wall:
                    this.HurtFireWall = AddAndMulLong(this.HurtFireWall, data_fixed, data_per);
                    break;
                case PropertyConst.crit_hurt:
                    this.CritHurt = AddAndMul(this.CritHurt, data_fixed, data_per);
                    break;
                case PropertyConst.def_vertigo:
                    this.DefVertigo = AddAndMul(this.DefVertigo, data_fixed, data_per);
                    break;
                case PropertyConst.vertigo:
                    this.Vertigo = AddAndMul(this.Vertigo, data_fixed, data_per);
                    break;
                case PropertyConst.silence_attr:
                    this.Silence = AddAndMul(this.Silence, data_fixed, data_per);
                    break;
                case PropertyConst.def_silence:
                    this.DefSilence = AddAndMul(this.DefSilence, data_fixed, data_per);
                    break;
                case PropertyConst.charm_attr:
                    this.Charm = AddAndMul(this.Charm, data_fixed, data_per);
                    break;
                case PropertyConst.def_charm:
                    this.DefCharm = AddAndMul(this.DefCharm, data_fixed, data_per);
                    break;
                case PropertyConst.freeze:
                    this.Freeze = AddAndMul(this.Freeze, data_fixed, data_per);
                    break;
                case PropertyConst.def_freeze:
                    this.DefFreeze = AddAndMul(this.DefFreeze, data_fixed, data_per);
                    break;
                case PropertyConst.def_fire_wall:
                    this.DefFireWall = AddAndMulLong(this.DefFireWall, data_fixed, data_per);
                    break;
                case PropertyConst.def_thunder:
                    this.DefThunder = AddAndMulLong(this.DefThunder, data_fixed, data_per);
                    break;
                case PropertyConst.def_ice_frost:
                    this.DefIceFrost = AddAndMulLong(this.DefIceFrost, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_thunder:
                    this.HurtThunder = AddAndMulLong(this.HurtThunder, data_fixed, data_per);
                    break;
                case PropertyConst.hurt_ice_frost:
                    this.HurtIceFrost = AddAndMulLong(this.HurtIceFrost, data_fixed, data_per);
                    break;
                case PropertyConst.revenge:
                    this.Revenge = AddAndMul(this.Revenge, data_fixed, data_per);
                    break;
                case PropertyConst.combo:
                    this.Combo = AddAndMul(this.Combo, data_fixed, data_per);
                    break;

                case PropertyConst.def_ignore:
                    this.DefIgnore = AddAndMul(this.DefIgnore, data_fixed, data_per);
                    break;
                case PropertyConst.mp_burning:
                    this.MpBurn = AddAndMul(this.MpBurn, data_fixed, data_per);
                    break;
                case PropertyConst.mp_feedback:
                    this.MpRecover = AddAndMul(this.MpRecover, data_fixed, data_per);
                    break;
                case PropertyConst.cd_reduce_1:
                    this.Skill1CdRe = AddAndMul(this.Skill1CdRe, data_fixed, data_per);
                    break;
                case PropertyConst.cd_reduce_2:
                    this.Skill2CdRe = AddAndMul(this.Skill2CdRe, data_fixed, data_per);
                    break;
                case PropertyConst.cd_reduce_3:
                    this.Skill3CdRe = AddAndMul(this.Skill3CdRe, data_fixed, data_per);
                    break;
                case PropertyConst.cd_reduce_4:
                    this.Skill4CdRe = AddAndMul(this.Skill4CdRe, data_fixed,data_per);
                    break;
            }
        }
        /// <summary>
        /// Overwrites one stat with an absolute value, widened from uint for the ulong stats. Keys
        /// with no case leave everything unchanged; these include hp_cur, mp_cur, vertigo,
        /// silence_attr, charm and freeze. CurHp and CurMp are not refilled when Hp or Mp change
        /// here.
        /// </summary>
        public void SetAttrById(int type, uint value)
        {
            switch ((PropertyConst)type)
            {
                case PropertyConst.hp:
                    this.Hp = value;
                    break;
                case PropertyConst.mp:
                    this.Mp = value;
                    break;
                case PropertyConst.att_p_min:
                    this.AttPMin = value;
                    break;
                case PropertyConst.att_p_max:
                    this.AttPMax = value;
                    break;
                case PropertyConst.att_m_min:
                    this.AttMMin = value;
                    break;
                case PropertyConst.att_m_max:
                    this.AttMMax = value;
                    break;
                case PropertyConst.luck:
                    this.Luck = value;
                    break;
                case PropertyConst.def_p:
                    this.DefP = value;
                    break;
                case PropertyConst.def_m:
                    this.DefM = value;
                    break;
                case PropertyConst.def_re:
                    this.DefRe = value;
                    break;
                case PropertyConst.hit:
                    this.Hit = value;
                    break;
                case PropertyConst.dodge:
                    // The uint value is cast to int for the signed Dodge stat.
                    this.Dodge = (int)value;
                    break;
                case PropertyConst.crit:
                    this.Crit = value;
                    break;
                case PropertyConst.flex:
                    this.Flex = value;
                    break;
                case PropertyConst.mp_burning:
                    this.MpBurn= value;
                    break;
                case PropertyConst.mp_feedback:
                    this.MpRecover= value;
                    break;
                case PropertyConst.def_ignore:
                    this.DefIgnore = value;
                    break;
                case PropertyConst.cd_reduce_1:
                    this.Skill1CdRe = value;
                    break;
                case PropertyConst.cd_reduce_2:
                    this.Skill2CdRe = value;
                    break;
                case PropertyConst.cd_reduce_3:
                    this.Skill3CdRe = value;
                    break;
                case PropertyConst.cd_reduce_4:
                    this.Skill4CdRe = value;
                    break;
                case PropertyConst.revenge :
                    this.Revenge = value;
                    break;
                case PropertyConst.combo:
                    this.Combo = value;
                    break;

                case PropertyConst.hurt_re_p:
                    this.HurtReP = value;
                    break;
                case PropertyConst.hurt_re_m:
                    this.HurtReM = value;
                    break;
                case PropertyConst.hurt_re:
                    this.HurtRe = value;
                    break;
                case PropertyConst.hurt_add:
                    this.HurtAddPer = value;
                    break;
                case PropertyConst.hurt_add_p:
                    this.HurtAddPerP = value;
                    break;
                case PropertyConst.hurt_add_m:
                    this.HurtAddPerM = value;
                    break;
                case PropertyConst.hurt_p:
                    this.HurtP = value;
                    break;
                case PropertyConst.hurt_m:
                    this.HurtM = value;
                    break;
                case PropertyConst.hurt:
                    this.Hurt = value;
                    break;
                case PropertyConst.hurt_final:
                    this.HurtFinal = value;
                    break;

                case PropertyConst.speed:
                    this.Speed = value;
                    break;
                case PropertyConst.att_speed:
                    this.AttSpeed = value;
                    break;


                case PropertyConst.ratio_fire_wall:
                    this.RatioFireWall = value;
                    break;
                case PropertyConst.ratio_thunder:
                    this.RatioThunder = value;
                    break;
                case PropertyConst.ratio_ice_frost:
                    this.RatioIceFrost = value;
                    break;
                case PropertyConst.hurt_fire_wall:
                    this.HurtFireWall = value;
                    break;
                case PropertyConst.hurt_thunder:
                    this.HurtThunder = value;
                    break;
                case PropertyConst.hurt_ice_frost:
                    this.HurtIceFrost = value;
                    break;
                case PropertyConst.crit_hurt:
                    this.CritHurt = value;
                    break;
                case PropertyConst.def_vertigo:
                    this.DefVertigo = value;
                    break;
                case PropertyConst.def_fire_wall:
                    this.DefFireWall = value;
                    break;
                case PropertyConst.def_thunder:
                    this.DefThunder = value;
                    break;
                case PropertyConst.def_ice_frost:
                    this.DefIceFrost = value;
                    break;
            }
        }

        /// <summary>
        /// Refine config ids. Assign them only through the refineSkills setter, so that refineDic
        /// stays in step with this list.
        /// </summary>
        private List<uint> _refineSkills = new List<uint>();

        public List<uint> refineSkills
        {
            get { return _refineSkills; }
            // Assigning rebuilds refineDic from scratch, keyed by each refine entry's skill_group.
            // When two ids share a group, the later one in the list wins. Changes made to the list
            // after assignment do not update the dictionary.
            set
            {
                _refineSkills = value;
                _refineDic.Clear();
                for (int i = 0; i < _refineSkills.Count; i++)
                {
                    var sysRefine = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(_refineSkills[i]);
                    // Indexer assignment overwrites rather than throwing on a repeated group,
                    // which is what lets later entries replace earlier ones.
                    _refineDic[(uint)sysRefine.skill_group] = sysRefine;
                }
            }
        }
        /// <summary>
        /// Filled only by the refineSkills setter. The refineDic property has only a getter but
        /// returns this same dictionary, so callers can still edit it.
        /// </summary>
        private Dictionary<uint, data.SysSkillRefineVo> _refineDic = new Dictionary<uint, SysSkillRefineVo>();
        public Dictionary<uint, SysSkillRefineVo> refineDic
        {
            get { return _refineDic; }
        }
        #endregion
    }
}
