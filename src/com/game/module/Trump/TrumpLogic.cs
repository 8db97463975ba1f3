/*
 * Builds client-side TrumpVo objects from server trump records (PTrump, PTrumpSetInfo,
 * PTrumpBattle, PTrumpSnapshot), computes their attribute dictionaries from config tables, and
 * answers UI questions such as whether a trump can be summoned, evolved, levelled or broken
 * through. Construction runs through the GeneralActiveTrumpVo overloads: the first record becomes
 * the result, later records add their attributes, suit skills and talent special effects, then
 * current HP is chosen from the map and death state before BuffMode stores the base attributes.
 * Attribute totals come from calcTrumpAllProperty, which merges per-source dictionaries (base,
 * marks, skills, guard, fetter, equipment, training), splits combined keys into their parts,
 * applies ten-thousandth percent bonuses and adds the owned assist trumps. InitConfig must run
 * before any SysTrumps-based lookup, while SysTrumpExpGoods is built lazily on its first read and
 * then kept.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Buff;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    // 宠物(灵宝)逻辑
    class TrumpLogic
    {
        /// <summary>
        /// 装备栏个数
        /// </summary>
        public const byte NormalSkillCount = 3;
        /// <summary>
        /// 最大技能栏数
        /// </summary>
        public const byte LearnSkillMax = 16;
        /// <summary>
        /// Filter used by checkTrumpCanSummon and checkUpgradeOrTopoTipsOrEvolveSummon: Normal
        /// skips configs whose title is 4 or more, GodPet skips titles below 4, and All skips
        /// nothing.
        /// </summary>
        public enum TitleType
        {
            /// <summary>
            /// 除神灵之外
            /// </summary>
            Normal = 0,
            /// <summary>
            /// 神灵
            /// </summary>
            GodPet = 1,
            /// <summary>
            /// 全部
            /// </summary>
            All = 2,
        }

        /// <summary>
        /// Every SysTrumpVo in the config table, filled by InitConfig in the table dictionary's
        /// enumeration order; it stays null until then, which checkTrumpCanSummon treats as nothing
        /// to summon and GetSysTrumpVoBySoulId cannot iterate.
        /// </summary>
        public static List<com.game.data.SysTrumpVo> SysTrumps { get; private set; }

        /// <summary>
        /// Number of config entries, incremented once for each entry InitConfig adds to SysTrumps.
        /// </summary>
        public static int AllNum { get; private set; }
        public static byte TrumpSkillMaxLv = 100;
        /// <summary>
        /// Evolution cap: CanEvolve reports false once a trump's evolution reaches this value.
        /// </summary>
        public static byte MaxEvlove = 13;
        /// <summary>
        /// Quality cap: CanUpgradeOrTopo refuses a breakthrough once quality is at or above this
        /// value.
        /// </summary>
        public static byte MaxQuality = 15;
        /// <summary>
        /// Minimum quality for each normal-skill slot, indexed by slot from zero; CreatePTrump
        /// keeps slot i's skill only when quality reaches entry i, so a config normal_skill list
        /// must have at most three entries, and GetNormalSkillOpenCondition reads it with a 1-based
        /// slot.
        /// </summary>
        public static byte[] NormalSkillOpenQuality = new byte[3] { 0, 1, 2 };

        /// <summary>
        /// Player level threshold read by TalentSkillIsOpen; with zero, every non-negative player
        /// level counts as open.
        /// </summary>
        public static uint TalentSkillOpenLv = 0;
        /// <summary>
        /// Cache behind SysTrumpExpGoods; null means the item table has not been scanned yet.
        /// </summary>
        private static List<SysItemVo> _sysTrumpExpGoods;
        public TrumpLogic()
        {
        }

        /// <summary>
        /// Minimum evolution needed to break through to targetQuality: none up to quality 5,
        /// otherwise targetQuality minus 2, so a target of 8 needs evolution 6 and a target of 5
        /// needs 0. CanUpgradeOrTopo calls it with the current quality plus one.
        /// </summary>
        public static byte GetTopoNeedEvlove(byte targetQuality)
        {
            return targetQuality <= 5 ? (byte)0 : (byte)(targetQuality - 2);
        }

        /// <summary>
        /// Scans the whole item table once, keeping the items GoodsConst.isTrumpExpItem accepts,
        /// and returns the same cached list on every later read; the cache is never reset, so item
        /// config loaded after the first read is not picked up.
        /// </summary>
        public static List<SysItemVo> SysTrumpExpGoods
        {
            get
            {
                // Only a null cache triggers the scan; an empty result is still a non-null list
                // and is kept as is.
                if (_sysTrumpExpGoods == null)
                {
                    _sysTrumpExpGoods = new List<SysItemVo>();
                    var dic = BaseDataMgr.instance.GetDicByType<SysItemVo>();
                    foreach (SysItemVo vo in dic.Values)
                    {
                        if (GoodsConst.isTrumpExpItem(vo))
                        {
                            _sysTrumpExpGoods.Add(vo);
                        }
                    }
                }
                return _sysTrumpExpGoods;
            }
        }
        /// <summary>
        /// Replaces SysTrumps with a fresh list of all config values and bumps AllNum once per
        /// value; callers such as GetSysTrumpVoBySoulId and checkTrumpCanSummon depend on it having
        /// run.
        /// </summary>
        public static void InitConfig()
        {
            SysTrumps = new List<SysTrumpVo>();
            foreach (SysTrumpVo vo in BaseDataMgr.instance.GetDicByType<SysTrumpVo>().Values)
            {
                SysTrumps.Add(vo);
                AllNum++;
            }
        }

        /// <summary>
        /// 添加他人灵宝
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="pList"></param>
        public static void AddOtherTrumpList(PlayerVo vo, List<PCustomDataType.PTrumpSetInfo> pList)
        {
            // A missing player or list leaves the player unchanged.
            if (vo == null || pList == null)
            {
                return;
            }
            for (int i = 0; i < pList.Count; i++)
            {
                PTrumpSetInfo info = pList[i];
                TrumpVo trump = CreateTrumpVOByPTrumpSetInfo(info);
                if (trump != null)
                {
                    // Another player's trump starts at full HP, replacing the hp from the set info
                    // that CreateTrumpVOByPTrumpSetInfo stored.
                    trump.CurHp = trump.Hp;
                    // The wire group number is 1-based, so group 1 lands in groupTrumpList[0]; a
                    // group of 0 or past the list's count throws.
                    vo.groupTrumpList[(int)info.group - 1].Add(trump);
                }
            }

            // Only the first non-empty group becomes active: its trumps are attached to the player
            // and currTrumpGroup gets its 1-based number, so groups that are empty, two trumps,
            // empty give currTrumpGroup 2. Later groups stay stored but unattached.
            for (int i = 0; i < vo.groupTrumpList.Count; i++)
            {
                var group = vo.groupTrumpList[i];
                if (group.Count > 0)
                {
                    foreach (TrumpVo t in group)
                    {
                        vo.AddLingBaoVO(t);
                    }
                    vo.currTrumpGroup = i + 1;
                    break;
                }
            }
        }

        /// <summary>
        /// 添加灵宝
        /// </summary>
        /// <param name="vo"></param>
        /// <param name="pList"></param>
        public static void AddPlayerVOTrumpList(PlayerVo vo, List<PCustomDataType.PTrumpSetInfo> pList)
        {
            // Unlike AddOtherTrumpList, every trump is attached whatever its group, and CurHp
            // keeps the set info's hp.
            if (vo == null || pList == null)
            {
                return;
            }
            for (int i = 0; i < pList.Count; i++)
            {
                PTrumpSetInfo info = pList[i];
                TrumpVo trump = CreateTrumpVOByPTrumpSetInfo(info);
                if (trump != null)
                {
                    vo.AddLingBaoVO(trump);
                }
            }
        }

        /// <summary>
        /// 通过灵宝集合数据创建对应的trumpVO
        /// </summary>
        /// <param name="trumpList"></param>
        /// <returns></returns>
        public static TrumpVo CreateTrumpVOByPTrumpSetInfo(PTrumpSetInfo setInfo)
        {
            // Built from the record list and the server attribute block with petHp 0 and map 0;
            // the group, set and hp fields are then copied over, so CurHp always ends as
            // setInfo.hp whatever GeneralActiveTrumpVo chose.
            TrumpVo trump = GeneralActiveTrumpVo(setInfo.petInfo, setInfo.petAttr, 0);
            trump.group = setInfo.group;
            trump.set = setInfo.set;
            trump.CurHp = setInfo.hp;
            return trump;
        }

        /// <summary>
        /// 获取灵宝行头的格数
        /// </summary>
        /// <param name="t">行头珍贵度</param>
        /// <returns></returns>
        public static int GetTrumpTitleGrid(int t)
        {
            // Grid count for title rarity 1 to 4 is 8, 10, 12 and 14, two more per step; any other
            // value, including 0, gives 0.
            int grid = 0;
            switch (t)
            {
                case 1:
                    grid = 8;
                    break;
                case 2:
                    grid = 10;
                    break;
                case 3:
                    grid = 12;
                    break;
                case 4:
                    grid = 14;
                    break;
            }
            return grid;
        }

        /// <summary>
        /// Linear search over SysTrumps returning the first config whose soul_id matches, or null
        /// when none does; InitConfig must have filled SysTrumps first.
        /// </summary>
        public static SysTrumpVo GetSysTrumpVoBySoulId(uint soulId)
        {
            foreach (SysTrumpVo vo in SysTrumps)
            {
                if (vo.soul_id == soulId)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// 生成灵宝VO
        /// </summary>
        /// <param name="trumpList"></param>
        /// <returns></returns>
        public static TrumpVo GeneralActiveTrumpVo(List<PTrump> trumpList, ulong petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            // No pre-made result is passed, so the VO is built from trumpList[0] by CreateTrumpVo
            // and carries no server attribute block.
            return GeneralActiveTrumpVo(null, trumpList, petHp, isMine, isDead, mapId);
        }

        public static TrumpVo GeneralActiveTrumpVo(PTrump ptrump, ulong petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            // Wraps the single record in a one-element list, so the loops over secondary trumps do
            // nothing, while the suit lookup still runs with this one trumpId.
            List<PTrump> trumpList = new List<PTrump>();
            trumpList.Add(ptrump);
            return GeneralActiveTrumpVo(null, trumpList, petHp, isMine, isDead, mapId);
        }

        public static TrumpVo GeneralActiveTrumpVo(List<PTrump> trumpList, PBaseAttr attr, ulong petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            // The VO is created here so the server attribute block is attached before SetTrumpVo
            // fills the identity fields in the shared builder.
            TrumpVo trump = new TrumpVo();
            trump.attr = attr;
            return GeneralActiveTrumpVo(trump, trumpList, petHp, isMine, isDead, mapId);
        }

        public static TrumpVo GeneralActiveTrumpVo(PTrumpBattle pTrumpBattle, PBaseAttr attr, ulong petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            TrumpVo trump = new TrumpVo();
            trump.attr = attr;
            // The battle record is converted to a PTrump first; this call passes only the result
            // and list, so the callee runs with its default hp, ownership, death and map
            // arguments, and the object created here is what is returned.
            GeneralActiveTrumpVo(trump, new List<PTrump> { PTrumpBattle2PTrump(pTrumpBattle) });
            return trump;
        }

        public static PTrump PTrumpBattle2PTrump(PTrumpBattle p)
        {
            // Copies identity, level, skills, quality, evolution and magic; fields not listed
            // here, such as marks, equips, guard list, training data and fetters, keep a new
            // PTrump's defaults, so attribute sums from those sources see nothing for a converted
            // record.
            var pTrump = new PTrump
            {
                id = p.id,
                name = p.name,
                trumpId = p.trumpId,
                level = p.level,
                talentSkill = p.talentSkill,
                normalSkills = p.normalSkills,
                rebirthSkill1 = p.rebirthSkill1,
                rebirthSkill2 = p.rebirthSkill2,
                quality = p.quality,
                evolution = p.evolution,
                magic = p.magic
            };
            return pTrump;
        }

        /// <summary>
        /// Shared builder: the first record defines the returned trump, records after it add their
        /// own attributes and talent effects, active suits add skill attributes and effects, and
        /// current HP is finally chosen from the map, the death flag and petHp. Returns null only
        /// for a dead trump on a map where pet_revive is 0.
        /// </summary>
        public static TrumpVo GeneralActiveTrumpVo(TrumpVo result, List<PTrump> trumpList, ulong petHp = 0, bool isMine = true, bool isDead = false, uint mapId = 0)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // mapVo is only read here when isDead is true; on a map whose pet_revive is 0 a dead
            // trump is not built at all, so callers passing isDead must handle null.
            if (isDead && mapVo.pet_revive == 0)//死掉的灵宝不显示
            {
                return null;
            }
            // With no result given, a new TrumpVo is made from the first record; otherwise the
            // given object, which may already hold a server attribute block, only gets its
            // identity fields set, with roleId 0 meaning the local player.
            if (result == null)
            {
                result = CreateTrumpVo(trumpList[0]);
            }
            else
            {
                SetTrumpVo(trumpList[0], result, 0);
            }

            // Holds the trumpIds of every record, the first included, so getActiveSuits can tell
            // which suits the whole lineup completes.
            List<uint> equipList = new List<uint>();
            equipList.Add(trumpList[0].trumpId);

            //获取当前场上灵宝套装属性
            for (int i = 1; i < trumpList.Count; i++)
            {
                // Each secondary record becomes a temporary VO whose attributes are added into the
                // result through setAttrByAdd followed by resetHpMp.
                TrumpVo item = CreateTrumpVo(trumpList[i]);
                AddTrumpProperty(result, item);
                equipList.Add(trumpList[i].trumpId);
                // A talent skill with no config gives null, which ParseSpecEffect ignores.
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(item.talentSkill);
                //特殊天赋效果处理
                ParseSpecEffect(result, skill);
            }
            // Suits are looked up for the normal group type with all ids on the field; each active
            // suit contributes one effect skill.
            List<SysTrumpSuit> equipStatel = Singleton<TrumpChoiceMode>.Instance.getActiveSuits(equipList, true, TRUMP_GROUP_TYPE.NORMAL);

            for (int i = 0; i < equipStatel.Count; i++)
            {
                SysTrumpSuit vo = equipStatel[i];
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo((uint)vo.effect_skill);
                // A key of 0 means the suit skill grants no attribute, but its special effect is
                // still parsed below.
                if (skill.key != 0)
                {
                    AddTrumpPropertyByType(result, skill.key, skill.data_per, skill.data_fixed);
                }
                //特殊天赋效果处理
                ParseSpecEffect(result, skill);
            }

            //神羽使用，神羽进行了升级后，获得额外属性奖励
            for (int i = 1; i < trumpList.Count; i++)
            {
                // Second pass over the secondary records: those whose talent skill has spcID 11
                // and a non-zero key also add that skill's percent and fixed values as attributes,
                // on top of the effect recorded in the first pass.
                SysTrumpVo trumpConfig = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpList[i].trumpId);
                SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(trumpList[i].talentSkill);
                if (skill.spcID == 11 && skill.key != 0)
                {
                    AddTrumpPropertyByType(result, skill.key, skill.data_per, skill.data_fixed);
                }
            }

            // On maps of type 3, subtype 7, current HP comes from the FENG_YUN_BANG group's stored
            // value, read as ten-thousandths of max HP and capped at 10000, so a stored 2500 with
            // Hp 8000 gives CurHp 2000.
            if (mapVo != null && mapVo.type == 3 && mapVo.subtype == 7)
            {
                uint hp = Singleton<LingBaoGroupMode>.Instance.getPetHp(TRUMP_GROUP_TYPE.FENG_YUN_BANG, TrumpVo.long2int(result.Id));
                hp = Math.Min(hp, 10000);
                result.CurHp = (uint)(hp * 0.0001f * result.Hp);
            }
            else if (isDead) //灵宝死亡处于安全区
            {
                result.CurHp = 0;
            }
            else if (petHp != 0)
            {
                result.CurHp = petHp;
            }

            // The base attribute snapshot is taken after every addition above, so it includes
            // secondary trump, suit and special contributions and the chosen current HP.
            Singleton<BuffMode>.Instance.SaveTrumpBaseAttr(result);

            return result;
        }

        /// <summary>
        /// 天赋技能处理
        /// </summary>
        /// <param name="trumpVo"></param>
        /// <param name="skill"></param>
        private static void ParseSpecEffect(TrumpVo trumpVo, SysSkillBaseVo skill)
        {
            if (skill == null)
            {
                return;
            }
            TrumpSpecialEffectVo vo = new TrumpSpecialEffectVo();
            switch (skill.spcID)
            {
                // Rate comes from buff_condition; the two buff ids and the skill name are set only
                // when buff_id has at least two entries, while the buff target is always set.
                case (int)TRUMP_EFFECT_TYPE.RATE_ADD_BUFFER:
                    vo.rate = skill.buff_condition;
                    int[] rateBuffIds = skill.buff_id;
                    if (rateBuffIds.Length > 1)
                    {
                        vo.intArg1 = rateBuffIds[0];
                        vo.intArg2 = rateBuffIds[1];
                        vo.strArg = skill.name;
                    }
                    vo.intArg3 = skill.buff_target;
                    break;

                case (int)TRUMP_EFFECT_TYPE.LAST_HIT_ADD_BUFFER:
                    int[] lastHitBuffArgs = skill.spcArg;
                    // Needs at least three spcArg values: rate, then two integer arguments.
                    if (lastHitBuffArgs.Length > 2)
                    {
                        vo.rate = lastHitBuffArgs[0];
                        vo.intArg1 = lastHitBuffArgs[1];
                        vo.intArg2 = lastHitBuffArgs[2];
                    }
                    break;

                case (int)TRUMP_EFFECT_TYPE.CALL_EVIL_HIT:
                    int[] callEvilArgs = skill.spcArg;
                    if (callEvilArgs.Length > 1)
                    {
                        vo.rate = callEvilArgs[0];
                        vo.intArg1 = callEvilArgs[1];
                    }
                    break;

                // Needs at least five spcArg values: the first three become integer arguments and
                // the last two form the effects pair.
                case (int)TRUMP_EFFECT_TYPE.EXCHANGE_SKILL:
                    int[] exchangeSkillArgs = skill.spcArg;
                    if (exchangeSkillArgs.Length > 4)
                    {
                        vo.intArg1 = exchangeSkillArgs[0];
                        vo.intArg2 = exchangeSkillArgs[1];
                        vo.intArg3 = exchangeSkillArgs[2];
                        vo.effects = new int[2] { exchangeSkillArgs[3], exchangeSkillArgs[4] };
                    }
                    break;

                // Mixes two sources: rate from buff_condition, two buff ids from buff_id when it
                // has two or more, and the third argument from the first spcArg value when
                // present.
                case (int)TRUMP_EFFECT_TYPE.START_GRID_ADD_BUFF:
                    vo.rate = skill.buff_condition;
                    int[] startGridArgs = skill.buff_id;
                    if (startGridArgs.Length > 1)
                    {
                        vo.intArg1 = startGridArgs[0];
                        vo.intArg2 = startGridArgs[1];
                    }
                    startGridArgs = skill.spcArg;
                    if (startGridArgs.Length > 0)
                    {
                        vo.intArg3 = startGridArgs[0];
                    }
                    break;

                // Needs four spcArg values; the fourth is stored as startEffect rather than as an
                // integer argument.
                case (int)TRUMP_EFFECT_TYPE.START_PLAY_SP_EFFECT:
                    int[] startEffectArgs = skill.spcArg;
                    if (startEffectArgs.Length > 3)
                    {
                        vo.intArg1 = startEffectArgs[0];
                        vo.intArg2 = startEffectArgs[1];
                        vo.intArg3 = startEffectArgs[2];
                        vo.startEffect = startEffectArgs[3];
                    }
                    break;

                case (int)TRUMP_EFFECT_TYPE.PET_ELEMENT_SPDEF_ADD:
                    int[] elementSpDefArgs = skill.spcArg;
                    if (elementSpDefArgs.Length > 2)
                    {
                        vo.intArg1 = elementSpDefArgs[0];
                        vo.intArg2 = elementSpDefArgs[1];
                        vo.intArg3 = elementSpDefArgs[2];
                    }
                    break;

                case (int)TRUMP_EFFECT_TYPE.CLEAR_FIRE_ADD_BUFF:
                    int[] clearFireBuffArgs = skill.spcArg;
                    if (clearFireBuffArgs.Length > 2)
                    {
                        vo.intArg1 = clearFireBuffArgs[0];
                        vo.intArg2 = clearFireBuffArgs[1];
                        vo.intArg3 = clearFireBuffArgs[2];
                    }
                    break;

                // The raw value 31 is matched directly rather than through TRUMP_EFFECT_TYPE; it
                // is read like the other three-argument cases.
                case 31:
                    int[] intervalHealArgs = skill.spcArg;
                    if (intervalHealArgs.Length > 2)
                    {
                        vo.intArg1 = intervalHealArgs[0];
                        vo.intArg2 = intervalHealArgs[1];
                        vo.intArg3 = intervalHealArgs[2];
                    }
                    break;

                // Needs four spcArg values: rate followed by three integer arguments.
                case (int)TRUMP_EFFECT_TYPE.DAMAGE_ADD_BUFF:
                    int[] damageBuffArgs = skill.spcArg;
                    if (damageBuffArgs.Length > 3)
                    {
                        vo.rate = damageBuffArgs[0];
                        vo.intArg1 = damageBuffArgs[1];
                        vo.intArg2 = damageBuffArgs[2];
                        vo.intArg3 = damageBuffArgs[3];
                    }
                    break;

                case (int)TRUMP_EFFECT_TYPE.PET_ATT_SPDEF_MULTIPL:
                    int[] attSpDefArgs = skill.spcArg;
                    if (attSpDefArgs.Length > 1)
                    {
                        vo.intArg1 = attSpDefArgs[0];
                        vo.intArg2 = attSpDefArgs[1];
                    }
                    break;

                case (int)TRUMP_EFFECT_TYPE.RATFIRE_ADD_BUFF:
                    int[] ratFireBuffArgs = skill.spcArg;
                    if (ratFireBuffArgs.Length > 1)
                    {
                        vo.rate = ratFireBuffArgs[0];
                        vo.intArg1 = ratFireBuffArgs[1];
                    }
                    break;

                case (int)TRUMP_EFFECT_TYPE.ENEMY_BUFF_LOST:
                    int[] enemyBuffLostArgs = skill.spcArg;
                    if (enemyBuffLostArgs.Length > 0)
                    {
                        vo.rate = enemyBuffLostArgs[0];
                    }
                    break;
                // The second spcArg value is stored as startEffect, not as intArg2.
                case (int)TRUMP_EFFECT_TYPE.ADD_HP_MULTIPL_VALUE:
                    int[] addHpArgs = skill.spcArg;
                    if (addHpArgs.Length > 1)
                    {
                        vo.intArg1 = addHpArgs[0];
                        vo.startEffect = addHpArgs[1];
                    }
                    break;
                case (int)TRUMP_EFFECT_TYPE.MP_FEEDBACK:
                    int[] mpFeedbackArgs = skill.spcArg;
                    if (mpFeedbackArgs.Length > 0)
                    {
                        vo.intArg1 = mpFeedbackArgs[0];
                    }
                    break;
                case (int)TRUMP_EFFECT_TYPE.MP_BURNING:
                    int[] mpBurningArgs = skill.spcArg;
                    if (mpBurningArgs.Length > 0)
                    {
                        vo.intArg1 = mpBurningArgs[0];
                    }
                    break;
                case (int)TRUMP_EFFECT_TYPE.REVENGE:
                    int[] revengeArgs = skill.spcArg;
                    if (revengeArgs.Length > 1)
                    {
                        vo.intArg1 = revengeArgs[0];
                        vo.intArg2 = revengeArgs[1];
                    }
                    break;
                // Takes no arguments; the effect records the skill's own id and sets
                // rotationForMain to true.
                case (int)TRUMP_EFFECT_TYPE.SKILL_HURT_RATE:
                    vo.skillId = skill.id;
                    vo.rotationForMain = true;
                    break;

                case (int)TRUMP_EFFECT_TYPE.RATE_ADD_BUFF_NotMutex:
                    int[] rateBuffNotMutexArgs = skill.spcArg;
                    if (rateBuffNotMutexArgs.Length > 1)
                    {
                        vo.rate = rateBuffNotMutexArgs[0];
                        vo.intArg1 = rateBuffNotMutexArgs[1];
                    }
                    break;
                // Reads its single argument from data_fixed instead of spcArg.
                case (int)TRUMP_EFFECT_TYPE.DEF_VERTIGO:
                    vo.intArg1 = skill.data_fixed;

                    break;
                // Writes straight to the trump and returns without recording an effect; spcArg[0]
                // is divided by 10000 and truncated to uint, so 25000 gives 2 and 9999 gives 0,
                // and a later call of this type replaces rather than adds the value.
                case (int)TRUMP_EFFECT_TYPE.MP_RECOVER_FOR_TURN:
                    int[] mpRecoverArgs = skill.spcArg;
                    if (mpRecoverArgs.Length > 0)
                    {
                        trumpVo.addMasterMpRecover = (uint)(mpRecoverArgs[0] / 10000f);
                    }
                    return;
                default:
                    return;
            }
            SetSpecialEffect(trumpVo, vo, skill.spcID);
        }

        //天赋技能是否开放
        public static bool TalentSkillIsOpen()
        {
            return MeVo.instance.Level >= TalentSkillOpenLv;
        }

        /// <summary>
        /// Learnable skill holes are the title plus four, capped at 16, the LearnSkillMax value:
        /// title 3 gives 7 and any title of 12 or more gives 16.
        /// </summary>
        public static byte GetPetLearnSkillHoleCount(byte title)
        {
            return (byte)Math.Min(16, (title + 4));
        }

        public static string GetPetTypeDesc(byte type)
        {
            // Types 1 and 2 map to their localized descriptions; any other type gives an empty
            // string.
            switch (type)
            {
                case 1:
                    return LanguageManager.GetWord("TrumpLogic_800");
                case 2:
                    return LanguageManager.GetWord("TrumpLogic_900");
            }
            return string.Empty;
        }

        public static string GetPetQualityDesc(byte title)
        {
            // Wraps the localized title word in an NGUI colour tag of the form [rrggbb]text[-];
            // titles outside the four listed values give an empty string.
            switch ((PetTitleConst)title)
            {
                case PetTitleConst.PuTong:
                    return string.Format("[279800]{0}[-]", LanguageManager.GetWord("TrumpLogic_1000"));
                case PetTitleConst.GaoJi:
                    return string.Format("[1094e9]{0}[-]", LanguageManager.GetWord("TrumpLogic_1100"));
                case PetTitleConst.XiYou:
                    return string.Format("[da08f3]{0}[-]", LanguageManager.GetWord("TrumpLogic_1200"));
                case PetTitleConst.ChuanShuo:
                    return string.Format("[ff7000]{0}[-]", LanguageManager.GetWord("TrumpLogic_1300"));
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends the effect to the list already stored under specType or to a new one, so effects
        /// of the same type from several skills accumulate in the order they were parsed and
        /// duplicates are kept.
        /// </summary>
        private static void SetSpecialEffect(TrumpVo trumpVo, TrumpSpecialEffectVo specEff, int specType)
        {
            List<TrumpSpecialEffectVo> item;
            if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
            {
                item = trumpVo.trumpSpecialEffects[specType];
            }
            else
            {
                item = new List<TrumpSpecialEffectVo>();
            }
            item.Add(specEff);

            // The list was fetched by reference, so for an existing key this assignment stores the
            // same list again; only a new key needs Add.
            if (trumpVo.trumpSpecialEffects.ContainsKey(specType))
            {
                trumpVo.trumpSpecialEffects[specType] = item;
            }
            else
            {
                trumpVo.trumpSpecialEffects.Add(specType, item);
            }
        }

        public static void AddTrumpPropertyByType(TrumpVo vo, int type, int data_per, int data_fixed)
        {
            // Forwards the attribute id with its percent and fixed parts to the VO's SetAttrById.
            vo.SetAttrById(type, data_per, data_fixed);
        }

        /// <summary>
        /// 属性相加
        /// </summary>
        /// <param name="result"></param>
        /// <param name="item"></param>
        private static void AddTrumpProperty(TrumpVo result, TrumpVo item)
        {
            // Attributes are summed first and HP/MP reset afterwards so the reset works from the
            // new totals.
            result.setAttrByAdd(item);
            result.resetHpMp();
        }


        /// <summary>
        /// 创建灵宝数据
        /// </summary>
        /// <param name="trump"></param>
        /// <returns></returns>
        public static TrumpVo CreateTrumpVo(PTrump trump)
        {
            // The owner defaults to the local player because SetTrumpVo is called without a role
            // id.
            TrumpVo trumpVo = new TrumpVo();
            SetTrumpVo(trump, trumpVo);
            return trumpVo;
        }

        public static TrumpVo CreateTrumpVo(PTrump trump, ulong roleId)
        {
            // A roleId of 0 still falls back to the local player inside SetTrumpVo.
            TrumpVo trumpVo = new TrumpVo();
            SetTrumpVo(trump, trumpVo, roleId);
            return trumpVo;
        }

        public static TrumpVo CreateTrumpVo(uint trumpId, ushort level = 1, byte evlove = 0, byte quality = 0)
        {
            // Builds a record from config alone, so id, marks, equips and training stay at PTrump
            // defaults.
            PTrump pTrump = CreatePTrump(trumpId, level, evlove, quality);
            return CreateTrumpVo(pTrump);
        }

        /// <summary>
        /// 创建慢照灵宝vo
        /// </summary>
        /// <param name="trump"></param>
        /// <returns></returns>
        public static TrumpVo CreateTrumpVo(PTrumpSnapshot pTrumpShot)
        {
            // Only trumpId, level, evolution, quality and fightPoint survive from the snapshot;
            // name and skills are rebuilt from config.
            PTrump trump = CreatePTrump(pTrumpShot);

            return CreateTrumpVo(trump);
        }

        /// <summary>
        /// The trumpId must exist in config, since its name, talent skill and normal skills are
        /// read from it unchecked. Normal skills are filtered by NormalSkillOpenQuality: with
        /// thresholds 0, 1, 2 and three configured skills, quality 1 keeps the first two.
        /// </summary>
        public static PTrump CreatePTrump(uint trumpId, ushort level = 1, byte evlove = 0, byte quality = 0)
        {
            PTrump pTrump = new PTrump();
            com.game.data.SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<com.game.data.SysTrumpVo>(trumpId);
            pTrump.name = trumpVo.name;
            pTrump.trumpId = trumpId;
            pTrump.level = level;
            pTrump.evolution = evlove;
            pTrump.quality = quality;
            pTrump.talentSkill = (uint)trumpVo.talent_skill;
            // normal_skill is stored as a text list and parsed to integers; element i is the skill
            // for slot i.
            int[] arr = StringUtils.GetStringToInt(trumpVo.normal_skill);
            for (int i = 0; i < arr.Length; ++i)
            {
                if (pTrump.quality >= NormalSkillOpenQuality[i])
                {
                    pTrump.normalSkills.Add((uint)arr[i]);
                }
            }

            return pTrump;
        }

        public static PTrump CreatePTrump(PTrumpSnapshot pTrumpShot)
        {
            // The snapshot's evolution is narrowed to byte to match CreatePTrump's parameter.
            PTrump pTrump = CreatePTrump(pTrumpShot.trumpId, pTrumpShot.level, (byte)pTrumpShot.evolution, pTrumpShot.quality);
            pTrump.fightPoint = pTrumpShot.fightPoint;
            return pTrump;
        }


        public static void SetTrumpVo(PTrump ptrump, TrumpVo vo, ulong roleId = 0)
        {
            // A roleId of 0 means the trump belongs to the local player.
            if (roleId == 0)
            {
                vo.PlayerRoleId = MeVo.instance.Id;
            }
            else
            {
                vo.PlayerRoleId = roleId;
            }
            // Sets identity fields only; attribute values are left for callers to fill.
            vo.Id = ptrump.id;
            vo.pTrump = ptrump;
            vo.Level = ptrump.level;
            vo.Name = ptrump.name;
            // An empty or null name falls back to the config name, so the trumpId must exist in
            // config in that case.
            if (string.IsNullOrEmpty(vo.Name))
            {
                SysTrumpVo trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
                vo.Name = trump.name;
            }
        }

        /// <summary>
        /// Returns one entry per configured normal skill in config order; isOpen is true when the
        /// record's normalSkills contains that id, and the id is the config id either way.
        /// </summary>
        public static List<TrumpNormalSkillVo> CreateTrumpNormalSkillList(PTrump ptrump)
        {
            com.game.data.SysTrumpVo vo = BaseDataMgr.instance.GetDataById<com.game.data.SysTrumpVo>(ptrump.trumpId);
            int[] skillIds = StringUtils.GetStringToInt(vo.normal_skill);
            List<TrumpNormalSkillVo> normalSkillList = new List<TrumpNormalSkillVo>();
            for (int i = 0; i < skillIds.Length; ++i)
            {
                TrumpNormalSkillVo normalSkill = new TrumpNormalSkillVo();
                if (ptrump.normalSkills.Contains((uint)skillIds[i]))
                {
                    normalSkill.id = (uint)skillIds[i];
                    normalSkill.isOpen = true;
                }
                else
                {
                    normalSkill.id = (uint)skillIds[i];
                    normalSkill.isOpen = false;
                }
                normalSkillList.Add(normalSkill);
            }
            return normalSkillList;
        }
        /// <summary>
        /// Only configs with a positive reborn_cost produce entries, always two; each shows the
        /// learned rebirth skill when non-zero, otherwise the config's default skill marked closed,
        /// so reborn_skill must then hold at least two ids.
        /// </summary>
        public static List<TrumpNormalSkillVo> CreateTrumpTransSkillList(PTrump ptrump)
        {
            List<TrumpNormalSkillVo> transSkillList = new List<TrumpNormalSkillVo>();
            SysTrumpVo trump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(ptrump.trumpId);
            if (trump.reborn_cost > 0)
            {
                TrumpNormalSkillVo transSkill1 = new TrumpNormalSkillVo();
                if (ptrump.rebirthSkill1 != 0)
                {
                    transSkill1.id = ptrump.rebirthSkill1;
                    transSkill1.isOpen = true;
                }
                else
                {
                    transSkill1.id = trump.reborn_skill[0];
                    transSkill1.isOpen = false;
                }
                transSkillList.Add(transSkill1);

                TrumpNormalSkillVo transSkill2 = new TrumpNormalSkillVo();
                if (ptrump.rebirthSkill2 != 0)
                {
                    transSkill2.id = ptrump.rebirthSkill2;
                    transSkill2.isOpen = true;
                }
                else
                {
                    transSkill2.id = trump.reborn_skill[1];
                    transSkill2.isOpen = false;
                }
                transSkillList.Add(transSkill2);
            }
            return transSkillList;
        }

        /// <summary>
        /// 字典增加值
        /// </summary>
        /// <param name="dic">增加前的字典</param>
        private static void DicAddValue(Dictionary<PropertyConst, long> dic, PropertyConst key, long value)
        {
            if (dic.ContainsKey(key))
            {
                dic[key] += value;
            }
            else
            {
                dic.Add(key, value);
            }
        }

        /// <summary>
        /// 由服务端属性取得灵宝的属性集合
        /// </summary>
        /// <param name="attr">服务端属性</param>
        /// <param name="trump">灵宝</param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, long> calcTrumpAllProperty(PBaseAttr attr, TrumpVo trump)
        {
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();
            dic[PropertyConst.hp_cur] = (long)attr.hpCur;
            dic[PropertyConst.hp] = (long)attr.hpFull;
            dic[PropertyConst.mp_cur] = (int)attr.mpCur;
            dic[PropertyConst.mp] = (int)attr.mpFull;
            dic[PropertyConst.att_p_min] = (long)attr.attPMin;
            dic[PropertyConst.att_p_max] = (long)attr.attPMax;
            dic[PropertyConst.att_m_min] = (long)attr.attMMin;
            dic[PropertyConst.att_m_max] = (long)attr.attMMax;
            dic[PropertyConst.luck] = (int)attr.luck;
            dic[PropertyConst.def_p] = (long)attr.defP;
            dic[PropertyConst.def_m] = (long)attr.defM;
            dic[PropertyConst.def_re] = attr.defRe;
            dic[PropertyConst.hit] = attr.hit;
            dic[PropertyConst.dodge] = (int)attr.dodge;
            dic[PropertyConst.crit] = (int)attr.crit;
            dic[PropertyConst.flex] = (int)attr.flex;
            dic[PropertyConst.hurt_re_p] = (int)attr.hurtReP;
            dic[PropertyConst.hurt_re_m] = (int)attr.hurtReM;
            dic[PropertyConst.hurt_re] = (int)attr.hurtRe;
            dic[PropertyConst.hurt_p] = (long)attr.hurtP;
            dic[PropertyConst.hurt_m] = (long)attr.hurtM;
            dic[PropertyConst.hurt] = (long)attr.hurt;
            dic[PropertyConst.hurt_final] = (long)attr.hurtFinal;
            dic[PropertyConst.speed] = (int)attr.speed;
            dic[PropertyConst.att_speed] = (int)attr.attSpeed;
            dic[PropertyConst.ratio_fire_wall] = (int)attr.ratioFireWall;
            dic[PropertyConst.ratio_thunder] = (int)attr.ratioThunder;
            dic[PropertyConst.ratio_ice_frost] = (int)attr.ratioIceFrost;
            dic[PropertyConst.hurt_fire_wall] = (long)attr.hurtFireWall;
            dic[PropertyConst.hurt_thunder] = (long)attr.hurtThunder;
            dic[PropertyConst.hurt_ice_frost] = (long)attr.hurtIceFrost;
            dic[PropertyConst.cd_reduce_1] = (int)attr.skill1CdRe;
            dic[PropertyConst.cd_reduce_2] = (int)attr.skill2CdRe;
            dic[PropertyConst.cd_reduce_3] = (int)attr.skill3CdRe;
            dic[PropertyConst.cd_reduce_4] = (int)attr.skill4CdRe;
            dic[PropertyConst.def_ignore] = (int)attr.defIgnore;
            dic[PropertyConst.mp_feedback] = (int)attr.mpRecover;
            dic[PropertyConst.mp_burning] = (int)attr.mpBurn;
            dic[PropertyConst.revenge] = (int)attr.revenge;
            dic[PropertyConst.combo] = (int)attr.combo;
            dic[PropertyConst.skill_hurt_rate] = (int)attr.skillHurtRate;
            dic[PropertyConst.crit_hurt] = (int)attr.critHurt;
            dic[PropertyConst.def_vertigo] = (int)attr.defVertigo;
            dic[PropertyConst.def_fire_wall] = (long)attr.defFireWall;
            dic[PropertyConst.def_thunder] = (long)attr.defThunder;
            dic[PropertyConst.def_ice_frost] = (long)attr.defIceFrost;
            dic[PropertyConst.hurt_add_p] = (int)attr.hurtAddP;
            dic[PropertyConst.hurt_add_m] = (int)attr.hurtAddM;

            trump.fight = attr.fightPoint;
            trump.setAttrByDict(dic);
            return dic;
        }

        /// <summary>
        /// 取得副战灵宝自身的属性集合
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, long> calcAssistTrumpAllProperty(TrumpVo trump)
        {
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            Dictionary<PropertyConst, long> percentAttrDic = new Dictionary<PropertyConst, long>();//万分比的属性值

            //基础属性
            Dictionary<PropertyConst, long> trumpBaseDic = getTrumpBasePropertyDic(trump);
            //印记属性
            Dictionary<PropertyConst, long> trumpMarkDic = getTrumpMarkPropertyDic(trump);
            //技能属性
            Dictionary<PropertyConst, long> trumpSkillDic = getTrumpSkillPropertyDic(trump, out percentAttrDic);
            //守护妖灵属性
            Dictionary<PropertyConst, long> trumpGuardSpriteDic = getTrumpGuardSpritePropertyDic(trump, ref percentAttrDic);
            //血脉牵引
            Dictionary<PropertyConst, long> trumpFetterDic = getTrumpFetterPropertyDic(trump, ref percentAttrDic);
            //神装
            Dictionary<PropertyConst, long> trumpEquipDic = getTrumpEquipPropertyDic(trump);
            //培养加点
            Dictionary<PropertyConst, long> trumpTrainDic = getTrumpTrainPropertyDic(trump);

            // The loop visits every source once in full, index by index, so each source's entries
            // reach DicAddValue and the sums do not depend on the source order.
            int count = Mathf.Max(trumpBaseDic.Count, trumpMarkDic.Count, trumpSkillDic.Count, trumpGuardSpriteDic.Count, trumpFetterDic.Count, trumpEquipDic.Count, trumpTrainDic.Count);
            for (int i = 0; i < count; i++)
            {
                KeyValuePair<PropertyConst, long> tmpItem;
                if (i < trumpBaseDic.Count)
                {
                    tmpItem = trumpBaseDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpMarkDic.Count)
                {
                    tmpItem = trumpMarkDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpSkillDic.Count)
                {
                    tmpItem = trumpSkillDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpGuardSpriteDic.Count)
                {
                    tmpItem = trumpGuardSpriteDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpFetterDic.Count)
                {
                    tmpItem = trumpFetterDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpEquipDic.Count)
                {
                    tmpItem = trumpEquipDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpTrainDic.Count)
                {
                    tmpItem = trumpTrainDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
            }

            // Combined keys are split before the percent bonus, so a percent on hurt_p also scales
            // the share split from hurt.
            TransferPropertys(dic);

            // Percent bonuses are in ten-thousandths and apply only to keys already present: hp
            // 1000 with a 500 bonus becomes 1050, while a percent key with no matching value is
            // dropped.
            foreach (PropertyConst key in percentAttrDic.Keys)
            {
                if (dic.ContainsKey(key))
                {
                    dic[key] = (int)(dic[key] * (1 + (percentAttrDic[key] / 10000f)));
                }
            }

            return dic;
        }

        /// <summary>
        /// 取得灵宝自身的属性集合
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, long> calcTrumpAllProperty(TrumpVo trump)
        {
            // Computes the trump's own totals from config and its record, sets its fight point
            // from those totals, then adds assist trumps and the map's extra HP before writing the
            // result back to the VO.
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            // This dictionary is replaced by the out argument of getTrumpSkillPropertyDic; guard
            // and fetter bonuses are then added to that replacement by reference.
            Dictionary<PropertyConst, long> percentAttrDic = new Dictionary<PropertyConst, long>();//万分比的属性值

            //基础属性
            Dictionary<PropertyConst, long> trumpBaseDic = getTrumpBasePropertyDic(trump);
            //印记属性
            Dictionary<PropertyConst, long> trumpMarkDic = getTrumpMarkPropertyDic(trump);
            //技能属性
            Dictionary<PropertyConst, long> trumpSkillDic = getTrumpSkillPropertyDic(trump, out percentAttrDic);
            //神羽属性
            Dictionary<PropertyConst, long> trumpGuardSpriteDic = getTrumpGuardSpritePropertyDic(trump, ref percentAttrDic);
            //血脉牵引
            Dictionary<PropertyConst, long> trumpFetterDic = getTrumpFetterPropertyDic(trump, ref percentAttrDic);
            //神装
            Dictionary<PropertyConst, long> trumpEquipDic = getTrumpEquipPropertyDic(trump);
            //培养加点
            Dictionary<PropertyConst, long> trumpTrainDic = getTrumpTrainPropertyDic(trump);

            // The loop visits every source once in full, index by index, so each source's entries
            // reach DicAddValue and the sums do not depend on the source order.
            int count = Mathf.Max(trumpBaseDic.Count, trumpMarkDic.Count, trumpSkillDic.Count, trumpGuardSpriteDic.Count, trumpFetterDic.Count, trumpEquipDic.Count, trumpTrainDic.Count);
            for (int i = 0; i < count; i++)
            {
                KeyValuePair<PropertyConst, long> tmpItem;
                if (i < trumpBaseDic.Count)
                {
                    tmpItem = trumpBaseDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpMarkDic.Count)
                {
                    tmpItem = trumpMarkDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpSkillDic.Count)
                {
                    tmpItem = trumpSkillDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpGuardSpriteDic.Count)
                {
                    tmpItem = trumpGuardSpriteDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpFetterDic.Count)
                {
                    tmpItem = trumpFetterDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpEquipDic.Count)
                {
                    tmpItem = trumpEquipDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
                if (i < trumpTrainDic.Count)
                {
                    tmpItem = trumpTrainDic.ElementAt(i);
                    DicAddValue(dic, tmpItem.Key, tmpItem.Value);
                }
            }

            // Combined keys are split before the percent bonus, so a percent on hurt_p also scales
            // the share split from hurt.
            TransferPropertys(dic);

            // Percent bonuses are in ten-thousandths and apply only to keys already present; the
            // result is truncated to long.
            foreach (PropertyConst key in percentAttrDic.Keys)
            {
                if (dic.ContainsKey(key))
                {
                    dic[key] = (long)(dic[key] * (1 + (percentAttrDic[key] / 10000f)));
                }
            }

            // Converts part of max HP into damage: magic is in ten-thousandths of hp, so magic
            // 2000 with hp 50000 adds 10000 to hurt_p for type 1 or to hurt_m for type 2, only at
            // title 4. The base dictionary always holds hurt_p and hurt_m, so the addition updates
            // an existing key and the count does not change during the loop.
            for (int i = 0; i < dic.Count; i++)
            {
                KeyValuePair<PropertyConst, long> item = dic.ElementAt(i);

                if (item.Key == PropertyConst.hp)
                {
                    long hp = item.Value;
                    float bg = (trump.pTrump.magic / 10000f) * hp;
                    if (trump.SysTrump.type == 1)
                    {
                        if (trump.SysTrump.title == 4)
                        {
                            DicAddValue(dic, PropertyConst.hurt_p, (long)bg);
                        }
                    }
                    else if (trump.SysTrump.type == 2)
                    {
                        if (trump.SysTrump.title == 4)
                        {
                            DicAddValue(dic, PropertyConst.hurt_m, (long)bg);
                        }
                    }
                }
            }

            //计算主副战力
            trump.fight = GoodsConst.CalcFightPointLong(dic, trump.AttType, trump.pTrump.level);

            // Assist totals are added after the fight point has been computed, so they reach the
            // stored attributes but not trump.fight.
            Dictionary<PropertyConst, long> danjiaAssDic = calcOwnAssistTrumpsAllProperty(trump);
            for (int i = 0; i < danjiaAssDic.Count; i++)
            {
                KeyValuePair<PropertyConst, long> item = danjiaAssDic.ElementAt(i);
                DicAddValue(dic, item.Key, item.Value);
            }

            // Extra HP is the second comma-separated value of the current map's add_hp, so a
            // configured map must have at least two values; it is added to trump.Hp after
            // setAttrByDict and is not in the returned dictionary.
            uint extraHp = 0;
            SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            if (vo != null)
            {
                extraHp = uint.Parse(StringUtils.GetValueListFromString(vo.add_hp, ',')[1]);
            }
            trump.setAttrByDict(dic);
            trump.Hp = trump.Hp + extraHp;
            return dic;
        }

        /// <summary>
        /// Generic keys are spread into their specific parts so that percent bonuses and
        /// physical/magic filtering work on the specific keys only.
        /// </summary>
        private static void TransferPropertys(Dictionary<PropertyConst, long> dic)
        {
            // 伤害
            TransferProperty(PropertyConst.hurt, PropertyConst.hurt_p, PropertyConst.hurt_m, dic);
            // 伤害加成
            TransferProperty(PropertyConst.hurt_add, PropertyConst.hurt_add_p, PropertyConst.hurt_add_m, dic);
            // 伤害减免
            TransferProperty(PropertyConst.hurt_re, PropertyConst.hurt_re_p, PropertyConst.hurt_re_m, dic);
            // 五行比率
            TransferProperty(PropertyConst.ratio_element, PropertyConst.ratio_fire_wall, PropertyConst.ratio_thunder, PropertyConst.ratio_ice_frost, dic);
        }

        /// <summary>
        /// Adds the generic value to both targets and removes the generic key: hurt 100 with hurt_p
        /// 50 yields hurt_p 150 and hurt_m 100 more than before. Absent keys are left alone.
        /// </summary>
        private static void TransferProperty(PropertyConst key, PropertyConst targetKey1, PropertyConst targetKey2, Dictionary<PropertyConst, long> dic)
        {
            if (dic.ContainsKey(key))
            {
                long val = dic[key];
                DicAddValue(dic, targetKey1, val);
                DicAddValue(dic, targetKey2, val);
                dic.Remove(key);
            }
        }

        /// <summary>
        /// Three-target form used for the element ratio: the value is added to each of the three
        /// element keys and the generic key is removed.
        /// </summary>
        private static void TransferProperty(PropertyConst key, PropertyConst targetKey1, PropertyConst targetKey2, PropertyConst targetKey3, Dictionary<PropertyConst, long> dic)
        {
            if (dic.ContainsKey(key))
            {
                long val = dic[key];
                DicAddValue(dic, targetKey1, val);
                DicAddValue(dic, targetKey2, val);
                DicAddValue(dic, targetKey3, val);
                dic.Remove(key);
            }
        }

        /// <summary>
        /// 取得灵宝自带的副战灵宝的属性加成
        /// </summary>
        /// <param name="trump"></param>
        /// <returns></returns>
        public static Dictionary<PropertyConst, long> calcOwnAssistTrumpsAllProperty(TrumpVo trump)
        {
            List<uint> assits = trump.getAssits();
            List<TrumpVo> sysTrumpList = new List<TrumpVo>();
            if (assits != null && assits.Count > 0)
            {
                foreach (uint t in assits)
                {
                    TrumpVo assitTrump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(t);
                    if (assitTrump != null)
                    {
                        sysTrumpList.Add(assitTrump);
                    }
                }
            }

            return calcAssistTrumpListAllProperty(sysTrumpList);
        }

        /// <summary>
        /// Sums each assist's own totals, skipping physical damage keys for magic attackers and
        /// magic damage keys for physical ones; a mag assist with hurt_p 500 and hurt_m 300
        /// contributes only the 300.
        /// </summary>
        public static Dictionary<PropertyConst, long> calcAssistTrumpListAllProperty(List<TrumpVo> trumps)
        {

            List<Dictionary<PropertyConst, long>> dicList = new List<Dictionary<PropertyConst, long>>();
            Dictionary<PropertyConst, long> destDic = new Dictionary<PropertyConst, long>();
            List<AttType> attTypeList = new List<AttType>();
            foreach (TrumpVo trump in trumps)
            {
                dicList.Add(calcAssistTrumpAllProperty(trump));
                attTypeList.Add(trump.AttType);
            }

            int maxCount = 0;
            foreach (Dictionary<PropertyConst, long> dic in dicList)
            {
                int count = dic.Count;
                if (maxCount < count)
                {
                    maxCount = count;
                }
            }
            int dicCount = dicList.Count;
            // Outer index walks entry positions and the inner loop walks assists, so every entry
            // of every assist is visited once; attTypeList[j] is the attack type of dicList[j].
            for (int i = 0; i < maxCount; i++)
            {
                for (int j = 0; j < dicCount; j++)
                {
                    Dictionary<PropertyConst, long> dic = dicList[j];
                    if (i < dic.Count)
                    {
                        AttType attType = attTypeList[j];
                        var tmpItem = dic.ElementAt(i);
                        if (attType == AttType.mag && (tmpItem.Key == PropertyConst.hurt_p || tmpItem.Key == PropertyConst.hurt_add_p))
                        {
                            continue;
                        }
                        else if (attType == AttType.phy && (tmpItem.Key == PropertyConst.hurt_m || tmpItem.Key == PropertyConst.hurt_add_m))
                        {
                            continue;
                        }
                        else
                        {
                            DicAddValue(destDic, tmpItem.Key, tmpItem.Value);
                        }
                    }
                }
            }
            return destDic;
        }

        public static List<KeyValuePair<PropertyConst, long>> sortProperty(Dictionary<PropertyConst, long> dic)
        {
            List<KeyValuePair<PropertyConst, long>> items = new List<KeyValuePair<PropertyConst, long>>();
            // A null dictionary yields an empty list.
            int count = dic == null ? 0 : dic.Count;

            for (int i = 0; i < count; i++)
            {
                items.Add(dic.ElementAt(i));
            }

            //按前端的顺序重排
            SortUtils.sortProperty(items);
            return items;
        }

        #region 灵宝自身的属性计算-配置等

        /// <summary>
        /// 灵宝自身基础属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        public static Dictionary<PropertyConst, long> getTrumpBasePropertyDic(TrumpVo trump)
        {
            // Base values grow linearly with level from a config pair of base and step: hp
            // "1000,50" at level 10 gives 1000 + 50 × 9 = 1450.
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            PTrump trumpData = trump.pTrump;
            SysTrumpVo trumpVO = trump.SysTrump;

            int level = trumpData.level;

            //等级计算基础属性
            int[] baseAndStep = StringUtils.GetStringToInt(trumpVO.hp);
            dic.Add(PropertyConst.hp, baseAndStep[0] + (baseAndStep[1] * (level - 1)));

            baseAndStep = StringUtils.GetStringToInt(trumpVO.hurt_p);
            dic.Add(PropertyConst.hurt_p, baseAndStep[0] + (baseAndStep[1] * (level - 1)));

            baseAndStep = StringUtils.GetStringToInt(trumpVO.hurt_m);
            dic.Add(PropertyConst.hurt_m, baseAndStep[0] + (baseAndStep[1] * (level - 1)));

            //品阶
            int count = 0;
            // Quality tiers are cumulative: quality 3 sums every [attribute, value] pair of tiers
            // 0 to 2, and a quality beyond the configured tiers stops at the last one.
            uint[][][] trumpq = trumpVO.advance;
            count = 0;
            count = Math.Min(trumpq.Length, (int)trumpData.quality);
            for (int i = 0; i < count; i++)
            {
                foreach (uint[] vo in trumpq[i])
                {
                    DicAddValue(dic, (PropertyConst)(int)vo[0], vo[1]);
                }
            }

            //进阶
            trumpq = trumpVO.evolve;
            count = 0;
            count = Math.Min(trumpq.Length, (int)trumpData.evolution);
            for (int i = 0; i < count; i++)
            {
                foreach (uint[] vo in trumpq[i])
                {
                    if (vo[2] == 1)
                    {
                        DicAddValue(dic, (PropertyConst)(int)vo[0], vo[1]);
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// 灵宝自身印记属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        public static Dictionary<PropertyConst, long> getTrumpMarkPropertyDic(TrumpVo trump)
        {
            // Each mark adds base plus step × (mark level − 1) of its config attribute;
            // Dictionary.Add throws on a repeated key, so no two marks on one trump may map to the
            // same attribute.
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            PTrump trumpData = trump.pTrump;
            foreach (PTrumpMark vo in trumpData.mark)
            {
                SysTrumpMarkVo svo = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(vo.markId);
                int[] baseAndStep = StringUtils.GetStringToInt(svo.value);
                dic.Add((PropertyConst)svo.attr, baseAndStep[0] + (baseAndStep[1] * (vo.lvl - 1)));
            }

            return dic;
        }

        /// <summary>
        /// 灵宝自身技能属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        public static Dictionary<PropertyConst, long> getTrumpSkillPropertyDic(TrumpVo trump, out Dictionary<PropertyConst, long> percentAttrDic)
        {
            // Learned skills add to the percent dictionary when data_per is positive and otherwise
            // add data_fixed as a flat value. Of the rebirth skills only the second slot counts,
            // and only when it is open.
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();
            percentAttrDic = new Dictionary<PropertyConst, long>();

            PTrump trumpData = trump.pTrump;
            SysTrumpVo trumpVO = trump.SysTrump;

            uint id = 0;

            //普通技能
            for (int i = 0; i < trumpData.gotSkills.Count; i++)
            {
                id = trumpData.gotSkills[i];
                SysSkillBaseVo vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(id); //各技能的静态数据
                if (vo.data_per > 0)
                {
                    DicAddValue(percentAttrDic, (PropertyConst)vo.key, vo.data_per);
                }
                else
                {
                    DicAddValue(dic, (PropertyConst)vo.key, vo.data_fixed);
                }
            }

            //重生技能
            if (trump.transkillList.Count >= 2)
            {
                TrumpNormalSkillVo vo = trump.transkillList[1];
                if (vo.isOpen)
                {
                    if (vo.skillInfo.data_per > 0)
                    {
                        DicAddValue(percentAttrDic, (PropertyConst)vo.skillInfo.key, vo.skillInfo.data_per);
                    }
                    else
                    {
                        DicAddValue(dic, (PropertyConst)vo.skillInfo.key, vo.skillInfo.data_fixed);
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// 灵宝神装属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        public static Dictionary<PropertyConst, long> getTrumpEquipPropertyDic(TrumpVo trump)
        {
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            // Each equipped item adds one [attribute, value] pair; the set bonus level is the
            // lowest item level among the equips.
            int minLv = int.MaxValue;
            PTrump trumpData = trump.pTrump;
            foreach (uint id in trumpData.equips)  //神装加成
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                if (minLv > vo.lvl)
                {
                    minLv = vo.lvl;
                }
                int[] temparr = StringUtils.GetStringToInt(vo.attr);
                DicAddValue(dic, (PropertyConst)temparr[0], temparr[1]);
            }

            // Fewer than four equips turns the set bonus level to 0, so only targets with id 0 or
            // below apply; with four items at levels 30, 40, 40 and 50 every target with id up to
            // 30 applies.
            if (trumpData.equips.Count < 4)
            {
                minLv = 0;
            }

            List<SysPetEquipTargetVo> allList = BaseDataMgr.instance.GetDataListByType<SysPetEquipTargetVo>();
            foreach (SysPetEquipTargetVo vo in allList)
            {
                if (vo.id <= minLv)
                {
                    DicAddValue(dic, (PropertyConst)(int)vo.att[0], (int)vo.att[1]);
                }
            }

            return dic;
        }

        /// <summary>
        /// Sums the ten-thousandth bonus of every training level at or below lvl into percentDic,
        /// keyed by each level's attribute.
        /// </summary>
        public static void getTrumpTrainAttributeDic(int lvl, ref Dictionary<PropertyConst, long> percentDic)
        {
            List<SysTrumpTrainVo> trumpTrainVoList = BaseDataMgr.instance.GetDataListByType<SysTrumpTrainVo>();
            foreach (SysTrumpTrainVo trainLvlVo in trumpTrainVoList)
            {
                if (trainLvlVo.lvl <= lvl)
                {
                    if (percentDic.ContainsKey((PropertyConst)(int)trainLvlVo.upgrade_attr[0]))
                    {
                        percentDic[(PropertyConst)(int)trainLvlVo.upgrade_attr[0]] += trainLvlVo.upgrade_attr[1];
                    }
                    else
                    {
                        percentDic[(PropertyConst)(int)trainLvlVo.upgrade_attr[0]] = trainLvlVo.upgrade_attr[1];
                    }
                }
            }
        }
        /// <summary>
        /// 灵宝培养属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        public static Dictionary<PropertyConst, long> getTrumpTrainPropertyDic(TrumpVo trump)
        {
            // Each training slot i maps to a fixed attribute; its accumulated value is scaled by
            // the training-level percent, so 200 with 1500 gives 230. trainSumAttr must have at
            // least as many entries as trainAttr.
            PTrump trumpData = trump.pTrump;
            // 先算培养等级基础属性加成属性万分比
            Dictionary<PropertyConst, long> trainLvlAttrDic = new Dictionary<PropertyConst, long>();
            getTrumpTrainAttributeDic(trumpData.trainLvl, ref trainLvlAttrDic);
            Dictionary<PropertyConst, long> trumpPropertyDic = new Dictionary<PropertyConst, long>();
            for (int i = 0; i < trumpData.trainAttr.Count; i++)
            {
                PropertyConst type = TrumpMode.GetTrumpTrainAttrConst(i);
                long value = (long)trumpData.trainSumAttr[i];
                if (trainLvlAttrDic.ContainsKey(type))
                {
                    value = (long)(value * (1 + trainLvlAttrDic[type] / 10000f));
                }
                DicAddValue(trumpPropertyDic, type, value);
            }

            return trumpPropertyDic;
        }

        /// <summary>
        /// 神羽属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        private static Dictionary<PropertyConst, long> getTrumpGuardSpritePropertyDic(TrumpVo trump, ref Dictionary<PropertyConst, long> percentAttrDic)
        {
            // Each guard config row is [attribute, add type, value]: Fixed adds the value, Percent
            // adds to the shared percent dictionary, and RatioLv multiplies by the trump level, so
            // 5 at level 20 adds 100. Other add types are ignored.
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            List<byte> trumpData = trump.pTrump.guardList;
            foreach (byte guardId in trumpData)
            {
                SysGuardVo guardVo = BaseDataMgr.instance.GetDataById<SysGuardVo>(guardId);
                int[][] guardAttrs = StringUtils.GetArrayStringToInt2(guardVo.attr);
                foreach (int[] attr in guardAttrs)
                {
                    PropertyConst attrKey = (PropertyConst)attr[0];
                    switch ((AttrAddType)attr[1])
                    {
                        case AttrAddType.Fixed:
                            DicAddValue(dic, attrKey, attr[2]);
                            break;
                        case AttrAddType.Percent:
                            DicAddValue(percentAttrDic, attrKey, attr[2]);
                            break;
                        case AttrAddType.RatioLv:
                            DicAddValue(dic, attrKey, attr[2] * trump.Level);
                            break;
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// 血脉牵引属性字典
        /// </summary>
        /// <param name="trump">灵宝</param>
        /// <returns>属性字典</returns>
        private static Dictionary<PropertyConst, long> getTrumpFetterPropertyDic(TrumpVo trump, ref Dictionary<PropertyConst, long> percentAttrDic)
        {
            // Each linked trump contributes the row of the highest fetter tier its recorded level
            // reaches; level is 0 when fetterEvo has no entry for that trump, and a trump below
            // the first threshold contributes nothing.
            Dictionary<PropertyConst, long> dic = new Dictionary<PropertyConst, long>();

            PTrump trumpData = trump.pTrump;
            SysTrumpVo trumpVO = trump.SysTrump;
            SysTrumpFetter vo = BaseDataMgr.instance.GetDataById<SysTrumpFetter>(trumpVO.id);
            if (vo != null)
            {
                for (int i = 0; i < vo.fetter_trump.Length; i++)
                {
                    uint fpetID = vo.fetter_trump[i];
                    uint level = 0;
                    PKeyValue pvo = trumpData.fetterEvo.Find((e) => { return e.key == fpetID; });
                    if (pvo != null)
                    {
                        level = pvo.val;
                    }

                    uint[] levelList = vo.evolution[i];
                    int dex = -1;
                    // Thresholds are read in order and the scan stops at the first one above the
                    // level, so with thresholds 1, 3, 5 and level 4 the chosen index is 1; the
                    // list is expected in ascending order.
                    for (int j = 0; j < levelList.Length; j++)
                    {
                        if (levelList[j] > level)
                        {
                            break;
                        }
                        dex = j;
                    }
                    if (dex == -1)
                    {
                        continue;
                    }
                    // The chosen row is [attribute, mode, value]: modes 0 and 2 add a flat value,
                    // mode 1 adds a ten-thousandth percent, and any other mode adds nothing.
                    uint[] fpetArr = vo.fetter_add[i][dex];
                    PropertyConst key = (PropertyConst)(int)fpetArr[0];
                    long value = fpetArr[2];
                    switch (fpetArr[1])
                    {
                        case 0:
                        case 2:
                            DicAddValue(dic, key, value);
                            break;
                        case 1:
                            DicAddValue(percentAttrDic, key, value);
                            break;
                    }
                }
            }

            return dic;
        }

        #endregion

        /// <summary>
        /// A config counts as owned when TrumpMode holds a trump with the same id.
        /// </summary>
        public static bool IsOwn(SysTrumpVo trump)
        {
            return Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) != null;
        }

        /// <summary>
        /// Summonable when not yet owned and the bag holds at least compound_soul[0] of the
        /// config's soul item.
        /// </summary>
        public static bool CanOwn(SysTrumpVo trump)
        {
            if (IsOwn(trump))
            {
                return false;
            }
            int stoneCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)trump.soul_id);
            int needStone = GetNeedStone(trump, 0, false);
            return Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trump.id) == null && stoneCount >= needStone;
        }

        /// <summary>
        /// Adds the player-level requirement: call_lvl must not exceed the player's level.
        /// </summary>
        public static bool CanOwn2(SysTrumpVo trump)
        {
            if (!CanOwn(trump))
            {
                return false;
            }
            return trump.call_lvl <= MeVo.instance.Level;
        }

        /// <summary>
        /// Evolution from level e needs compound_soul[e + 1] soul items, so evolution 2 needs entry
        /// 3; past the end of the list the need is 0, and at MaxEvlove the answer is always false.
        /// </summary>
        public static bool CanEvolve(PTrump trump)
        {
            if (trump.evolution < MaxEvlove)
            {
                SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trump.trumpId);
                int stoneCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)vo.soul_id);
                int needStone = GetNeedStone(trump.trumpId, trump.evolution, true);
                return stoneCount >= needStone;
            }
            return false;
        }

        /// <summary>
        /// 是否达到进阶条件
        /// </summary>
        /// <param name="trump"></param>
        /// <returns></returns>
        public static bool CanUpgradeOrTopo(PTrump trump)
        {
            if (!JudgeCurNeedToPo(trump.level, trump.quality))
            {
                return MeVo.instance.gold >= BaseDataMgr.instance.GetDataById<com.game.data.SysTrumpGropUp>(trump.level).golds &&
                    MeVo.instance.Level > trump.level && BaseDataMgr.instance.GetDataById<com.game.data.SysTrumpGropUp>((uint)(trump.level + 1)) != null;
            }
            else
            {
                if (trump.quality >= MaxQuality)
                {
                    return false;
                }
                if (trump.evolution < GetTopoNeedEvlove((byte)(trump.quality + 1)))
                {
                    return false;
                }

                var vo = BaseDataMgr.instance.GetDataById<com.game.data.SysTrumpVo>(trump.trumpId).advance_needs;
                uint[][] stoneList = vo[trump.quality];
                foreach (uint[] arr in stoneList)
                {
                    int stoneCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(arr[0]);
                    if (stoneCount < arr[1])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 是否达到进阶条件(送20级以下灵宝不用吐达到进阶条件)
        /// </summary>
        /// <param name="trump"></param>
        /// <returns></returns>
        public static bool CanUpgradeOrTopoTips(PTrump trump)
        {
            // Above player level 20, only a pending breakthrough can raise a tip; at 20 or below,
            // a possible level-up tips too.
            if (!JudgeCurNeedToPo(trump.level, trump.quality) && MeVo.instance.Level > 20)
            {
                return false;
            }
            return CanUpgradeOrTopo(trump);
        }

        public static string GetPetName(uint trumpID)
        {
            var trumpCfg = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpID);
            TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpID);
            // A trump the player does not own is named at quality 0.
            int quality = trump == null ? 0 : trump.pTrump.quality;

            string tname = GetPetName(quality, trumpCfg.name);

            return tname;
        }

        /// <summary>
        /// Colours the name by quality band, 0–1, 2–4, 5–7, 8–11 and 12 up, and appends +n for the
        /// steps above the band's start: quality 10 gives name+2 in the [ff7000] colour. A negative
        /// quality returns the plain name.
        /// </summary>
        public static string GetPetName(int quality, string name, bool showNum = true)
        {
            if (quality >= 12)
            {
                return string.Format("[fbff50]{0}[-]", name + (quality <= 12 ? string.Empty : "+" + (quality - 12)));
            }
            else if (quality >= 8)
            {
                return string.Format("[ff7000]{0}[-]", name + (quality <= 8 ? string.Empty : "+" + (quality - 8)));
            }
            else if (quality >= 5)
            {
                return string.Format("[da08f3]{0}[-]", name + (quality <= 5 ? string.Empty : "+" + (quality - 5)));
            }
            else if (quality >= 2)
            {
                return string.Format("[1094e9]{0}[-]", name + (quality <= 2 ? string.Empty : "+" + (quality - 2)));
            }
            else if (quality >= 0)
            {
                return string.Format("[00d124]{0}[-]", name + (quality <= 0 ? string.Empty : "+" + quality));
            }
            return name;
        }

        public static string GetNormalSkillOpenCondition(int index)
        {
            string conditionFormat = LanguageManager.GetWord("TrumpLogic_1400");
            // index is 1-based, so slots 1 to 3 read thresholds 0 to 2 and any other index throws;
            // the threshold is shown multiplied by ten, so slot 3 shows 20 followed by the
            // localized unit word.
            byte quality = NormalSkillOpenQuality[index - 1];
            return string.Format(conditionFormat, quality * 10 + LanguageManager.GetWord("TrumpLogic_1500"));
        }

        public static string GetTrumpColorBorder(int quality)
        {
            // Uses the same quality bands as GetPetName; negative qualities also get the lowest
            // frame.
            if (quality >= 12)
            {
                return "frame_item_Y";
            }
            else if (quality >= 8)
            {
                return "frame_item_O";
            }
            else if (quality >= 5)
            {
                return "frame_item_P";
            }
            else if (quality >= 2)
            {
                return "frame_item_B";
            }
            else  if (quality >= 0)
            {
                return "frame_item_G";
            }
            return "frame_item_G";
        }

        public static void setSkillItem(SysSkillBaseVo skill, GameObject go, bool isGray = false, bool isLock = false)
        {
            // Expects children named icon and pzk on the item object; lock and lv_tag are optional
            // and only touched when present.
            UISprite iconSp = NGUITools.FindInChild<UISprite>(go, "icon");
            UISprite framSp = NGUITools.FindInChild<UISprite>(go, "pzk");
            UISprite lockSp = NGUITools.FindInChild<UISprite>(go, "lock");
            UISprite lvTag = NGUITools.FindInChild<UISprite>(go, "lv_tag");
            if (lvTag != null)
            {
                // The level tag shows the sprite petlvl_ followed by left_icon when the value is
                // positive and is hidden otherwise, including for a null skill.
                if (skill != null && skill.left_icon > 0)
                {
                    string name = "petlvl_" + skill.left_icon;
                    lvTag.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(name);
                    NGUITools.SetActive(lvTag, true);
                    lvTag.spriteName = name;
                    lvTag.MakePixelPerfect();
                }
                else
                {
                    NGUITools.SetActive(lvTag, false);
                }
            }

            // A null skill clears the icon and frame and shows the lock only when isLock is set; a
            // real skill always hides the lock.
            if (skill == null)
            {
                framSp.spriteName = null;
                iconSp.spriteName = null;
                if (lockSp != null)
                {
                    NGUITools.SetActive(lockSp, isLock);
                }
                return;
            }
            if (lockSp != null)
            {
                NGUITools.SetActive(lockSp, false);
            }
            iconSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            iconSp.IsGray = isGray;
            iconSp.spriteName = skill.icon.ToString();
            framSp.spriteName = UIUtils.getItemFrameNameByColor(skill.color);
        }

        /// <summary>
        /// 判断当前宠物是否需要灵宝可以突破
        /// </summary>
        /// <param name="petLv"></param>
        /// <param name="petQuality"></param>
        /// <returns></returns>
        public static bool JudgeCurNeedToPo(ushort petLv, byte petQuality)
        {
            // A breakthrough is pending when the level is a non-zero multiple of 10 and quality is
            // below level / 10: level 30 with quality 2 is true, with quality 3 false, and level
            // 35 is always false.
            if (petLv > 0 && petLv % 10 == 0 && petQuality < petLv / 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测灵宝对应位置是否可以佩装
        /// </summary>
        /// <param name="trump"></param>
        /// <param name="pos">1至4</param>
        /// 1未穿拥有，2已穿不可替换，3未穿可合成，4已穿可替换
        /// <returns></returns>
        public static int CheckEquip(PTrump pet, int pos)
        {
            // When the position already holds the target item the target id is returned; otherwise
            // 1 or 2 mean the item is in the bag and 3 or 4 that it can be crafted, the higher
            // code when its level exceeds the pet's, and 0 means neither.
            int target = GetNeedEquip(pet, pos);
            if (Singleton<TrumpMode>.Instance.GetPetEquipByPos(pet, (uint)pos) == target)
            {
                return target;
            }
            SysItemVo targetvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)target);
            int gcount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)target);
            int tlv = targetvo.lvl;
            if (gcount > 0)
            {
                if (tlv > pet.level)
                {
                    return 2;
                }
                return 1;
            }
            int count = CanCombine((uint)targetvo.id);
            if (count > 0)
            {
                if (tlv > pet.level)
                {
                    return 4;
                }
                return 3;
            }
            return 0;
        }

        public static int GetNeedEquip(PTrump trump, int pos)
        {
            return 0;
        }

        public static int[] GetPetNeedEquips(uint type, uint grade)
        {
            return null;
        }

        /// <summary>
        /// 判断是否能合成装备
        /// </summary>
        /// <param name="equipId"></param>
        /// <param name="exist">当前背包是否已经有此装备 true存在,false不存在</param>
        /// <param name="neednum">需要的数量</param>
        /// <returns></returns>
        public static int CanCombine(uint equipId, bool exist = false, int neednum = 0)
        {
            SysItemVo equipvo = BaseDataMgr.instance.getGoodsVo(equipId);
            if (exist)
            {
                int bag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(equipId);
                int bground = CanCombine(equipId);
                return (bag + bground) / neednum;
            }
            else
            {
                if (equipvo.formula != "[]")
                {
                    int[] totalformula = StringUtils.GetArrayStringToInt(equipvo.formula);
                    int min = -1;
                    // The formula is read in pairs, id then amount, so it must hold an even number
                    // of integers; the recursion assumes ingredients never lead back to the item.
                    for (int i = 0; i < totalformula.Count(); i += 2)
                    {
                        int count = CanCombine((uint)totalformula[i], true, totalformula[i + 1]);
                        if (count < min || min == -1)
                        {
                            min = count;
                        }
                    }
                    return min;
                }
                else
                {
                    return 0;
                }
            }

        }

        public static int GetNeedStone(object trump, uint curEvlove, bool evolve)
        {
            // trump must be a SysTrumpVo or a boxed uint id, since any other type leaves vo null
            // before compound_soul is read.
            SysTrumpVo vo = null;
            if (trump is SysTrumpVo)
            {
                vo = trump as SysTrumpVo;
            }
            else if (trump is uint)
            {
                vo = BaseDataMgr.instance.GetSysTrump((uint)trump);
            }
            int[] compoundSouls = vo.compound_soul;
            // Entry 0 of compound_soul is the summon cost and entry e + 1 the cost to evolve from
            // e; an evolve past the end of the list costs 0.
            if (evolve)
            {
                if (compoundSouls.Length <= curEvlove + 1)
                {
                    return 0;
                }
                return compoundSouls[curEvlove + 1];
            }
            else
            {
                return compoundSouls[0];
            }

        }

        /// <summary>
        /// 灵宝排序方式
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int SortTrump(TrumpVo a, TrumpVo b)
        {
            // Higher level sorts first, then higher quality, since the level difference is
            // weighted 1000 and quality's 10; a.level 10 quality 3 against b.level 10 quality 5
            // gives 20, putting b first. Equal level and quality fall back to ascending title,
            // then trumpId.
            PTrump ta = a.pTrump;
            PTrump tb = b.pTrump;
            int result = (tb.level - ta.level) * 1000 + (tb.quality - ta.quality) * 10;
            if (result == 0)
            {
                return (a.SysTrump.title - b.SysTrump.title) * 10000 + (int)(a.trumpId - b.trumpId);

            }
            return result;
        }

        public static string GetPropertyDes(int attrbuteType, int attrbuteValue)
        {
            // Combines the localized attribute name with a plus sign and the raw value.
            return VoUtils.GetRoleAttr(attrbuteType) + "+" + attrbuteValue;
        }

        /// <summary>
        /// 设置副本相关数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="goodsId"></param>
        /// <param name="noneTips"></param>
        /// <returns></returns>
        public static int[] SetFBInfo(List<GameObject> fbList, int goodsId, UILabel noneTips = null, UIWidgetContainer.VoidDelegate onClickFunc = null, int showCopySubType = 0)
        {
            // Every row is hidden first so rows left over from a previous item disappear.
            foreach (var item in fbList)
            {
                item.SetActive(false);
            }
            int[] ids = Com.Game.Module.Copy.CopyMode.GetGoodsCopySource((uint)goodsId, int.MaxValue, showCopySubType);
            // With no source dungeons, the item's use_tips fill noneTips and the null or empty
            // array is returned as is.
            if (ids == null || ids.Length == 0)
            {
                if (noneTips != null)
                {
                    noneTips.text = BaseDataMgr.instance.getGoodsVo((uint)goodsId).use_tips;
                    noneTips.gameObject.SetActive(true);
                }
                return ids;
            }
            else
            {
                if (noneTips != null)
                {
                    noneTips.gameObject.SetActive(false);
                }
            }
            int countNotOpen = 0;
            for (int i = 0; i < ids.Length; i++)
            {
                // Missing rows are cloned from the first row under the same parent, so fbList must
                // hold at least one row; clones get the click handler, while existing rows keep
                // theirs.
                if (i >= fbList.Count)
                {
                    fbList.Add(NGUITools.AddChild(fbList[0].transform.parent.gameObject, fbList[0].gameObject));
                    fbList[i].transform.localScale = fbList[0].transform.localScale;
                    fbList[i].name = (i + 1).ToString();
                    fbList[i].GetComponent<Button>().onClick = onClickFunc;
                }
                GameObject binst = fbList[i];
                binst.SetActive(true);
                binst.name = ids[i].ToString();
                SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)ids[i]);
                SysDungeonTreeVo root = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)ids[i]);
                //章节
                root = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)root.parentId);
                root = BaseDataMgr.instance.GetDataById<SysDungeonTreeVo>((uint)root.parentId);
                NGUITools.FindInChild<UILabel>(binst, "num").text = root.name;
                NGUITools.FindInChild<UILabel>(binst, "name").text = StringUtils.removeMiddleString(map.name, ']', '·');
                UISprite logo = NGUITools.FindInChild<UISprite>(binst, "fbicn");
                logo.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                logo.spriteName = BaseDataMgr.instance.getSysMonsterVo(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree((uint)ids[i]).icon)).icon.ToString();
                UILabel tips = NGUITools.FindInChild<UILabel>(binst, "tips");
                if (!Singleton<Com.Game.Module.Copy.CopyControl>.Instance.IsCopyOpened((uint)ids[i]))
                {
                    tips.text = LanguageManager.GetWord("TrumpLogic_700");
                    tips.color = ColorConst.RED_COLOR;
                    tips.transform.gameObject.SetActive(true);
                    countNotOpen++;
                }
                else
                {
                    tips.text = string.Empty;
                }
                // Once any unopened dungeon has been seen, filling stops after the fourth row;
                // with six sources and the second unopened, four rows show, yet the full id array
                // is returned.
                if (countNotOpen > 0 && i >= 3)
                {
                    break;
                }
            }
            return ids;
        }

        public static int GetMaxExp(uint level)
        {
            SysTrumpGropUp up = BaseDataMgr.instance.GetDataById<SysTrumpGropUp>(level);
            if (up != null)
            {
            }
            return 0;
        }

        public static bool checkNeedTips()
        {
            // Drives the trump reminder: true when any owned trump can level, break through or
            // evolve, or any config can be summoned now.
            if (Singleton<TrumpMode>.Instance.AllTrumps == null)
            {
                return false;
            }
            foreach (TrumpVo trump in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (TrumpLogic.CanUpgradeOrTopoTips(trump.pTrump) || TrumpLogic.CanEvolve(trump.pTrump))
                {
                    return true;
                }
            }

            if (checkTrumpCanSummon())
            {
                return true;
            }
            return false;
        }

        public static bool checkTrumpCanSummon(TitleType type = TitleType.All)
        {
            // Before InitConfig has run nothing counts as summonable.
            if (SysTrumps == null)
            {
                return false;
            }
            foreach (SysTrumpVo vo in SysTrumps)
            {
                if (type == TitleType.Normal && vo.title >= 4)
                {
                    continue;
                }
                else if (type == TitleType.GodPet && vo.title < 4)
                {
                    continue;
                }
                if (CanOwn2(vo))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 检查灵宝升级或者进阶或者进化
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool checkUpgradeOrTopoTipsOrEvolveSummon(TitleType type = TitleType.All)
        {
            // Requires AllTrumps to be non-null, unlike checkNeedTips which checks it first.
            foreach (TrumpVo vo in Singleton<TrumpMode>.Instance.AllTrumps)
            {
                if (type == TitleType.Normal && vo.SysTrump.title >= 4)
                {
                    continue;
                }
                else if (type == TitleType.GodPet && vo.SysTrump.title < 4)
                {
                    continue;
                }
                if (CanUpgradeOrTopoTips(vo.pTrump) || CanEvolve(vo.pTrump))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过灵宝技能id获取对应的已分配点数返还值，点数返还的方式采取有多少技能反还多少点数
        /// 因为可以进行技能遗忘
        /// </summary>
        /// <param name="skillId"></param>
        /// <returns></returns>
        public static uint GetPetTailentSKillBackPoint(TrumpVo vo)
        {
            // Walks the talent chain from the config's base talent through next links up to the
            // current talent, summing each passed step's point cost: base A (1 point) to B (2
            // points) to current C returns 3, and a trump still on its base talent returns 0. A
            // missing config along the chain throws with a localized message.
            uint backPoint = 0;
            uint skillTypeId = (uint)vo.SysTrump.talent_skill;
            uint skillId = vo.talentSkill;
            SysSkillBaseVo skillCfg = null;
            while (skillTypeId != skillId)
            {//计算点数返还值
                skillCfg = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillTypeId);
                if (skillCfg == null) {
                    throw new Exception(LanguageManager.GetWord("TrumpLogic_2100"));
                }
                backPoint += (uint)skillCfg.point;
                skillTypeId = (uint)skillCfg.next;//下一技能id
            }
            return backPoint;
        }

    }
}
