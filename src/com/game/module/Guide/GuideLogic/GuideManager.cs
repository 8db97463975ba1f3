/*
 * Tracks which tutorial is running, turns a tutorial id into its GuideBase object and keeps a
 * per-device shown flag for each id. GetGuideLogic looks in the logics cache first. Only on a miss
 * does it build the object from the logicClasses table through CreateGuideLogic, so each id gets
 * one instance for the life of the singleton. CheckFisrtTrigger reads and sets the flag of
 * whatever CurrentGuideType holds, so that id has to be set before it is called.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.Public.LocalVar;

namespace com.game.module.Guide.GuideLogic
{
    /// <summary>
    /// Keeps the running tutorial's id, hands out one GuideBase per tutorial id and remembers on
    /// this device which tutorials have been shown.
    /// </summary>
    public class GuideManager : Singleton<GuideManager>
    {
        /// <summary>
        /// Public backing field of CurrentGuideType; writing either the field or the property
        /// changes the same value.
        /// </summary>
        public int _currentGuideType;
        public SysGuideVo CurrentTriggeredGuideVo;
        /// <summary>
        /// Cache of built tutorials by id; only GetGuideLogic fills it.
        /// </summary>
        private readonly Dictionary<int, GuideBase> logics = new Dictionary<int, GuideBase>();

        public int CurrentGuideType
        {
            get { return _currentGuideType; }
            set { _currentGuideType = value; }
        }

        /// <summary>The tutorial of that id (one instance per id), or null for an id no tutorial has.</summary>
        public GuideBase GetGuideLogic(int type)
        {
            GuideBase logic;
            // On a miss TryGetValue leaves logic null, and that null is returned when the table
            // has no entry for the id either.
            if (!logics.TryGetValue(type, out logic))
            {
                logic = CreateGuideLogic(type);
                // An unknown id is never cached, so every call for it goes back to the table and
                // gets null again.
                if (logic != null)
                {
                    logics[type] = logic;
                }
            }
            return logic;
        }

        /// <summary>The tutorial class of each id, in this namespace.</summary>
        private static readonly Dictionary<int, Func<GuideBase>> logicClasses = new Dictionary<int, Func<GuideBase>>
        {
            { GuideType.GuideEquipStren1, () => new GuideEquipStren1() },
            { GuideType.GuideEquipStren2, () => new GuideEquipStren2() },
            { GuideType.GuidePrimordial, () => new GuidePrimordial() },
            { GuideType.GuidePetSummon, () => new GuidePetSummon() },
            { GuideType.GuideSkillLearn1, () => new GuideSkillLearn() },
            { GuideType.GuidePetUpLv, () => new GuidePetUpLv() },
            { GuideType.GuideLoginAward, () => new GuideLoginAward() },
            { GuideType.GuideGrowGoal, () => new GuideGrowGoal() },
            { GuideType.GuideClimbTower, () => new GuideClimbTower() },
            { GuideType.GuideAdventure, () => new GuideAdventure() },
            { GuideType.GuideTrumpGroup, () => new GuideTrumpGroup() },
            { GuideType.GuideVipReward, () => new GuideVipReward() },
            { GuideType.GuideCopyElite, () => new GuideCopyElite() },
            { GuideType.GuideExpCopy, () => new GuideExpCopy() },
            { GuideType.GuideEquipPolish, () => new GuideEquipPolish() },
            { GuideType.GuideGemInlay, () => new GuideGemInlay() },
            { GuideType.GuideFiveRefine, () => new GuideFiveRefine() },
            { GuideType.GuideTeamCopy, () => new GuideTeamCopy() },
            { GuideType.GuideTianGong, () => new GuideTianGong() },
            { GuideType.GuideGuard, () => new GuideGuard() },
            { GuideType.GuideGodWeaponFashion, () => new GuideGodWeaponFashion() },
            { GuideType.GuideShopBuy, () => new GuideShopBuy() },
            { GuideType.GuideCopySweep, () => new GuideCopySweep() },
            { GuideType.GuidePower, () => new GuidePower() },
            { GuideType.GuideTrumpMark, () => new GuideTrumpMark() },
            { GuideType.GuideEquipMark, () => new GuideEquipMark() },
            { GuideType.GuideZiFu, () => new GuideZiFu() },
            { GuideType.GuideMount, () => new GuideMount() },
            { GuideType.GuideEquipRefine, () => new GuideEquipRefine() },
            { GuideType.GuideEquipDestroy, () => new GuideEquipDestroy() },
            { GuideType.GuideBlackMarket, () => new GuideBlackMarket() },
            { GuideType.GuideEquipIdentify, () => new GuideEquipIdentify() },
            { GuideType.GuideFirstFight1, () => new GuideFirstFight() },
            { GuideType.GuideFirstFight2, () => new GuideFirstFight() },
            { GuideType.GuideFirstFight3, () => new GuideFirstFight() },
            { GuideType.GuideFirstFight4, () => new GuideFirstFight() },
            { GuideType.GuideFirstFight5, () => new GuideFirstFight() },
            { GuideType.GuideFirstFight6, () => new GuideFirstFight() },
            { GuideType.GuideAutoFight, () => new GuideAutoFight() },
            { GuideType.GuidePetTalentSkill, () => new GuidePetTalentSkill() },
            { GuideType.GuideWaBao, () => new GuideWaBao() },
            { GuideType.GuideGoldCopy, () => new GuideGoldCopy() },
            { GuideType.GuideUseLevelUp, () => new GuideUseLevelUpGoods() },
            { GuideType.GuideTakeTask, () => new GuideTakeTask() },
            { GuideType.GuideConstellation, () => new GuideConstellation() },
            { GuideType.GuideQuickFinishTask, () => new GuideQuickFinishTask() },
            { GuideType.GuideWareHouse, () => new GuideWareHouse() },
            { GuideType.GuideAuction, () => new GuideAuction() },
            { GuideType.GuideLoveHome, () => new GuideLoveHome() },
            { GuideType.GuideSoul, () => new GuideSoul() },
            { GuideType.GuideFashionGet, () => new GuideFashionGet() },
            { GuideType.GuideMountGet, () => new GuideMountGet() },
            { GuideType.GuideCangBaoTu, () => new GuideCangBaoTu() },
            { GuideType.GuideCopyAward, () => new GuideCopyAward() },
            { GuideType.GuideCopyAllStar, () => new GuideCopyAllStar() },
            { GuideType.GuideDailyTaskGo, () => new GuideDailyTaskGo() },
            { GuideType.GuideQuitMarry, () => new GuideQuitMarry() },
            { GuideType.GuideClickHead, () => new GuideClickHead() },
            { GuideType.GuideMedicine, () => new GuideMedicine() },
        };

        /// <summary>
        /// Builds a fresh object on each call through the id's factory, or returns null when the id
        /// has no entry. The six GuideFirstFight ids share one class, but the cache is keyed by id,
        /// so each of them gets its own instance.
        /// </summary>
        private static GuideBase CreateGuideLogic(int type)
        {
            Func<GuideBase> create;
            return logicClasses.TryGetValue(type, out create) ? create() : null;
        }

        public bool GetGuideFlag(int type)
        {
            // Flags are stored under GUIDE_FLAG_ followed by the id, so id 12 reads the key
            // GUIDE_FLAG_12.
            return LocalVarManager.GetBool("GUIDE_FLAG_" + type);
        }

        public void SetGuideFlag(int type, bool value)
        {
            LocalVarManager.SetBool("GUIDE_FLAG_" + type, value);
        }

        /// <summary>True the first time the current tutorial asks; it is marked as shown then.</summary>
        public bool CheckFisrtTrigger()
        {
            // The flag is read before it is written. If it was false, the call returns true once;
            // with the flag now true, every later call for that id returns false.
            bool first = !GetGuideFlag(CurrentGuideType);
            // True is written every time, even when it is already set, so the tutorial counts as
            // shown as soon as it is asked about rather than when it finishes.
            SetGuideFlag(CurrentGuideType, true);
            return first;
        }
    }
}
