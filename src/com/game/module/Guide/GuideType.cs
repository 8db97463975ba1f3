/*
 * Defines the integer ids that name each guide. Code in this program uses them as data keys, such
 * as GetDataById<SysGuideVo> with GuideUseLevelUp and GuideWaBao, and as values of
 * GuideManager.CurrentGuideType, as GuideTrumpExp does with GuideCopy. Apart from the two aliases
 * at the end, no two constants share a value, so a new id has to avoid every listed one, including
 * the 182–188 and 996–999 runs.
 */
namespace com.game.module.Guide
{
    public class GuideType
    {
        /// <summary>
        /// Equipment strengthening is split into two guides with ids 1 and 2.
        /// </summary>
        public const int GuideEquipStren1 = 1;
        public const int GuideEquipStren2 = 2;
        public const int GuidePrimordial = 11;
        public const int GuidePetSummon = 12;
        public const int GuideSkillLearn1 = 13;
        public const int GuidePetUpLv = 14;
        public const int GuideLuckDraw = 17;
        public const int GuideLoginAward = 19;
        public const int GuideGrowGoal = 21;
        public const int GuideArenaOpen = 22;
        public const int GuideClimbTower = 23;
        public const int GuideAdventure = 24;
        public const int GuideTrumpGroup = 27;
        public const int GuideVipReward = 28;
        public const int GuideCopyElite = 29;
        public const int GuideExpCopy = 30;
        public const int GuideGuildOpen = 33;
        public const int GuideEquipPolish = 34;
        public const int GuideGemInlay = 35;
        public const int GuideFiveRefine = 36;
        public const int GuideTeamCopy = 37;
        public const int GuideTianGong = 38;
        public const int GuideGuard = 39;
        public const int GuideGodWeaponFashion = 40;
        public const int GuideShopBuy = 41;
        public const int GuideCopySweep = 42;
        public const int GuidePower = 43;
        public const int GuideTrumpMark = 44;
        public const int GuideEquipMark = 45;
        public const int GuideZiFu = 46;
        public const int GuideMount = 47;
        public const int GuideEquipRefine = 48;
        public const int GuideEquipDestroy = 49;
        public const int GuideBlackMarket = 50;
        public const int GuideEquipIdentify = 51;
        //各种第一次指引
        public const int GuideFirstFight1 = 100;
        public const int GuideFirstFight2 = 101;
        public const int GuideFirstFight3 = 102;
        public const int GuideFirstFight4 = 103;
        public const int GuideFirstFight5 = 104;
        public const int GuideFirstFight6 = 105;
        public const int GuideSkillOpen2 = 106;
        public const int GuideSkillOpen3 = 107;
        public const int GuideSkillOpen4 = 108;

        public const int GuideAutoFight = 109;

        public const int GuidePetTalentSkill = 110;
        public const int GuideWaBao = 112;
        public const int GuideGoldCopy = 113;
        public const int GuideUseLevelUp = 114;

        public const int GuideTakeTask = 120;
        public const int GuideConstellation = 121;


        public const int GuideQuickFinishTask = 122;

        //引导背包界面
        public const int GuideWareHouse = 123;
        /// <summary>
        /// The auction guide's id 182 is out of sequence with its neighbours 123 and 124.
        /// </summary>
        public const int GuideAuction = 182; //引导仓库拍卖 

        //返回家园
        public const int GuideLoveHome = 124;
        public const int GuideSoul = 183; //神魂引导 
        public const int GuideFashionGet = 184; //获取星翼引导

        public const int GuideMountGet = 185; //   坐骑 

        public const int GuideCangBaoTu = 186;
        //同一大类中一般GuideID为大类ID，以下为扩充类型使用

        public const int GuideCopy = 0; //副本
        /// <summary>
        /// These extension ids count down from 999, while 187 and 188 extend the 183–186 run.
        /// </summary>
        public const int GuideCopyAward = 999; //副本领奖
        public const int GuideCopyAllStar = 998;//副本全三星
        public const int GuideDailyTaskGo = 997;//每日任务让去的地图
        public const int GuideQuitMarry = 996;//退婚
        public const int GuideClickHead = 187;//点击头像
        public const int GuideMedicine = 188;// 药品
        /// <summary>
        /// Names under which GuideSkillOpen starts the auto-fight and the pet talent guides.
        /// </summary>
        public const int GUIDE_HUNHUNGUAJI = GuideAutoFight;
        /// <summary>
        /// Both aliases equal existing ids (109 and 110), so comparisons against either name match
        /// the same guide.
        /// </summary>
        public const int GUIDE_TALENT = GuidePetTalentSkill;
    }
}
