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
        public int _currentGuideType;
        public SysGuideVo CurrentTriggeredGuideVo;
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
            if (!logics.TryGetValue(type, out logic))
            {
                logic = CreateGuideLogic(type);
                if (logic != null)
                {
                    logics[type] = logic;
                }
            }
            return logic;
        }

        /// <summary>The tutorial class of each id, in this namespace.</summary>
        private static readonly Dictionary<int, string> logicClasses = new Dictionary<int, string>
        {
            { GuideType.GuideEquipStren1, "GuideEquipStren1" },
            { GuideType.GuideEquipStren2, "GuideEquipStren2" },
            { GuideType.GuidePrimordial, "GuidePrimordial" },
            { GuideType.GuidePetSummon, "GuidePetSummon" },
            { GuideType.GuideSkillLearn1, "GuideSkillLearn" },
            { GuideType.GuidePetUpLv, "GuidePetUpLv" },
            { GuideType.GuideLoginAward, "GuideLoginAward" },
            { GuideType.GuideGrowGoal, "GuideGrowGoal" },
            { GuideType.GuideClimbTower, "GuideClimbTower" },
            { GuideType.GuideAdventure, "GuideAdventure" },
            { GuideType.GuideTrumpGroup, "GuideTrumpGroup" },
            { GuideType.GuideVipReward, "GuideVipReward" },
            { GuideType.GuideCopyElite, "GuideCopyElite" },
            { GuideType.GuideExpCopy, "GuideExpCopy" },
            { GuideType.GuideEquipPolish, "GuideEquipPolish" },
            { GuideType.GuideGemInlay, "GuideGemInlay" },
            { GuideType.GuideFiveRefine, "GuideFiveRefine" },
            { GuideType.GuideTeamCopy, "GuideTeamCopy" },
            { GuideType.GuideTianGong, "GuideTianGong" },
            { GuideType.GuideGuard, "GuideGuard" },
            { GuideType.GuideGodWeaponFashion, "GuideGodWeaponFashion" },
            { GuideType.GuideShopBuy, "GuideShopBuy" },
            { GuideType.GuideCopySweep, "GuideCopySweep" },
            { GuideType.GuidePower, "GuidePower" },
            { GuideType.GuideTrumpMark, "GuideTrumpMark" },
            { GuideType.GuideEquipMark, "GuideEquipMark" },
            { GuideType.GuideZiFu, "GuideZiFu" },
            { GuideType.GuideMount, "GuideMount" },
            { GuideType.GuideEquipRefine, "GuideEquipRefine" },
            { GuideType.GuideEquipDestroy, "GuideEquipDestroy" },
            { GuideType.GuideBlackMarket, "GuideBlackMarket" },
            { GuideType.GuideEquipIdentify, "GuideEquipIdentify" },
            { GuideType.GuideFirstFight1, "GuideFirstFight" },
            { GuideType.GuideFirstFight2, "GuideFirstFight" },
            { GuideType.GuideFirstFight3, "GuideFirstFight" },
            { GuideType.GuideFirstFight4, "GuideFirstFight" },
            { GuideType.GuideFirstFight5, "GuideFirstFight" },
            { GuideType.GuideFirstFight6, "GuideFirstFight" },
            { GuideType.GuideSkillOpen2, "GuideSkillOpen" },
            { GuideType.GuideSkillOpen3, "GuideSkillOpen" },
            { GuideType.GuideSkillOpen4, "GuideSkillOpen" },
            { GuideType.GuideAutoFight, "GuideAutoFight" },
            { GuideType.GuidePetTalentSkill, "GuidePetTalentSkill" },
            { GuideType.GuideWaBao, "GuideWaBao" },
            { GuideType.GuideGoldCopy, "GuideGoldCopy" },
            { GuideType.GuideUseLevelUp, "GuideUseLevelUpGoods" },
            { GuideType.GuideTakeTask, "GuideTakeTask" },
            { GuideType.GuideConstellation, "GuideConstellation" },
            { GuideType.GuideQuickFinishTask, "GuideQuickFinishTask" },
            { GuideType.GuideWareHouse, "GuideWareHouse" },
            { GuideType.GuideAuction, "GuideAuction" },
            { GuideType.GuideLoveHome, "GuideLoveHome" },
            { GuideType.GuideSoul, "GuideSoul" },
            { GuideType.GuideFashionGet, "GuideFashionGet" },
            { GuideType.GuideMountGet, "GuideMountGet" },
            { GuideType.GuideCangBaoTu, "GuideCangBaoTu" },
            { GuideType.GuideCopyAward, "GuideCopyAward" },
            { GuideType.GuideCopyAllStar, "GuideCopyAllStar" },
            { GuideType.GuideDailyTaskGo, "GuideDailyTaskGo" },
            { GuideType.GuideQuitMarry, "GuideQuitMarry" },
            { GuideType.GuideClickHead, "GuideClickHead" },
            { GuideType.GuideMedicine, "GuideMedicine" },
        };

        /// <summary>Made by name, so that one tutorial that cannot be built keeps no other out.</summary>
        private static GuideBase CreateGuideLogic(int type)
        {
            string name;
            if (!logicClasses.TryGetValue(type, out name))
            {
                return null;
            }
            Type t = typeof(GuideBase).Assembly.GetType(typeof(GuideBase).Namespace + "." + name);
            return t == null ? null : (GuideBase)Activator.CreateInstance(t, true);
        }

        public bool GetGuideFlag(int type)
        {
            return LocalVarManager.GetBool("GUIDE_FLAG_" + type);
        }

        public void SetGuideFlag(int type, bool value)
        {
            LocalVarManager.SetBool("GUIDE_FLAG_" + type, value);
        }

        /// <summary>True the first time the current tutorial asks; it is marked as shown then.</summary>
        public bool CheckFisrtTrigger()
        {
            bool first = !GetGuideFlag(CurrentGuideType);
            SetGuideFlag(CurrentGuideType, true);
            return first;
        }
    }
}
