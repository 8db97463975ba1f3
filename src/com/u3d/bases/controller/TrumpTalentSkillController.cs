/*
 * Runs a pet's talent skill and its passive special effects on the client. Start resolves the
 * pet's vo, its talent skill data and its master, then spawns start effects and around-skill
 * effects. Update handles the body-change timeout, the revive countdown and a once-per-second
 * passive tick. Passive effects live in the vo's trumpSpecialEffects dictionary under integer
 * keys, and usually only the first list entry is read; that entry's value and effectTime fields
 * carry counters and timers between calls. Combat code calls the public and static hooks around
 * pet attacks and hits. On synced maps, most effects run only for the local player's own pet,
 * which reports them through BuffControl and SkillMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using com.game.module.fight.vo;
using com.game.vo;
using com.u3d.bases.display;
using com.game.module.test;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.game.module.fight.arpg;
using com.game;
using com.game.manager;
using com.u3d.bases.controller;
using com.game.utils;
using com.game.module.effect;
using com.game.module.battle;
using PCustomDataType;
using com.game.data;
using com.game.consts;
using com.game.Public.Hud;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using Com.Game.Module.Copy;
using System.Linq.Expressions;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// A MonoBehaviour paired with the pet's ActionControler. MeController must be assigned before
    /// Unity calls Start, because Start reads the pet's vo and display from it and every later
    /// method relies on those cached fields.
    /// </summary>
    public class TrumpTalentSkillController : MonoBehaviour
    {
        /// <summary>
        /// reliveTime is the full revive duration in seconds, and reliveEndTime is the Time.time at
        /// which the pet revives. PetDead sets both from map data, and Relive sets reliveEndTime
        /// back to 0, which DoReliveLogic reads as "no revive pending".
        /// </summary>
        public float reliveTime = 1;
        public float reliveEndTime = 0;

        /// <summary>
        /// Enemies that CheckScopeReduceAttack has buffed. The list is kept so the same buff can be
        /// removed once they leave the radius, and entries whose controller is gone are dropped.
        /// </summary>
        private List<ActionDisplay> reduceAttackTargets = new List<ActionDisplay>();
        /// <summary>
        /// A shared buffer of PHurt entries. It is cleared before each batch and sent in one
        /// SendHeroSkillDamageList call, so the methods that fill it must not interleave.
        /// </summary>
        private List<PHurt> damageList = new List<PHurt>();

        /// <summary>
        /// Flight speeds in world units per second for Shoot. UseTalentSkill2 starts speed at
        /// speedMax (400), and Shoot lowers it by 35 every frame until it is clamped at speedMin
        /// (80).
        /// </summary>
        private float speed = 150;
        private float speedMin = 80;
        private float speedMax = 400;
        private float speedDelta = 35;

        public float LastAttackTime;
        public ActionControler MeController;
        private PlayerDisplay _masterDisplay;
        private PlayerVo _masterVo;
        private TrumpVo _trumpVo;
        private PetDisplay _petDisplay;
        private SysSkillBaseVo _talentSkillVo;
        private SysSkillActionVo _talentSkillActionVo;
        /// <summary>
        /// Time.time of the last passive tick in Update. It starts at 0, so the first tick runs on
        /// the first frame where Time.time is at least 1.
        /// </summary>
        private float lastCheck;

        private bool isAutoUse;
        /// <summary>
        /// Set by UseTalentSkill2 and cleared by FlyEnd.
        /// </summary>
        private bool isFlying;

        /// <summary>
        /// _isChangeBody is true while the master wears this pet's body, until bodyChangeEndtime.
        /// isChangeingBody is true only while the local player's model reload is pending; it makes
        /// DoMyChangeBody refuse until ChangeBodyCallback clears it.
        /// </summary>
        bool _isChangeBody;
        float bodyChangeEndtime;
        public bool isChangeingBody;

        private int index = 0;
        private List<int> methods = new List<int>();

        /// <summary>
        /// True when the master is the same object as MeVo.instance. On synced maps this decides
        /// which client applies and reports HP, buff and damage changes.
        /// </summary>
        private bool _isMyPet;

        public void Start()
        {
            // These lookups go through MeController, so it must already be assigned when Unity
            // calls Start.
            _trumpVo = MeController.GetMeVoByType<TrumpVo>();
            _petDisplay = MeController.GetMeByType<PetDisplay>();
            _talentSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo(_trumpVo.talentSkill);
            // Action data is only looked up when the talent skill exists. Otherwise
            // _talentSkillActionVo stays null; UseTalentSkill returns early on a null talent
            // skill, so the helpers that read tar_eff are not reached.
            if (_talentSkillVo != null)
            {
                _talentSkillActionVo = BaseDataMgr.instance.GetSysSkillActionVo(_talentSkillVo.skill_group);
            }
            _masterVo = _trumpVo.MasterVo;
            _masterDisplay = _trumpVo.MasterDisplay;
            // A reference comparison against the local player's vo, cached once here and used by
            // every sync check below.
            _isMyPet = _masterVo == MeVo.instance;
            // The list is created before any start effect is requested, because LoadEffect adds to
            // it when each effect finishes loading.
            effects = new List<EffectControler>();
            foreach (int pos in _trumpVo.trumpSpecialEffects.Keys)
            {
                List<TrumpSpecialEffectVo> custSpecVoList = _trumpVo.trumpSpecialEffects[pos];
                for (int i = 0; i < custSpecVoList.Count; i++)
                {
                    // Only entries with a positive startEffect spawn a follow effect; entries of
                    // every key are scanned.
                    if (custSpecVoList[i].startEffect > 0)
                    {
                        GameObject go = MeController.Me.GoCloth;
                        ActionDisplay aDisplay = MeController.Me as ActionDisplay;
                        BoxCollider boxCollider = aDisplay.BoxCollider;
                        // Places the effect just above the bottom of the box collider, scaled by
                        // the model's Y scale. For example, center.y 1.2, size.y 2 and scale 1.5
                        // give (1.2 - 1) * 1.5 + 0.1 = 0.4.
                        float y = (boxCollider.center.y - boxCollider.size.y / 2) * aDisplay.GoCloth.transform.localScale.y + 0.1f;
                        Vector3 pos1 = new Vector3(0, y, 0);
                        // LoadEffect is passed as the load callback so each created
                        // EffectControler is collected for OnDestroy to clear.
                        EffectMgr.Instance.CreateMainFollowEffect(custSpecVoList[i].startEffect.ToString(), go, pos1, false, null, LoadEffect, true, false, true);
                    }
                }
            }
            AddAroundSkillEffect();
        }

        /// <summary>
        /// Load callback for start effects. A null object adds nothing; loaded controllers are kept
        /// in effects until OnDestroy clears them.
        /// </summary>
        private void LoadEffect(GameObject effectObject)
        {
            if (effectObject != null)
            {
                effects.Add(effectObject.GetComponent<EffectControler>());
            }
        }

        /// <summary>
        /// For every special-effect entry with a positive skillId, looks up the skill and its
        /// action data and shows that skill's effect through the pet's SkillController. Start calls
        /// it once, and Relive calls it again so the effects come back after death.
        /// </summary>
        public void AddAroundSkillEffect()
        {
            foreach (int pos in _trumpVo.trumpSpecialEffects.Keys)
            {
                List<TrumpSpecialEffectVo> custSpecVoList = _trumpVo.trumpSpecialEffects[pos];
                for (int i = 0; i < custSpecVoList.Count; i++)
                {
                    if (custSpecVoList[i].skillId > 0)
                    {
                        SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)custSpecVoList[i].skillId);
                        SysSkillActionVo actionVo = BaseDataMgr.instance.GetDataByTypeAndId<SysSkillActionVo>("SysSkillActionVo", skillVo.skill_group);
                        MeController.SkillController.ShowSkillEffect(actionVo, skillVo);
                    }
                }
            }
        }

        /// <summary>
        /// A static counter shared by every instance of this class. GetMinFollowId returns the
        /// current value and then increments it, so the first call returns 1 and the next returns
        /// 2.
        /// </summary>
        static uint minFollowId = 1;

        public static uint GetMinFollowId()
        {
            return minFollowId++;
        }

        /// <summary>
        /// Returns true unconditionally; the bAuto argument is not read.
        /// </summary>
        public bool CheckCanUseTalentSkill(bool bAuto)
        {
            return true;
        }

        public void Update()
        {
            // Once the body-change time has passed, the body is reverted if the master or its
            // controller is gone or its ACT state is 0, 1 or 11. Otherwise a half-AI master has
            // SetHalfAi2(false, false) applied, and because _isChangeBody stays true the revert is
            // tried again on the next frame. The same retry happens when DoMyChangeBody refuses
            // while a reload is pending.
            if (_isChangeBody && bodyChangeEndtime <= Time.time)
            {
                if (_masterDisplay == null || _masterDisplay.Controller == null ||
                    _masterDisplay.Controller.ACTControler.State == 1 ||
                    _masterDisplay.Controller.ACTControler.State == 0 ||
                    _masterDisplay.Controller.ACTControler.State == 11)
                {
                    DoMyChangeBody();
                }
                else
                {
                    MeAiController meAi = _masterDisplay.Controller.AiController as MeAiController;
                    if (meAi != null && meAi.isHalfAi)
                    {
                        meAi.SetHalfAi2(false, false);
                    }
                }
            }

            // While the pet is dead, only the revive countdown runs, and the passive checks are
            // skipped for the frame.
            if (_trumpVo.CurHp <= 0)
            {
                DoReliveLogic();
                return;
            }

            // Passive effects tick at most once per second of game time, no matter the frame rate.
            if (Time.time - lastCheck >= 1)
            {
                lastCheck = Time.time;
                // On synced maps only the owner's client runs these, so each heal and debuff is
                // applied and reported once.
                if (!MapParser.Instance.NeedSyn || _isMyPet)
                {
                    CheckScopeReduceAttack();
                    CheckInternalAddHp();
                    CheckInternalAddMasterHp();
                    CheckInternalAddPetMasterHp();
                }
            }
        }

        private void DoReliveLogic()
        {
            // Requires a pending revive, a positive duration and a living master. While the master
            // is dead nothing happens, but the end time is not pushed back, so a master who is
            // alive again after that time sees the pet revive on the next frame.
            if (reliveEndTime > 0 && reliveTime > 0 && _masterVo.CurHp > 0)
            {
                if (Time.time >= reliveEndTime)
                {
                    Relive();
                }
                else
                {
                    // The pet panel gets the fraction of time left and whole seconds rounded up.
                    // For example, reliveTime 5 and leftTime 2.3 give 0.46 and 3.
                    float leftTime = reliveEndTime - Time.time;
                    if (_masterVo.Id == MeVo.instance.Id)
                    {
                        Singleton<BattleView>.Instance.PetView.UpdatePetRelive((uint)_trumpVo.Id, leftTime / reliveTime, (int)System.Math.Ceiling(leftTime));
                    }
                }
            }
        }

        public void Relive()
        {
            // Re-reads the vo from MeController instead of using the cached _trumpVo field.
            TrumpVo trumpVo = MeController.GetMeVoByType<TrumpVo>();
            if (_masterVo.Id == MeVo.instance.Id)
            {
                // Only the owner sends the restored HP (full Hp) to the server and updates the pet
                // panel and revive effect; every client restores the visuals below.
                Singleton<TrumpControl>.Instance.SendHpChange(trumpVo.Id, (uint)trumpVo.Hp);
                Singleton<BattleView>.Instance.PetView.HidePetDead((uint)trumpVo.Id);
                PetDisplay petDisplay = MeController.Me as PetDisplay;
                if (petDisplay != null)
                {
                    petDisplay.ShowReliveEffect();
                }
            }
            if (MeController.GoDeath != null)
            {
                MeController.GoDeath.SetActive(false);
            }
            MeController.Me.GoCloth.SetActive(true);
            // Forces the idle animation at once, so the pet does not stay in its death pose.
            MeController.ACTControler.SetImmediately("idel");
            MeController.Me.ShowFootShadow(true);
            MeController.trumpSkillController.AddAroundSkillEffect();
            // HP is restored after the visuals. Clearing reliveEndTime then stops DoReliveLogic
            // from calling Relive again on later frames.
            trumpVo.CurHp = trumpVo.Hp;
            reliveEndTime = 0;
        }

        public void PetDead()
        {
            // The revive time comes from the local player's current map, in milliseconds. For
            // example, pet_revive 3500 gives reliveTime 3.5 and a shown length of 4 seconds.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            int reliveTimeLen = 0;
            if (mapVo.pet_revive > 0)
            {
                reliveEndTime = Time.time + mapVo.pet_revive / 1000f; ;
                reliveTime = mapVo.pet_revive / 1000f;
                reliveTimeLen = (int)System.Math.Ceiling(reliveTime); ;
            }
            else
            {
                // With no revive time, reliveTime 0 makes DoReliveLogic skip reviving;
                // reliveEndTime is left as it was.
                reliveTime = 0;
            }
            if (_masterVo.Id == MeVo.instance.Id && Singleton<BattleView>.Instance.PetView != null)
            {
                Singleton<BattleView>.Instance.PetView.ShowPetDead((uint)_trumpVo.Id, reliveTimeLen);
            }
        }

        private void CheckScopeReduceAttack()
        {
            // Special effect 17, first entry: intArg1 is the radius in thousandths of a world
            // unit, and intArg2 and intArg3 are the first two AddBuff arguments. For example,
            // intArg1 3000 means enemies within 3 units.
            if (_trumpVo.trumpSpecialEffects.ContainsKey(17))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[17][0];
                IList<ActionDisplay> enemyDisplaies = MeController.SkillController.GetEnemyDisplay(null, false);
                foreach (ActionDisplay eDisplay in enemyDisplaies)
                {
                    BaseRoleVo vo = eDisplay.GetMeVoByType<BaseRoleVo>();
                    // Skips enemies with no controller, with zero HP, or for which isNoBeAttack
                    // returns true.
                    if (eDisplay.Controller == null || vo.CurHp == 0 || vo.isNoBeAttack())
                    {
                        continue;
                    }
                    float dist = Vector3.Distance(transform.position, eDisplay.Controller.transform.position);
                    if (dist * 1000 > custSpecVo.intArg1)
                    {
                        continue;
                    }
                    if (_trumpVo.GetBuffForBuffId((uint)custSpecVo.intArg2) != null)
                    {
                        continue;
                    }
                    // AddBuff is called on every tick for each enemy in range, while the tracking
                    // list keeps at most one entry per enemy.
                    Singleton<BuffMode>.Instance.AddBuff((uint)custSpecVo.intArg2, (uint)custSpecVo.intArg3, eDisplay, false, MeController.Me, 0);
                    if (!reduceAttackTargets.Contains(eDisplay))
                    {
                        reduceAttackTargets.Add(eDisplay);
                    }
                }
                // Walks backwards so that removing an entry does not skip the next one. Entries
                // without a controller are dropped without RemoveBuff; enemies outside the radius
                // lose the buff and are dropped.
                for (int i = reduceAttackTargets.Count - 1; i >= 0; i--)
                {
                    ActionDisplay eDisplay = reduceAttackTargets[i];
                    if (eDisplay.Controller == null)
                    {
                        reduceAttackTargets.Remove(eDisplay);
                        continue;
                    }
                    float dist = Vector3.Distance(transform.position, eDisplay.Controller.transform.position);
                    if (dist * 1000 > custSpecVo.intArg1)
                    {
                        Singleton<BuffMode>.Instance.RemoveBuff((uint)custSpecVo.intArg2, eDisplay, false);
                        reduceAttackTargets.Remove(eDisplay);
                    }
                }
            }
        }

        private void CheckInternalAddHp()
        {
            // Special effect 18 heals the pet every intArg1 milliseconds, with effectTime holding
            // the last heal time. If intArg2 is 1 the amount is intArg3 ten-thousandths of max Hp;
            // otherwise it is intArg3 as a flat value. For example, Hp 20000 and intArg3 500 give
            // ceil(1000) = 1000.
            if (_trumpVo.trumpSpecialEffects.ContainsKey(18))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[18][0];
                // A dead or full pet gets nothing, and the timer is not advanced. So a pet that
                // was full for longer than the interval heals on the first tick after it is
                // damaged.
                if (_trumpVo.CurHp <= 0 || _trumpVo.CurHp >= _trumpVo.Hp)
                {
                    return;
                }
                if (Time.time - custSpecVo.effectTime < custSpecVo.intArg1 / 1000f)
                {
                    return;
                }
                custSpecVo.effectTime = Time.time;
                long addHp = custSpecVo.intArg3;
                if (custSpecVo.intArg2 == 1)
                {
                    addHp = (long)System.Math.Ceiling(_trumpVo.Hp * 1f * custSpecVo.intArg3 / 10000);
                }
                // Reports the heal for the pet's id before applying it locally; only the owner's
                // pet on a synced map reports.
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint)_trumpVo.Id, 1, (ulong)addHp);
                }
                // Clamps to max Hp. For example, CurHp 19500 plus 1000 on Hp 20000 becomes 20000.
                if ((_trumpVo.CurHp + (ulong)addHp) < _trumpVo.Hp)
                {
                    _trumpVo.CurHp += (ulong)addHp;
                }
                else
                {
                    _trumpVo.CurHp = _trumpVo.Hp;
                }
                // The floating text starts at the pet's position, raised by the collider's height.
                Vector3 headPos = transform.position;
                headPos.y = (MeController.Me as PetDisplay).BoxCollider.size.y + headPos.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_100") + addHp, ColorConst.FIGHT_SHENGMING, headPos, 4,
                HeadInfoItemType.TypePetTalentHp, 2, 36);
            }
        }

        private void CheckInternalAddMasterHp()
        {
            // Special effect 30 uses the same timer, percent/flat rule and clamp as key 18, but
            // heals the master. It reports with the master form of BuffUpdateHpMp (2, id 0) that
            // the other master heals here use.
            if (_trumpVo.trumpSpecialEffects.ContainsKey(30))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[30][0];
                if (_masterVo.CurHp <= 0 || _masterVo.CurHp >= _masterVo.Hp)
                {
                    return;
                }
                if (Time.time - custSpecVo.effectTime < custSpecVo.intArg1 / 1000f)
                {
                    return;
                }
                custSpecVo.effectTime = Time.time;
                long addHp = custSpecVo.intArg3;
                if (custSpecVo.intArg2 == 1)
                {
                    addHp = (long)System.Math.Ceiling(_masterVo.Hp * 1f * custSpecVo.intArg3 / 10000);
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
                }
                if ((_masterVo.CurHp + (ulong)addHp) < _masterVo.Hp)
                {
                    _masterVo.CurHp += (ulong)addHp;
                }
                else
                {
                    _masterVo.CurHp = _masterVo.Hp;
                }
                // Reads _masterDisplay.Controller without a null check, so this path expects a
                // loaded master display.
                Vector3 headPos = _masterDisplay.Controller.transform.position;
                headPos.y = _masterDisplay.BoxCollider.size.y + headPos.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_200") + addHp, ColorConst.FIGHT_SHENGMING, headPos, 4,
                HeadInfoItemType.TypePetTalentHp, 2, 36);
            }
        }

        private void CheckInternalAddPetMasterHp()
        {
            // Special effect 31 heals the master and the pet from one timer. Each amount is
            // computed from that target's own max Hp. Unlike keys 18 and 30, the timer resets
            // every interval even when neither target needs healing.
            if (_trumpVo.trumpSpecialEffects.ContainsKey(31))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[31][0];
                if (Time.time - custSpecVo.effectTime < custSpecVo.intArg1 / 1000f)
                {
                    return;
                }
                custSpecVo.effectTime = Time.time;
                if (_masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp)
                {
                    long addMasterHp = custSpecVo.intArg3;
                    if (custSpecVo.intArg2 == 1) 
                    {
                        addMasterHp = (long)System.Math.Ceiling(_masterVo.Hp * 1f * custSpecVo.intArg3 / 10000);
                    }
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addMasterHp);
                    }
                    if ((_masterVo.CurHp + (ulong)addMasterHp) < _masterVo.Hp)
                    {
                        _masterVo.CurHp += (ulong)addMasterHp;
                    }
                    else
                    {
                        _masterVo.CurHp = _masterVo.Hp;
                    }
                    // The master display check only guards the floating text; the master's HP has
                    // already been changed above.
                    if (_masterDisplay != null && _masterDisplay.Controller != null)
                    {
                        Vector3 headPos = _masterDisplay.Controller.transform.position;
                        headPos.y = _masterDisplay.BoxCollider.size.y + headPos.y;
                        HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_300") + addMasterHp, ColorConst.FIGHT_SHENGMING, headPos, 4,
                        HeadInfoItemType.TypePetTalentHp, 2, 36);
                    }
                }
                // The pet heal runs independently of the master heal above, so one tick can heal
                // both, either one, or neither.
                if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp)
                {
                    long addHp = custSpecVo.intArg3;
                    if (custSpecVo.intArg2 == 1)
                    {
                        addHp = (long)System.Math.Ceiling(_trumpVo.Hp * 1f * custSpecVo.intArg3 / 10000);
                    }
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint)_trumpVo.Id, 1, (uint)addHp);
                    }
                    if ((_trumpVo.CurHp + (ulong)addHp) < _trumpVo.Hp)
                    {
                        _trumpVo.CurHp += (ulong)addHp;
                    }
                    else
                    {
                        _trumpVo.CurHp = _trumpVo.Hp;
                    }
                    Vector3 headPos = transform.position;
                    headPos.y = (MeController.Me as PetDisplay).BoxCollider.size.y + headPos.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_400") + addHp, ColorConst.FIGHT_SHENGMING, headPos, 4,
                    HeadInfoItemType.TypePetTalentHp, 2, 36);
                }
            }
        }

        private void CheckInternalHurt()
        {
            if (_trumpVo.trumpSpecialEffects.ContainsKey(28))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[28][0];
                if (custSpecVo.effectTime > Time.time)
                {
                    return;
                }
                custSpecVo.effectTime = Time.time + custSpecVo.intArg1 / 1000f;
                damageList.Clear();
                IList<ActionDisplay> enemyDisplaies = MeController.SkillController.GetEnemyDisplay(null, false);
                foreach (ActionDisplay eDisplay in enemyDisplaies)
                {
                    BaseRoleVo vo = eDisplay.GetMeVoByType<BaseRoleVo>();
                    if (eDisplay.Controller == null || vo.CurHp == 0 || vo.isNoBeAttack())
                    {
                        continue;
                    }
                    float dist = Vector3.Distance(transform.position, eDisplay.Controller.transform.position);
                    if (dist * 1000 > custSpecVo.intArg2)
                    {
                        continue;
                    }
                    ulong hurt = 0;
                    if (vo.CurHp >= (ulong)custSpecVo.intArg3)
                    {
                        vo.CurHp -= (ulong)custSpecVo.intArg3;
                        hurt = (ulong)custSpecVo.intArg3;
                    }
                    else
                    {
                        hurt = vo.CurHp;
                        vo.CurHp = 0;
                    }
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        PHurt pHurtA = DamageCheck.Instance.GetSkillPDamage(vo, _petDisplay, hurt);
                        damageList.Add(pHurtA);
                    }
                    if (vo.CurHp == 0)
                    {
                        ActionVo actionVo = new ActionVo();
                        actionVo.ActionType = "death";
                        eDisplay.Controller.AttackController.AddAttackList(actionVo, true);
                    }
                    else
                    {
                        eDisplay.Controller.AiController.AddHudView(false, false, false, custSpecVo.intArg3, vo.CurHp, ColorConst.Blood, false, false);
                        eDisplay.StartShowModelBeAttackedEffect();
                    }
                }
                if (damageList.Count > 0)
                {
                    Singleton<SkillMode>.Instance.SendHeroSkillDamageList(damageList);
                }
            }
        }

        /// <summary>
        /// Only the first slot of LeftCdTimes is checked; any value of 0 or below counts as ready.
        /// </summary>
        public bool IsSkillCdReady()
        {
            return MeController.SkillController.LeftCdTimes[0] <= 0;
        }

        /// <summary>
        /// Toggles the master in or out of this pet's body and returns true when it acted. It
        /// returns false without changing anything while a local reload is pending, when the master
        /// or its GoBase is missing, or when another pet already holds the master's ChangeBodyPet.
        /// </summary>
        public bool DoMyChangeBody()
        {
            if (isChangeingBody)
            {
                return false;
            }
            if (_masterDisplay == null || _masterDisplay.GoBase == null)
            {
                return false;
            }

            if (_masterDisplay.ChangeBodyPet != null && _masterDisplay.ChangeBodyPet != MeController.Me)
            {
                return false;
            }
            // Flipping the flag first lets this one method handle both entering and leaving the
            // changed body.
            _isChangeBody = !_isChangeBody;
            if (_isChangeBody)
            {
                int[] spcArg = _talentSkillVo.spcArg;
                // spcArg[0] is the duration in milliseconds. For example, 8000 sets the end time 8
                // seconds from now, and Update reverts the body after that.
                bodyChangeEndtime = Time.time + spcArg[0] / 1000f;
                _masterDisplay.ChangeBodyPet = MeController.Me as PetDisplay;

                PlayerVo oldPlayer = _masterVo;
                DisplayCreater.SetPetChangeVo(oldPlayer, _trumpVo.trumpId);
                // Only the local player gets ChangeBodyCallback and the isChangeingBody guard;
                // other players have ModelLoadCallBack set to null.
                if (oldPlayer == MeVo.instance)
                {
                    isChangeingBody = true;
                    oldPlayer.ModelLoadCallBack = ChangeBodyCallback;
                }
                else
                {
                    oldPlayer.ModelLoadCallBack = null;
                }
                _masterDisplay.ChangeBody(oldPlayer, true, 1, 1u);
            }
            else
            {
                // Reverting frees the master's ChangeBodyPet slot at once, before the model reload
                // finishes.
                _masterDisplay.ChangeBodyPet = null;
                PlayerVo oldPlayer = _masterVo;
                if (oldPlayer == MeVo.instance)
                {
                    isChangeingBody = true;
                    // As when entering, only the local player's reload reports back through
                    // ChangeBodyCallback.
                    DisplayCreater.SetMeVoNoChange(oldPlayer, ChangeBodyCallback);
                }
                else
                {
                    DisplayCreater.SetMeVoNoChange(oldPlayer, null);
                }
                _masterDisplay.ChangeBody(oldPlayer, false, -1, 1u);
            }
            return true;
        }

        private void ChangeBodyCallback(BaseDisplay player)
        {
            // Tells the skill view the master's ChangedBody state and the time left until
            // bodyChangeEndtime, then releases the reload guard so DoMyChangeBody can run again.
            Singleton<BattleView>.Instance.skillView.MeChangeBody(_masterVo.ChangedBody, bodyChangeEndtime - Time.time);
            isChangeingBody = false;
            PlayerDisplay pd = player as PlayerDisplay;
	    pd.NoBeFind = false;
            // Restores half-auto AI on the local player's display when the battle mode uses the
            // half-auto system.
            if (player is MeDisplay && Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                player.Controller.AiController.SetHalfAi(true);
            }

            // A player who died during the reload is set to the die animation after a zero-delay
            // timer, and HP is checked again inside it, so a player revived by then is left alone.
            if (((PlayerDisplay)player).GetMeVoByType<PlayerVo>().CurHp <= 0)
            {
                vp_Timer.In(0f, () =>
                {
                    if (((PlayerDisplay)player).GetMeVoByType<PlayerVo>().CurHp <= 0)
                    {
                        player.Controller.ACTControler.SetImmediately("die");
                        player.Controller.Me.ShowFootShadow(false);
                    }
                });
            }

            // If the award flow is waiting for the win animation, a still-changed master is
            // reverted first; that reload calls back into this method. Only when ChangedBody reads
            // false is PlayWinAnim scheduled.
            if (Singleton<AwardControl>.Instance.bWaitPlayWinAnim)
            {
                if(_masterVo.ChangedBody)
                {
                    DoMyChangeBody();
                }
                else
                    vp_Timer.In(0f, Singleton<AwardControl>.Instance.PlayWinAnim);
            }
        }

        public void UseTalentSkill()
        {
            // Does nothing without a master, its vo or talent skill data, or while the master is
            // dead.
            if (_masterDisplay == null || _masterVo == null || _talentSkillVo == null || _masterVo.CurHp <= 0)
            {
                return;
            }
            // A skill with spcID 7 returns here, so even the buffs at the end are not applied.
            if (_talentSkillVo.spcID == 7)
            {
                return;
            }
            switch (_talentSkillVo.spcID)
            {
                // Body change needs map permission. For the own pet it is also blocked while the
                // player is already changed with trigger type 1. The camera then zooms in to 90%
                // of the map zoom over 0.2 seconds and back, with a shake; for example, zoom 120
                // goes to 1.08 and returns to 1.2.
                case 1:
                    if (!Singleton<MapControl>.Instance.CanChangeBody)
                    {
                        return;
                    }
                    if (_isMyPet)
                    {
                        if (MeVo.instance.ChangedBody && MeVo.instance.ChangedTriggerType == 1)
                        {
                            return;
                        }
                        Singleton<MapControl>.Instance.MyCamera.ZoomCamera(Singleton<MapControl>.Instance.CurMapVo.zoom * 0.01f * 0.9f, 0.2f);
                        vp_Timer.In(0.2f, () =>
                        {
                            Singleton<MapControl>.Instance.MyCamera.ZoomCamera(Singleton<MapControl>.Instance.CurMapVo.zoom * 0.01f, 0.2f);
                        });
                        CameraEffectManager.TweenShakeCamera(0.4f, 0.5f);
                    }
                    // If DoMyChangeBody refuses, the method returns before the buffs, although the
                    // camera effect has already played.
                    if (!DoMyChangeBody())
                    {
                        return;
                    }
                    break;
                case 3:
                    if (!MapParser.Instance.NeedSyn || _isMyPet)
                    {
                        // HP and MP gains arrive one second after the skill; AddPlayerHp and
                        // AddPlayerMp check again that the master is alive at that time.
                        vp_Timer.In(1.0f, AddPlayerHp);
                    }
                    break;
                case 4:
                    if (!MapParser.Instance.NeedSyn || _isMyPet)
                    {
                        vp_Timer.In(1.0f, AddPlayerMp);
                    }
                    break;
                case 5:
                    // Debuff clearing runs on every client, with no sync check.
                    ClearDebuff();
                    break;
                case 6:
                    if (!MapParser.Instance.NeedSyn || _isMyPet)
                    {
                        AddSelfPlayerHp();
                    }
                    break;
                case 34:
                    if (_isMyPet)
                    {
                        // Crystal shields are only created by the owner's pet, which also reports
                        // them to the server.
                        AddCrystalShield();
                    }
                    break;
                default:
                    break;
            }
            if (!MapParser.Instance.NeedSyn || _isMyPet)
            {
                // Applies the skill's buffs to the pet with DoSkillBuff target values 1 and 4, and
                // to the master with 3 and 4. When buff_target is 5, each enemy that
                // GetEnemyDisplay returns for this skill is also given the buffs with target value
                // 5.
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, MeController.GetMeByType<ActionDisplay>(), MapParser.Instance.NeedSyn, 1, MeController.Me);
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, MeController.GetMeByType<ActionDisplay>(), MapParser.Instance.NeedSyn, 4, MeController.Me);
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, _masterDisplay, MapParser.Instance.NeedSyn, 3, MeController.Me);
                DamageCheck.Instance.DoSkillBuff(_talentSkillVo, _masterDisplay, MapParser.Instance.NeedSyn, 4, MeController.Me);
                if (_talentSkillVo.buff_target == 5)
                {
                    IList<ActionDisplay> enemyDisplaies = MeController.SkillController.GetEnemyDisplay(_talentSkillVo, false);
                    foreach (ActionDisplay eDisplay in enemyDisplaies)
                    {
                        DamageCheck.Instance.DoSkillBuff(_talentSkillVo, eDisplay, MapParser.Instance.NeedSyn, _talentSkillVo.buff_target, MeController.Me);
                    }
                }
            }
        }

        public void UseTalentSkill2()
        {
            // Marks the pet as flying and cancels any pending vp_Timer events under the name
            // "TrumpTalentHide" before the flight starts.
            isFlying = true;
            vp_Timer.CancelAll("TrumpTalentHide");
            // Converts the trump skill button's UI position to screen space and then to a main
            // camera world point, so the pet starts its flight from the button.
            Vector3 src = Singleton<BattleView>.Instance.skillView.btnSkillTrump.view.transform.position;
            src = Singleton<MapControl>.Instance.MyCamera.UiCamera.WorldToScreenPoint(src);
            src = Singleton<MapControl>.Instance.MyCamera.MainCamera.ScreenToWorldPoint(src);

            Vector3 tempPos = _masterDisplay.GoBase.transform.position;
            // The destination is 1.6 units above the master's base position.
            Vector3 dest = new Vector3(tempPos.x, tempPos.y + 1.6f, tempPos.z);

            MeController.Me.GoBase.transform.position = src;
            MeController.Me.GoBase.SetActive(true);

            // With isAutoUse, the pet is placed at the destination at once and the flight ends 0.2
            // seconds later.
            if (isAutoUse)
            {
                MeController.Me.GoBase.transform.position = dest;
                vp_Timer.In(0.2f, FlyEnd);
                return;
            }
            // Stores the total distance for the tilt ratio in Shoot and starts the coroutine at
            // top speed.
            distanceToTarget = Vector3.Distance(src, dest);
            targetPos = dest;
            move = true;
            speed = speedMax;
            speedDelta = 3.5f;
            StartCoroutine(Shoot());
        }

        /// <summary>
        /// Clears the flying flag and cancels pending "TrumpTalentHide" timers; it is the end point
        /// of both flight paths.
        /// </summary>
        public void FlyEnd()
        {
            isFlying = false;
            vp_Timer.CancelAll("TrumpTalentHide");
        }

        bool move = false;
        Vector3 targetPos;
        float distanceToTarget;
        /// <summary>
        /// Each frame the pet turns toward the target and is tilted by min(1, remaining / total) *
        /// 45 degrees, clamped to 1.5, so the tilt stays at 1.5 until the last 1/30 of the path. It
        /// then moves forward by min(speed * deltaTime * 0.98, remaining), which never overshoots;
        /// at 60 fps and speed 400 that is about 6.5 units. The loop stops within 0.5 units and
        /// calls FlyEnd 0.2 seconds later.
        /// </summary>
        private IEnumerator Shoot()
        {
            while (move)
            {
                MeController.Me.GoBase.transform.LookAt(targetPos);

                float angle = Mathf.Min(1.0f, Vector3.Distance(MeController.Me.GoBase.transform.position, targetPos) / distanceToTarget) * 45;
                MeController.Me.GoBase.transform.rotation = MeController.Me.GoBase.transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -1.5f, 1.5f), 0, 0);
                float currentDist = Vector3.Distance(MeController.Me.GoBase.transform.position, targetPos);
                float curY = MeController.Me.GoBase.transform.position.y;
                if (currentDist < 0.5f)
                {
                    move = false;
                    vp_Timer.In(0.2f, FlyEnd);
                }

                Vector3 newPos = Vector3.forward * Mathf.Min(speed * Time.deltaTime * 0.98f, currentDist);
                MeController.Me.GoBase.transform.Translate(newPos);
                // Resets the local rotation after moving, so the tilt only affects the direction
                // of this frame's Translate.
                MeController.Me.GoBase.transform.localRotation = Quaternion.identity;

                // Slows down by 35 per frame, not per second, and never goes below speedMin.
                speed = speed - 35f;
                if (speed < speedMin)
                {
                    speed = speedMin;
                }

                yield return null;
            }
        }

        private void ShowAddFightEnd(float time, float fromAlpha, float toAlpha)
        {
            TweenAlpha ta = MeController.Me.GoBase.GetComponent<TweenAlpha>();
            if (null != ta)
            {
                GameObject.Destroy(ta);
            }
            ta = MeController.Me.GoBase.gameObject.AddComponent<TweenAlpha>();
            ta.from = fromAlpha;
            ta.to = toAlpha;
            ta.style = UITweener.Style.Once;
            ta.method = (UITweener.Method)25;
            EventDelegate.Add(ta.OnEnd, () =>
            {
                MeController.Me.GoBase.SetActive(true);
            });
            ta.duration = time;
        }

        public void ClearBuff()
        {
            List<ActionDisplay> monsters = FindNearestEnemyInMapRange(4f);
            foreach (ActionDisplay monster in monsters)
            {
            }
        }

        /// <summary>
        /// Removes every debuff from the master, passing spcArg[0] as the third argument to
        /// RemoveAllBuff.
        /// </summary>
        public void ClearDebuff()
        {
            int[] spcArg = _talentSkillVo.spcArg;
            Singleton<BuffMode>.Instance.RemoveAllBuff(_masterDisplay, Singleton<BuffMode>.Instance.BUFF_ALL_DEBUFF, spcArg[0]);
        }

        private void SplitFollow()
        {
            int addAttrPer = _talentSkillVo.data_per;
            int addNumPet = _talentSkillVo.data_fixed;
            int liveTime = 0;
            List<Vector3> posList = GetFollowPoses(addNumPet);
            foreach (var pos in posList)
            {
                PlayerVo followVo = new PlayerVo();
                followVo.job = _masterVo.job;
                followVo.Id = GetMinFollowId();
                followVo.Name = _masterVo.Name;
                followVo.sex = _masterVo.sex;
                followVo.Level = _masterVo.Level;
                followVo.WeaponId = _masterVo.WeaponId;
                followVo.FightPoint = (ulong)((long)_masterVo.FightPoint * addAttrPer) / 10000;
                followVo.setAttrWithDiv(_masterVo, 10000f / addAttrPer, false);
                followVo.resetHpMp();
                followVo.mapId = MapParser.Instance.MapId;
                followVo.X = pos.x;
                followVo.Y = pos.z;
                followVo.followMasterId = _masterVo.Id;
                followVo.followEndTime = Time.time + liveTime;
                PlayerMgr.instance.addFollow(followVo);
            }
        }

        /// <summary>
        /// Of the 8 tiles around the master, the walkable ones are shuffled by random insertion and
        /// up to maxCount are returned. It can return fewer, or none.
        /// </summary>
        private List<Vector3> GetFollowPoses(int maxCount)
        {
            List<Vector3> posList = new List<Vector3>();
            List<Vector3> foundPosList = new List<Vector3>();
            float x = _masterDisplay.GoBase.transform.position.x;
            float z = _masterDisplay.GoBase.transform.position.z;
            // Scales world X/Z into the tile indices that isCanMoveByTile takes, truncating toward
            // zero.
            int tileX = (int)(x * 1.6070609f);
            int tileZ = (int)(z * 1.6070609f);
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }
                    if (MapParser.Instance.isCanMoveByTile(tileX + i, tileZ + j))
                    {
                        // Converts back to world space at the tile's center (+0.5). 0.62225395 is
                        // about the inverse of 1.6070609, so the round trip lands on the same
                        // tile.
                        x = (tileX + i + 0.5f) * 0.62225395f;
                        z = (tileZ + j + 0.5f) * 0.62225395f;
                        foundPosList.Add(new Vector3(x, 0, z));
                    }
                }
            }

            List<Vector3> tempList = new List<Vector3>();
            foreach (Vector3 vector in foundPosList)
            {
                // Each position is inserted at a random index of the growing list, which mixes the
                // order before the first maxCount are taken.
                tempList.Insert(MathUtils.Random(tempList.Count + 1), vector);
            }
            foreach (Vector3 vector in tempList)
            {
                posList.Add(vector);
                if (posList.Count >= maxCount)
                {
                    return posList;
                }
            }
            return posList;
        }

        private List<ActionDisplay> FindNearestEnemyInMapRange(float range)
        {
            // The range is given in tiles and converted to world units. For example, 4 becomes
            // about 2.489 units and is compared as its square, about 6.196, against squared
            // distances so no square root is needed.
            range = 0.62225395f * range;
            Vector3 targetPos = MeController.transform.position;
            List<ActionDisplay> enemyPlayers = new List<ActionDisplay>();

            IList<ActionDisplay> enemiesInMyWindow = AppMap.Instance.monsterList.Cast<ActionDisplay>().ToList();
            // If this controller's vo is the local player's, the candidates are monsters plus
            // every other player; otherwise they are monsters plus the local player.
            if (MeController.GetMeVo().Id == AppMap.Instance.me.GetVo().Id)
            {
                foreach (PlayerDisplay ad in AppMap.Instance.playerList)
                {
                    if (ad != AppMap.Instance.me) 
                    {
                        enemiesInMyWindow.Add(ad);
                    }
                }
            }
            else
            {
                enemiesInMyWindow.Add(AppMap.Instance.me);
            }

            for (int i = 0; i < enemiesInMyWindow.Count; i++)
            {
                ActionDisplay enemy = enemiesInMyWindow[i];
                // Dead candidates (CurHp 0) are skipped.
                if (enemy.GetMeVoByType<BaseRoleVo>().CurHp == 0)
                {
                    continue;
                }

                float distance = (enemy.Controller.transform.position - targetPos).sqrMagnitude;
                if (distance <= range * range)
                {
                    enemyPlayers.Add(enemy);
                }
            }
            return enemyPlayers;
        }

        private void AddPlayerHp()
        {
            if (_masterVo.CurHp <= 0 || _masterDisplay == null || _masterDisplay.GoBase == null)
            {
                return;
            }
            // Heal is data_per ten-thousandths of the master's max Hp plus data_fixed. For
            // example, Hp 10000, data_per 1500 and data_fixed 200 give 1700, clamped to max Hp.
            ulong addHp = (ulong)(_masterVo.Hp * 1f * _talentSkillVo.data_per / 10000 + _talentSkillVo.data_fixed);
            ulong tempHp = _masterVo.CurHp + addHp;
            _masterVo.CurHp = tempHp < _masterVo.Hp ? tempHp : _masterVo.Hp;
            ShowMasterAddHp((long)addHp);
            // Plays the first target effect of the talent action on the master, if there is one.
            uint[] tarEffs = _talentSkillActionVo.tar_eff;
            if (tarEffs != null && tarEffs.Length > 0)
            {
                Effect effect = new Effect();
                effect.URL = UrlUtils.GetSkillEffectUrl(tarEffs[0].ToString());
                effect.BasePosition = _masterDisplay.GoBase.transform.position;
                effect.Target = _masterDisplay.GoBase;
                effect.NeedCache = true;
                EffectMgr.Instance.CreateSkillEffect(effect, false);
            }
            // Reports the heal in the master form of BuffUpdateHpMp; only the owner's pet on a
            // synced map reports.
            if (MapParser.Instance.NeedSyn && _isMyPet)
            {
                Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
            }
        }

        private void AddSelfPlayerHp()
        {
            // The master is healed only when alive and not full, and the pet is then handled
            // separately below with the same formula on its own max Hp. Each heal gets its own
            // text, effect and report.
            if (_masterVo.CurHp > 0 && _masterVo.CurHp < _masterVo.Hp && _masterDisplay != null && _masterDisplay.GoBase != null)
            {
                ulong addHp = (ulong)(_masterVo.Hp * 1f * _talentSkillVo.data_per / 10000 + _talentSkillVo.data_fixed);
                ulong tempHp = _masterVo.CurHp + addHp;
                _masterVo.CurHp = tempHp < _masterVo.Hp ? tempHp : _masterVo.Hp;
                ShowMasterAddHp((long)addHp);
                uint[] tarEffs = _talentSkillActionVo.tar_eff;
                if (tarEffs != null && tarEffs.Length > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetSkillEffectUrl(tarEffs[0].ToString());
                    effect.BasePosition = _masterDisplay.GoBase.transform.position;
                    effect.Target = _masterDisplay.GoBase;
                    effect.NeedCache = true;
                    EffectMgr.Instance.CreateSkillEffect(effect, false);
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(2, 0, 1, (uint)addHp);
                }
            }
            if (_trumpVo.CurHp > 0 && _trumpVo.CurHp < _trumpVo.Hp)
            {
                // For example, pet Hp 8000 with data_per 1500 and data_fixed 200 gives 1400.
                ulong addHp = (ulong)(_trumpVo.Hp * 1f * _talentSkillVo.data_per / 10000 + _talentSkillVo.data_fixed);
                ulong tempHp = _trumpVo.CurHp + addHp;
                _trumpVo.CurHp = tempHp < _trumpVo.Hp ? tempHp : _trumpVo.Hp;
                ShowMasterAddHp((long)addHp, false);
                PetDisplay petDisplay = MeController.GetMeByType<PetDisplay>();
                uint[] tarEffs = _talentSkillActionVo.tar_eff;
                if (tarEffs != null && tarEffs.Length > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetSkillEffectUrl(tarEffs[0].ToString());
                    effect.BasePosition = petDisplay.GoBase.transform.position;
                    effect.Target = petDisplay.GoBase;
                    effect.NeedCache = true;
                    EffectMgr.Instance.CreateSkillEffect(effect, false);
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    Singleton<BuffControl>.Instance.BuffUpdateHpMp(3, (uint)_trumpVo.Id, 1, (uint)addHp);
                }
            }
        }

        private void AddCrystalShield()
        {
            // Asks CrystalShieldMgr for a shield at the master's position. A null result means no
            // shield was made, and nothing is sent.
            CrystalShieldItem item = CrystalShieldMgr.instance.addShield(_masterVo.Id, (uint)_talentSkillVo.id, _masterDisplay.GoBase.transform.position);
            if (item == null)
            {
                return;
            }
            if (MapParser.Instance.NeedSyn)
            {
                // The position is reported as tile coordinates, using the same world-to-tile
                // scaling as elsewhere in this class.
                ushort xCoord = (ushort)(_masterDisplay.GoBase.transform.position.x * 1.6070609f);
                ushort yCoord = (ushort)(_masterDisplay.GoBase.transform.position.z * 1.6070609f);
                Singleton<SkillMode>.Instance.AddCrystalShield(item.skillId, (uint)_trumpVo.Id, xCoord, yCoord, item.MaxHp);    
            }
        }

        private void AddPlayerMp()
        {
            if (_masterVo.CurHp <= 0 || _masterDisplay == null || _masterDisplay.GoBase == null)
            {
                return;
            }
            // MP gain is data_per ten-thousandths of max Mp plus data_fixed. For example, Mp 5000,
            // data_per 2000 and data_fixed 50 give 1050, clamped to max Mp.
            int addMp = (int)(_masterVo.Mp * _talentSkillVo.data_per / 10000f + _talentSkillVo.data_fixed);
            uint tempMp = _masterVo.CurMp + (uint)addMp;
            _masterVo.CurMp = tempMp < _masterVo.Mp ? tempMp : _masterVo.Mp;
            // Unlike the HP text, the MP text is shown at the master's feet with no collider
            // height added.
            Vector3 headPos = _masterDisplay.Controller.transform.position;
            HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_700") + addMp, ColorConst.FIGHT_FALI, headPos, 4,
                HeadInfoItemType.TypePetTalentMp, 1.4f, 36);
            uint[] tarEffs = _talentSkillActionVo.tar_eff;
            if (tarEffs != null && tarEffs.Length > 0)
            {
                Effect effect = new Effect();
                effect.URL = UrlUtils.GetSkillEffectUrl(tarEffs[0].ToString());
                effect.BasePosition = _masterDisplay.GoBase.transform.position;
                effect.Target = _masterDisplay.GoBase;
                effect.NeedCache = true;
                EffectMgr.Instance.CreateSkillEffect(effect, false);
            }
        }

        /// <summary>
        /// Shows a floating "+amount" HP text over the master, or over the pet when isMaster is
        /// false.
        /// </summary>
        private void ShowMasterAddHp(long addHp, bool isMaster = true)
        {
            ActionDisplay target;
            if (isMaster)
            {
                target = _masterDisplay;
            }
            else
            {
                PetDisplay petDisplay = MeController.GetMeByType<PetDisplay>();
                target = petDisplay;
            }
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(target, HeadInfoItemType.HP, "+" + addHp, 1,
            4, 2f, 1f, 32, false, false, 0, false);
        }

        private void ShowTargetEffect()
        {
            uint[] tarEffs = _talentSkillActionVo.tar_eff;
            if (tarEffs.Length > 0)
            {
                string url = tarEffs[0].ToString();
                Vector3 offset = MeController.transform.position;
                GameObject target = _masterDisplay.Controller.gameObject;
                Effect effect = new Effect();
                effect.URL = UrlUtils.GetSkillEffectUrl(url);
                effect.BasePosition = MeController.transform.position;
                effect.Offset = new Vector3(0, 0, 0);
                effect.Target = target;
                effect.Zoom = 1;
                effect.EulerAngles = new Vector3(0, 0, 0);
                effect.NeedCache = true;

                EffectMgr.Instance.CreateSkillEffect(effect, false);
            }
        }

        /// <summary>
        /// Hit hooks run when the pet lands an attack. Key 12 entries with target value 2 may buff
        /// the enemy, key 14 drains mana only from Type 100 enemies, and key 20 adds one to the hit
        /// counter that CheckCrit uses up.
        /// </summary>
        public void PetAttackOther(PetDisplay petDisplay, TrumpVo trumpVo, ActionDisplay enemyDisplay, BaseRoleVo enemyVo)
        {
            AddSpecBuff(enemyDisplay, trumpVo, 2);
            if (enemyVo.Type == 100 && trumpVo.trumpSpecialEffects.ContainsKey(14))
            {
                ReduceEnemyMagic(trumpVo.trumpSpecialEffects[14][0], enemyDisplay, enemyVo);
            }
            if (trumpVo.trumpSpecialEffects.ContainsKey(20))
            {
                TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[20][0];
                custSpecVo.value++;
            }
        }

        /// <summary>
        /// Hook for the pet being hit. The key 15 counter advances on every hit, the shield effects
        /// only run on maps without sync, and reflected damage is checked last.
        /// </summary>
        public void PetBeAttack(ActionDisplay attackDisplay, ulong cutHp)
        {
            if (attackDisplay == null || _trumpVo == null)
            {
                return;
            }
            CheckScopeRehurt();
            if (!MapParser.Instance.NeedSyn)
            {
                CheckHurtAddShieldMissBuff(cutHp, attackDisplay);
                CheckHurtAddShieldBuff(cutHp);
            }
            CheckReflectDamage(attackDisplay, cutHp);
        }

        /// <summary>
        /// Every key 12 entry whose intArg3 equals target rolls on its own. Each success adds the
        /// buff given by intArg1 and intArg2 and shows the entry's strArg above the display.
        /// </summary>
        public void AddSpecBuff(ActionDisplay display, TrumpVo trumpVo, int target)
        {
            if (!trumpVo.trumpSpecialEffects.ContainsKey(12))
            {
                return;
            }
            List<TrumpSpecialEffectVo> custSpecVoList = trumpVo.trumpSpecialEffects[12];
            for (int i = 0; i < custSpecVoList.Count; i++)
            {
                if (custSpecVoList[i].intArg3 != target)
                {
                    continue;
                }
                if (CheckTrumpRate(custSpecVoList[i].rate))
                {
                    Singleton<BuffMode>.Instance.AddBuff((uint)custSpecVoList[i].intArg1, (uint)custSpecVoList[i].intArg2, display, false, MeController.Me, 0);
                    Vector3 headPos = display.Controller.transform.position;
                    headPos.y = display.BoxCollider.size.y + headPos.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(custSpecVoList[i].strArg, ColorConst.FIGHT_SHENGMING, headPos, 4,
                    HeadInfoItemType.TypePetTalentHp, 2, 36);
                }
            }
        }

        public void BloodSucking(PetDisplay petDisplay, TrumpVo trumpVo, ulong cutHp)
        {
            // Special effect 13 heals the pet by a share of the damage it dealt, only while the
            // pet is alive.
            if (!trumpVo.trumpSpecialEffects.ContainsKey(13) || trumpVo.CurHp <= 0)
            {
                return;
            }
            TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[13][0];
            if (CheckTrumpRate(custSpecVo.rate))
            {
                // intArg1 is in ten-thousandths of the damage and intArg2 is a cap. For example,
                // cutHp 3000, intArg1 1000 and intArg2 200 give 300, capped to 200.
                ulong valueHp = (ulong)Math.Ceiling((cutHp * 1f * custSpecVo.intArg1) / 10000);
                valueHp = valueHp > (ulong)custSpecVo.intArg2 ? (ulong)custSpecVo.intArg2 : valueHp;
                // The rate roll has already happened; a full-HP pet gets nothing from a successful
                // roll.
                if (trumpVo.CurHp >= trumpVo.Hp)
                {
                    return;
                }
                if (trumpVo.CurHp + valueHp >= trumpVo.Hp)
                {
                    trumpVo.CurHp = trumpVo.Hp;
                }
                else
                {
                    trumpVo.CurHp += valueHp;
                }
                HeadInfoItemManager.Instance.ShowHeadInfoByTarget(petDisplay, HeadInfoItemType.HP, "+" + valueHp, 1,
                    4, 2f, 1f, 32, false, false, 0, false);
            }
        }

        public void ReduceEnemyMagic(TrumpSpecialEffectVo specVo, ActionDisplay enemyDisplay, BaseRoleVo enemyVo)
        {
            if (!CheckTrumpRate(specVo.rate))
            {
                return;
            }
            // The drain is limited to the enemy's current MP, so it never goes negative. An enemy
            // with 0 MP, or intArg1 of 0 or less, returns here after the roll.
            int dec = Math.Min(specVo.intArg1, (int)enemyVo.CurMp);
            if (dec <= 0)
            {
                return;
            }
            enemyVo.CurMp -= (uint)dec;
            HeadInfoItemManager.Instance.ShowHeadInfoByTarget(enemyDisplay, HeadInfoItemType.MP, "-" + dec, -1,
                4, 2f, 1f, 32, false, false, 0, false);
            // The MP change is sent to the server only for Type 100 enemies on the duel, PVP,
            // guild and king-war maps listed.
            if (enemyVo.Type == 100)
            {
                if (MapParser.Instance.IsJobDuel || MapParser.Instance.IsPVPMap || MapParser.Instance.isBraveDuel ||
                    MapParser.Instance.IsGuildPreBattleMap || MapParser.Instance.IsGuildPromotionMap || MapParser.Instance.IsKingWarRank)
                {
                    Singleton<SkillMode>.Instance.SendChangeOtherMp((uint)enemyVo.Id, (ushort)dec);
                }
            }
        }

        private void CheckScopeRehurt()
        {
            if (_trumpVo == null || _trumpVo.trumpSpecialEffects == null)
            {
                return;
            }
            if (!_trumpVo.trumpSpecialEffects.ContainsKey(15))
            {
                return;
            }
            TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[15][0];
            // Special effect 15 counts hits in value. When the count reaches intArg1 it resets to
            // 0 and deals intArg2 total damage, split evenly across enemies within intArg3
            // thousandths of a unit.
            custSpecVo.value++;
            if (custSpecVo.value >= custSpecVo.intArg1)
            {
                custSpecVo.value = 0;
                // effects[0] plays at the pet on every trigger, even when no enemy is in range;
                // effects[1] and the text below only play when there are targets.
                if (custSpecVo.effects != null && custSpecVo.effects[0] > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetMainEffectUrl(custSpecVo.effects[0].ToString());
                    effect.AutoDestroy = true;
                    effect.BasePosition = transform.position;
                    EffectMgr.Instance.CreateSkillEffect(effect, false);
                }
                IList<ActionDisplay> enemyDisplaies = MeController.SkillController.GetEnemyDisplay(null, false);
                List<ActionDisplay> enemyList = new List<ActionDisplay>();
                foreach (ActionDisplay eDisplay in enemyDisplaies)
                {
                    BaseRoleVo vo = eDisplay.GetMeVoByType<BaseRoleVo>();
                    if (eDisplay.Controller == null || vo.CurHp == 0 || vo.isNoBeAttack())
                    {
                        continue;
                    }
                    float dist = Vector3.Distance(transform.position, eDisplay.Controller.transform.position);
                    if (dist * 1000 > custSpecVo.intArg3)
                    {
                        continue;
                    }
                    enemyList.Add(eDisplay);
                }
                if (enemyList.Count == 0)
                {
                    return;
                }
                if (custSpecVo.effects != null && custSpecVo.effects[1] > 0)
                {
                    Effect effect = new Effect();
                    effect.URL = UrlUtils.GetMainEffectUrl(custSpecVo.effects[1].ToString());
                    effect.Offset = new Vector3(0, 0.55f, 0);
                    effect.Target = _petDisplay.GoBase;
                    effect.Zoom = 1;
                    effect.EulerAngles = Vector3.zero;
                    effect.NeedCache = true;
                    EffectMgr.Instance.CreateSkillEffect(effect, false);
                }
                Vector3 headPos = _petDisplay.Controller.transform.position;
                headPos.y = _petDisplay.BoxCollider.size.y + headPos.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1200"), ColorConst.FIGHT_SHENGMING, headPos, 4,
                    HeadInfoItemType.TypePetTalentHp, 2, 36);
                damageList.Clear();
                // On a synced map, a client that does not own the pet shows the visuals and stops
                // before changing any HP.
                if (MapParser.Instance.NeedSyn && !_isMyPet)
                {
                    return;
                }
                // The split rounds up. For example, intArg2 1000 over 3 enemies gives ceil(333.3)
                // = 334 each.
                ulong cutHp = (ulong)Math.Ceiling(1f * custSpecVo.intArg2 / enemyList.Count);
                foreach (ActionDisplay eDisplay in enemyList)
                {
                    BaseRoleVo vo = eDisplay.GetMeVoByType<BaseRoleVo>();
                    if (MapParser.Instance.NeedSyn && _isMyPet)
                    {
                        PHurt pHurtA = DamageCheck.Instance.GetSkillPDamage(vo, _petDisplay, (uint)cutHp);
                        damageList.Add(pHurtA);
                    }
                    // HP is clamped at 0, and an enemy brought to 0 is given a death action
                    // instead of a hit effect.
                    if (vo.CurHp >= cutHp)
                    {
                        vo.CurHp -= cutHp;
                    }
                    else
                    {
                        vo.CurHp = 0;
                    }
                    if (vo.CurHp == 0)
                    {
                        ActionVo actionVo = new ActionVo();
                        actionVo.ActionType = "death";
                        eDisplay.Controller.AttackController.AddAttackList(actionVo, true);
                    }
                    else
                    {
                        eDisplay.StartShowModelBeAttackedEffect();
                        eDisplay.Controller.AiController.AddHudView(false, false, false, (long)cutHp, vo.CurHp, Color.yellow, false, false);
                    }
                }
                if (damageList.Count > 0)
                {
                    Singleton<SkillMode>.Instance.SendHeroSkillDamageList(damageList);
                }
            }   
        }

        private void CheckHurtAddShieldBuff(ulong cutHp)
        {
            if (_trumpVo == null || _trumpVo.CurHp <= 0)
            {
                return;
            }
            // Special effect 16: a successful roll arms a shield worth intArg3, active for the
            // buff's last_val milliseconds, and adds that buff to the pet.
            if (_trumpVo.trumpSpecialEffects.ContainsKey(16))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[16][0];
                if (CheckTrumpRate(custSpecVo.rate))
                {
                    SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)custSpecVo.intArg1, (uint)custSpecVo.intArg2);
                    custSpecVo.value = custSpecVo.intArg3;
                    custSpecVo.effectTime = Time.time + buffVo.last_val / 1000f;

                    Singleton<BuffMode>.Instance.AddBuff((uint)custSpecVo.intArg1, (uint)custSpecVo.intArg2, _petDisplay, false, MeController.Me, 0);

                    Vector3 headPos = _petDisplay.Controller.transform.position;
                    headPos.y = _petDisplay.BoxCollider.size.y + headPos.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1300"), ColorConst.FIGHT_SHENGMING, headPos, 4,
                        HeadInfoItemType.TypeNormal, 2, 36);
                }
                // While the shield is active, each hit gives back min(remaining, cutHp) HP and
                // spends that much shield. For example, a 500 shield and two 300 hits restore 300
                // and then 200. The hit that arms the shield is already covered.
                if (Time.time <= custSpecVo.effectTime && custSpecVo.value > 0 && cutHp > 0)
                {
                    int dec = Math.Min(custSpecVo.value, (int)cutHp);
                    custSpecVo.value -= dec;
                    if ((_trumpVo.CurHp + (ulong)dec) < _trumpVo.Hp)
                    {
                        _trumpVo.CurHp += (ulong)dec;
                    }
                    else
                    {
                        _trumpVo.CurHp = _trumpVo.Hp;
                    }
                    Vector3 headPos = _petDisplay.Controller.transform.position;
                    headPos.y = _petDisplay.BoxCollider.size.y + headPos.y;
                    HeadInfoItemManager.Instance.ShowHeadInfoByTarget(_petDisplay, HeadInfoItemType.HP, "+" + dec, 1,
                        4, 2f, 1f, 32, false, false, 0, false);
                }
            }
        }

        private void CheckHurtAddShieldMissBuff(ulong cutHp, BaseDisplay attackDisplay)
        {
            if (_trumpVo == null || _trumpVo.CurHp <= 0)
            {
                return;
            }
            if (_trumpVo.trumpSpecialEffects.ContainsKey(19))
            {
                // Special effect 19: a successful roll arms intArg3 charges for the buff's
                // duration and adds the buff, with the attacker as its source.
                // CheckHurtAddShieldMiss uses up the charges.
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[19][0];
                if (_petDisplay.Controller.trumpSkillController.CheckTrumpRate(custSpecVo.rate))
                {
                    SysBuffVo buffVo = BaseDataMgr.instance.GetSysBuffVo((uint)custSpecVo.intArg1, (uint)custSpecVo.intArg2);
                    custSpecVo.value = custSpecVo.intArg3;
                    custSpecVo.effectTime = Time.time + buffVo.last_val / 1000f;

                    Singleton<BuffMode>.Instance.AddBuff((uint)custSpecVo.intArg1, (uint)custSpecVo.intArg2, _petDisplay, false, attackDisplay, 0);

                    Vector3 headPos = _petDisplay.Controller.transform.position;
                    headPos.y = _petDisplay.BoxCollider.size.y + headPos.y;
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1500"), ColorConst.FIGHT_SHENGMING, headPos, 4,
                        HeadInfoItemType.TypePetTalentMp, 2, 36);
                }
            }
        }

        /// <summary>
        /// Static check made per incoming hit: while key 19 is active and has charges, it spends
        /// one and returns true. The pet display is found by the vo's id as a string.
        /// </summary>
        public static bool CheckHurtAddShieldMiss(TrumpVo trumpVo)
        {
            if (trumpVo.trumpSpecialEffects.ContainsKey(19))
            {
                TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[19][0];
                if (custSpecVo.effectTime >= Time.time && custSpecVo.value > 0)
                {
                    custSpecVo.value--;
                    ActionDisplay petDisp = AppMap.Instance.GetPet(Convert.ToString(trumpVo.Id));
                    if (custSpecVo.value <= 0 && petDisp != null)  // 快到没电了，提前结束buff
                        Singleton<BuffMode>.Instance.RemoveBuff((uint)custSpecVo.intArg1, petDisp, false);
                    return true;
                }
            }
            return false;
        }

        public static bool CheckCrit(TrumpVo trumpVo)
        {
            // Key 20 comes first: once the hit counter reaches intArg1, the hit crits with ratio
            // intArg2 / 1000 and critType 2, and the counter resets. For example, intArg2 2500
            // gives ratio 2.5.
            if (trumpVo.trumpSpecialEffects.ContainsKey(20))
            {
                TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[20][0];
                if (custSpecVo.value >= custSpecVo.intArg1)
                {
                    trumpVo.critRatio = custSpecVo.intArg2 / 1000f;
                    custSpecVo.value = 0;
                    trumpVo.critType = 2;
                    return true;
                }
            }
            // Otherwise key 21 rolls through the pet's own controller, so the key 22 rate bonus
            // applies; on success the ratio is intArg1 / 1000 and critType is 1.
            if (trumpVo.trumpSpecialEffects.ContainsKey(21))
            {
                TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[21][0];
                ActionDisplay petDisplay = AppMap.Instance.GetPet(Convert.ToString(trumpVo.Id));
                if (petDisplay.Controller.trumpSkillController.CheckTrumpRate(custSpecVo.rate))
                {
                    trumpVo.critRatio = custSpecVo.intArg1 / 1000f;
                    trumpVo.critType = 1;
                    return true;
                }
            }
            // With no crit, the type is reset to 0 and the ratio to 1, so a ratio from an earlier
            // hit does not carry over.
            trumpVo.critType = 0;
            trumpVo.critRatio = 1f;
            return false;
        }

        /// <summary>
        /// Shows any pending poison text and clears it. It then shows crit text chosen by the
        /// critType that CheckCrit set, returning true only for a crit.
        /// </summary>
        public static bool CheckShowCrit(TrumpVo trumpVo, ActionDisplay enemyDisplay, ulong cutHp)
        {
            Vector3 headPos;
            if (trumpVo.poisonHurt > 0)
            {
                headPos = enemyDisplay.Controller.transform.position;
                headPos.y = enemyDisplay.BoxCollider.size.y + headPos.y;
                HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1600") + trumpVo.poisonHurt, ColorConst.FIGHT_SHENGMING, headPos, 4,
                    HeadInfoItemType.TypePetTalentHp, 2, 36);
                trumpVo.poisonHurt = 0;
            }
            if (trumpVo.critType > 0)
            {
                headPos = enemyDisplay.Controller.transform.position;
                headPos.y = enemyDisplay.BoxCollider.size.y + headPos.y;
                if (trumpVo.critType == 1)
                {
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1700") + cutHp, ColorConst.FIGHT_BAOJI, headPos, 4,
                        HeadInfoItemType.TypePetTalentHp, 2, 36);
                }
                else
                {
                    HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1800") + cutHp, ColorConst.FIGHT_BAOJI, headPos, 4,
                        HeadInfoItemType.TypePetTalentHp, 2, 36);
                }
                return true;
            }
            return false;
        }

        public void CheckReflectDamage(ActionDisplay enemyDisplay, ulong cutHp)
        {
            if (_trumpVo == null)
            {
                return;
            }
            // Attackers with NoBeFind set are not reflected on.
            if (enemyDisplay.NoBeFind)
            {
                return;
            }
            damageList.Clear();
            // On synced maps only the owner's client reflects damage, so the damage is applied and
            // reported once.
            if (MapParser.Instance.NeedSyn && !_isMyPet)
            {
                return;
            }
            if (_trumpVo.trumpSpecialEffects.ContainsKey(23))
            {
                BaseRoleVo eVo = enemyDisplay.GetMeVoByType<BaseRoleVo>();
                if (eVo.CurHp <= 0)
                {
                    return;
                }
                ulong reflectValue = 0;
                for (int i = 0; i < _trumpVo.trumpSpecialEffects[23].Count; i++)
                {
                    TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[23][i];
                    // Every key 23 entry adds its own share, each rounded up. For example, entries
                    // 1000 and 500 on cutHp 2000 give 200 + 100 = 300.
                    reflectValue += (ulong)(Math.Ceiling(custSpecVo.intArg1 * 1f * cutHp / 10000));
                }
                if (MapParser.Instance.NeedSyn && _isMyPet)
                {
                    PHurt pHurtA = DamageCheck.Instance.GetSkillPDamage(eVo, _petDisplay, reflectValue);
                    damageList.Add(pHurtA);
                }
                // HP is clamped at 0 before the death check.
                eVo.CurHp = eVo.CurHp > reflectValue ? eVo.CurHp - reflectValue : 0;
                if (eVo.CurHp <= 0)
                {
                    ActionVo actionVo = new ActionVo();
                    actionVo.ActionType = "death";
                    eVo.Controller.AttackController.AddAttackList(actionVo, true);
                }
                eVo.Controller.AiController.AddHudView(false, false, false, (long)reflectValue, eVo.CurHp, Color.yellow, false, false);
                enemyDisplay.StartShowModelBeAttackedEffect();
            }
            if (damageList.Count > 0)
            {
                Singleton<SkillMode>.Instance.SendHeroSkillDamageList(damageList);
            }
        }

        public static long CheckAddDamage(TrumpVo trumpVo, BaseRoleVo derVo, long damage)
        {
            long tempHp = damage;
            // poisonHurt is reset on every call, so CheckShowCrit only shows poison added by this
            // hit.
            trumpVo.poisonHurt = 0;
            if (trumpVo.trumpSpecialEffects.ContainsKey(24))
            {
                TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[24][0];
                // Key 24 scales the damage by intArg1 ten-thousandths. For example, damage 1000
                // with intArg1 2000 gives 1200.
                tempHp = (long)(damage * (1 + custSpecVo.intArg1 / 10000f));
            }
            if (trumpVo.trumpSpecialEffects.ContainsKey(25))
            {
                // Key 25 is skipped for a Type 400 target with monsterId 910000. On a successful
                // roll it adds intArg1 ten-thousandths of the target's max Hp; for example,
                // intArg1 300 on Hp 50000 adds 1500.
                if (!(derVo.Type == 400 && (derVo as MonsterVo).monsterId == 910000))
                {
                    TrumpSpecialEffectVo custSpecVo = trumpVo.trumpSpecialEffects[25][0];
                    ActionDisplay petDisplay = AppMap.Instance.GetPet(Convert.ToString(trumpVo.Id));
                    if (petDisplay.Controller.trumpSkillController.CheckTrumpRate(custSpecVo.rate))
                    {
                        trumpVo.poisonHurt = (int)(derVo.Hp * 1f * custSpecVo.intArg1 / 10000);
                        tempHp += trumpVo.poisonHurt;
                    }
                }
            }
            return tempHp;
        }

        public int CheckDebuffResistant()
        {
            if (_trumpVo.trumpSpecialEffects.ContainsKey(26))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[26][0];
                // Returns key 26's intArg1, or 0 when the pet does not have the effect.
                return custSpecVo.intArg1;
            }
            return 0;
        }

        public void CheckAddAttackByHurt(uint cutHp)
        {
            if (_trumpVo != null && _trumpVo.trumpSpecialEffects.ContainsKey(27))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[27][0];
                // The bonus is floor(cutHp / intArg1) * intArg2 in ten-thousandths. For example,
                // intArg1 1000, intArg2 200 and cutHp 3500 give 3 * 200 = 600.
                int addValuePer = (int)(cutHp / custSpecVo.intArg1) * custSpecVo.intArg2;
                if (addValuePer != _trumpVo.attackByHurtPer)
                {
                    _trumpVo.attackByHurtPer = addValuePer;
                    // The base attack is Att minus the bonus already applied, so the bonus is
                    // recomputed from the base and not stacked. For example, Att 2000 with no
                    // earlier bonus and 600 per ten-thousand gives ceil(120) = 120.
                    int attAdd = (int)((long)_trumpVo.Att - _trumpVo.attackByHurt);
                    int addAtt = (int)Math.Ceiling(attAdd * addValuePer / 10000f);
                    int oldAdd = addAtt - _trumpVo.attackByHurt;
                    _trumpVo.attackByHurt = addAtt;
                    // Text is shown only when the bonus grows, and it shows the size of the
                    // increase.
                    if (oldAdd > 0)
                    {
                        Vector3 headPos = transform.position;
                        headPos.y = (MeController.Me as PetDisplay).BoxCollider.size.y + headPos.y;
                        HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_1900"), ColorConst.FIGHT_SHENGMING, headPos, 4,
                            HeadInfoItemType.TypePetTalentHp, 2, 36);
                        HeadInfoItemManager.Instance.ShowHeadInfo(LanguageManager.GetWord("TrumpTalentSkillController_2000")+oldAdd, Color.cyan, headPos, 2,
                            HeadInfoItemType.TypePetTalentHp, 2, 36);
                    }
                }
            }
        }

        public int CheckAddDestroyShield(int skillId)
        {
            // Key 29's intArg1 is returned only when skillId matches the pet's first learned
            // skill; otherwise the result is 0.
            if (_trumpVo.trumpSpecialEffects.ContainsKey(29) && MeController.SkillController.LearnedSkillList.Count > 0 && MeController.SkillController.LearnedSkillList[0] == skillId)
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[29][0];
                return custSpecVo.intArg1;
            }
            return 0;
        }

        public bool CheckTrumpRate(int rate)
        {
            // Key 22 adds its rate to every roll made through this controller. For example, rate
            // 2000 plus 500 is compared as 2500 against the random value.
            int random = MathUtils.Random();
            if (_trumpVo.trumpSpecialEffects.ContainsKey(22))
            {
                TrumpSpecialEffectVo custSpecVo = _trumpVo.trumpSpecialEffects[22][0];
                rate += custSpecVo.rate;
            }
            return random < rate;
        }

        /// <summary>
        /// Clears every effect collected by LoadEffect when the pet object is destroyed, skipping
        /// entries that are already null.
        /// </summary>
        public void OnDestroy()
        {
            if (effects != null)
            {
                for (int i = 0; i < effects.Count; i++)
                {
                    if (effects[i] != null)
                    {
                        effects[i].Clear(true);
                    }
                }
                effects.Clear();
            }
        }

        /// <summary>
        /// Set in Start and filled by LoadEffect; OnDestroy checks it for null because it may be
        /// called before Start has run.
        /// </summary>
        private List<EffectControler> effects;
    }
}
