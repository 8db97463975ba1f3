/*
 * Turns an integer guide id into the game panel or action it stands for, so that clicking a
 * function-opening guide can open the right UI. Callers normally use openByUIGuideID, which looks
 * the id up in SysGuideLimitVo data. When that record names a start NPC, the player is sent
 * walking to that NPC and no panel opens. Otherwise control passes to openByUIGuideID2, one switch
 * over the constants declared below. Each case reaches a view or control singleton, sometimes
 * after setting a tab field, checking an open-level gate or mode flag, or sending a request whose
 * callback opens the view. The optional otherData argument carries a skill id, copy id or task
 * object for the few cases that read it.
 */
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.test;
using com.game.module.Achievement;
using com.game.module.Alchemy.Medicine;
using com.game.module.BraveDuel;
using com.game.module.ChangeName;
using com.game.module.Constellation;
using com.game.module.Convoy;
using com.game.module.CrossBoss;
using com.game.module.CrossTeamDuel;
using com.game.module.DailyGoal;
using com.game.module.DailyNotice;
using com.game.module.FightAwake;
using com.game.module.GemRefine;
using com.game.module.GuardSprite;
using com.game.module.GuildBattle;
using com.game.module.GuildSlay;
using com.game.module.GuildTreasures;
using com.game.module.InvestPlan;
using com.game.module.IWantStrong;
using com.game.module.JobDuel;
using com.game.module.LoginAward;
using com.game.module.Love;
using com.game.module.Mail;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.Manor;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.MedicinePurify;
using com.game.module.Party;
using com.game.module.PrimordialSpirit;
using com.game.module.PVPLd;
using com.game.module.PVPPK;
using com.game.module.RedPacketReplay;
using com.game.module.ResourceDomain;
using com.game.module.ResourceFight;
using com.game.module.Ruin;
using com.game.module.ShenMoDian;
using com.game.module.SkillViewNew;
using com.game.module.SoulBoss;
using com.game.module.SoulStar;
using com.game.module.StarMaze;
using com.game.module.StarWar;
using com.game.module.StateLevel;
using com.game.module.Store;
using com.game.module.SurviveDungeon;
using com.game.module.Sweep;
using com.game.module.Task;
using com.game.module.TurnPlate;
using com.game.module.Warehouse;
using Com.Game.Module.Activity;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using Com.Game.Module.Boss;
using Com.Game.Module.Card;
using Com.Game.Module.Chat;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Closet;
using Com.Game.Module.Copy;
using Com.Game.Module.Exchange;
using Com.Game.Module.Exploration;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Friend;
using Com.Game.Module.GoodsSend;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.MPAutomaticKill;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.Role;
using Com.Game.Module.SummonBoss;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.TopList;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Train;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.BlackMarket;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.GuildRift;
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.IndianaCraze;
using Assets.Scripts.com.game.module.King;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.MagicLoop;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.RecycleShop;
using Assets.Scripts.com.game.module.RedTower;
using Assets.Scripts.com.game.module.Shop;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.Weapon;
using Assets.Scripts.com.game.module.ZiFu;

namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// 功能开放的弹出指引面板
    /// <see cn="UIGuideConst"/>
    /// </summary>
    public class UIGuideConst
    {
        /// <summary>
        /// Guide ids start here. Each one serves as a case label in openByUIGuideID2 and as the
        /// uint key looked up in SysGuideLimitVo, and several also go to
        /// OpenLevelLimitManager.CheckOpenState. Values are neither in declaration order nor all
        /// distinct, so search the whole list for a value before giving it to a new id.
        /// </summary>
        public const int UI_GUIDE_GOODS = 1; // 首页面 道具包
        public const int UI_GUIDE_EQUIP = 2; // 首页面 角色
        /// <summary>
        /// At 221 this id sits apart from the home-page block around it. It opens the practice view
        /// on its medicine page without calling setSelectedType, unlike UI_GUIDE_MEDICINE_1 to _7,
        /// which each pick a type first.
        /// </summary>
        public const int UI_GUIDE_MEDICINE = 221; // 首页面 药圃
        /// <summary>
        /// Handled by first telling TrumpListView to start on its pet navigation, then opening
        /// TrumpView with false.
        /// </summary>
        public const int UI_GUIDE_TRUMP_MAIN = 4; // 首页面 守护法宝 野兽
        public const int UI_GUIDE_LEVEL_INFO = 5; // 首页面 八卦瞳
        public const int UI_GUIDE_SPIRIT = 6; // 首页 元神面板
        public const int UI_GUIDE_GUILD = 7; // 首页 公会
        public const int UI_GUIDE_SETTING = 9; // 首页面 设置
        public const int UI_GUIDE_VIP = 10; // 首页面 VIP
        public const int UI_GUIDE_SHOP = 11; // 首页面 商城
        public const int UI_GUIDE_NORMAL_COPY = 12; // 首页面 普通副本
        public const int UI_GUIDE_ELITE_COPY = 13; // 首页面 精英副本
        public const int UI_GUIDE_RANK = 14; // 首页面 排行榜
        public const int UI_GUIDE_LOGIN_AWARD = 15; // 首页 活动
        public const int UI_GUIDE_SIGN = 16; // 首页 签到
        public const int UI_GUIDE_MAIL = 17; // 首页 邮件
        public const int UI_GUIDE_ARENA = 18; // 首页 神魔战场
        public const int UI_GUIDE_CLIMB_TOWER = 19; // 首页 九霄神楼
        public const int UI_GUIDE_ADVENTURE = 20; // 首页 悬赏任务
        public const int UI_GUIDE_GOLD_BOX = 21; // 首页 金币扭蛋
        public const int UI_GUIDE_FABAO_EXP = 22; // 首页 法宝经验
        /// <summary>
        /// Declared among the 20s but valued 30. It shares its case shape with the normal (12) and
        /// elite (13) copy ids and differs only in the CopyType passed when otherData is null.
        /// </summary>
        public const int UI_GUIDE_DIFFICULT_COPY = 30; // 首页 挑战副本
        /// <summary>
        /// This id has a case with an empty body, so it reaches openByUIGuideID2 and opens nothing.
        /// </summary>
        public const int UI_GUIDE_WELFARE_MORE = 23; // 首页 活跃面板 更多福利
        public const int UI_GUIDE_DAILY_WELFARE = 24; // 首页 活跃面板 每日福利
        public const int UI_GUIDE_DIALY_ACTIVITY = 25; // 首页 活跃面板 每日活动
        public const int UI_GUIDE_BUY_ENERGY = 26; // 首页面 购买精力
        /// <summary>
        /// Ids 31 to 37 each select a medicine type equal to the id minus 31 before opening the
        /// practice view. For example, UI_GUIDE_MEDICINE_3 (33) calls setSelectedType(2), and
        /// UI_GUIDE_MEDICINE_7 (37) calls setSelectedType(6).
        /// </summary>
        public const int UI_GUIDE_MEDICINE_1 = 31; // 首页面灵药材料
        public const int UI_GUIDE_MEDICINE_2 = 32; // 首页面灵药材料
        public const int UI_GUIDE_MEDICINE_3 = 33; // 首页面灵药材料
        public const int UI_GUIDE_MEDICINE_4 = 34; // 首页面灵药材料
        public const int UI_GUIDE_MEDICINE_5 = 35; // 首页面灵药材料
        public const int UI_GUIDE_MEDICINE_6 = 36; // 首页面灵药材料
        public const int UI_GUIDE_MEDICINE_7 = 37; // 首页面灵药材料
        public const int UI_GUIDE_EXPLORATION = 40; // 首页面冒险
        public const int UI_GUIDE_CHONZHI = 41; // 充值
        public const int UI_GUIDE_SHANGCHENG_ITEM = 42; // 商城体力
        public const int UI_GUIDE_SHOUCHONG = 43; // 首充礼包
        public const int UI_GUIDE_TOUZIJIHUA = 44; // 投资计划
        public const int UI_GUIDE_WORLDBOSS = 45; // 世界BOSS
        public const int UI_GUIDE_SHANGCHENG_LIMIT = 46; // 商城限时
        public const int UI_GUIDE_GUARD_SHENGZONG = 47; // 圣宗考验
        /// <summary>
        /// No case in openByUIGuideID2 handles 49, so passing it there falls to default and nothing
        /// opens.
        /// </summary>
        public const int UI_GUIDE_QUIZ = 49; // 答题竞赛
        public const int UI_GUIDE_GEM = 52; // 宝石镶嵌
        public const int UI_GUIDE_WUXINGSHILIAN = 53; // 五行试炼
        public const int UI_GUIDE_POLISH = 54; // 印记抛光
        public const int UI_GUIDE_FUWEN_HECHENG = 55; // 符文合成
        public const int UI_GUIDE_GROW_TASK = 58; // 成长任务
        public const int UI_GUIDE_EXPERIENCE = 60; // 新的每日活动界面
        public const int UI_GUIDE_PVPDUEL = 61; // pvp竞技场
        public const int UI_GUIDE_TEAMCOPY = 62; // 组队副本
        /// <summary>
        /// This id has an empty case, so it opens nothing in openByUIGuideID2.
        /// </summary>
        public const int UI_GUIDE_TianGong = 63; // 天宫
        public const int UI_GUIDE_GUILD_BOSS = 64; // 公会Boss
        public const int UI_GUIDE_WING = 65; //背饰
        public const int UI_GUIDE_TITLE = 66; //头衔
        public const int UI_GUIDE_COPY_DETAILS = 67; // 副本详情
        public const int UI_GUIDE_POWER = 69; // 战力详情
        public const int UI_GUIDE_TRUMP_RENT = 70; // 元神出租
        public const int UI_GUIDE_GUILD_SKILL = 71; // 公会技能
        public const int UI_GUIDE_SHOP_CONVERSION = 72; // 兑换商城
        public const int UI_GUIDE_RANK_WEEK = 73; // 排行榜（周排行榜显示）
        public const int UI_GUIDE_BOSSRANDOM = 74; // boss随机领主
        public const int UI_GUIDE_GUILD_BATTLE = 75; // 仙门争霸
        /// <summary>
        /// None of the eight power ids 76 to 83 has a case, so they fall to default. Only
        /// UI_GUIDE_POWER (69) opens the practice view on its power page.
        /// </summary>
        public const int UI_GUIDE_POWER_1 = 76; //战斗力升级1
        public const int UI_GUIDE_POWER_2 = 77; //战斗力升级2
        public const int UI_GUIDE_POWER_3 = 78; //战斗力升级3
        public const int UI_GUIDE_POWER_4 = 79; //战斗力升级4
        public const int UI_GUIDE_POWER_5 = 80; //战斗力升级5
        public const int UI_GUIDE_POWER_6 = 81; //战斗力升级6
        public const int UI_GUIDE_POWER_7 = 82; //战斗力升级7
        public const int UI_GUIDE_POWER_8 = 83; //战斗力升级8
        public const int UI_GUIDE_REDPACKET = 84; // 仙缘红包
        public const int UI_GUIDE_NPCSHOP = 85; // NPC商店
        public const int UI_GUIDE_CHAT_LABA = 86; // 喇叭说话
        public const int UI_GUIDE_STRONGHOLD = 87; // 闯关副本
        public const int UI_GUIDE_CHANGENAME = 88; // 修改昵称
        public const int UI_GUIDE_MARK = 90; // 印记养成
        /// <summary>
        /// Only UI_GUIDE_MARK (90) opens MarkView. MARK_1 to MARK_9, including the separate 268 to
        /// 270 group, have no case of their own.
        /// </summary>
        public const int UI_GUIDE_MARK_1 = 91; //印记
        public const int UI_GUIDE_MARK_2 = 92; //印记
        public const int UI_GUIDE_MARK_3 = 93; //印记
        public const int UI_GUIDE_MARK_4 = 94; //印记
        public const int UI_GUIDE_MARK_5 = 95; //印记
        public const int UI_GUIDE_MARK_6 = 96; //印记
        public const int UI_GUIDE_MARK_7 = 268;//法印
        public const int UI_GUIDE_MARK_8 = 269;//法印
        public const int UI_GUIDE_MARK_9 = 270;//法印
        public const int UI_GUIDE_ACT_EXCHANGE = 97; // 活动兑换
        public const int UI_GUIDE_DALUANDOU = 99; // 大乱斗p
        public const int UI_GUIDE_TRUMP_MARK = 100; // 元神印记养成
        /// <summary>
        /// The numbered ids 101 to 106 and UI_GUIDE_TRUMP_MARK (100) itself have no case, so they
        /// open nothing through openByUIGuideID2.
        /// </summary>
        public const int UI_GUIDE_TRUMP_MARK_1 = 101;//元神印记
        public const int UI_GUIDE_TRUMP_MARK_2 = 102;//元神印记
        public const int UI_GUIDE_TRUMP_MARK_3 = 103;//元神印记
        public const int UI_GUIDE_TRUMP_MARK_4 = 104;//元神印记
        public const int UI_GUIDE_TRUMP_MARK_5 = 105;//元神印记
        public const int UI_GUIDE_TRUMP_MARK_6 = 106;//元神印记
        public const int UI_GUIDE_STRONGER = 107; //变强
        public const int UI_GUIDE_ZIFU = 108; //簪缨会
        /// <summary>
        /// The attack id opens ZiFuView first and then ZiFuAttackView. The log id (120) opens only
        /// ZiFuLogView, and UI_GUIDE_ZIFU (108) opens only ZiFuView.
        /// </summary>
        public const int UI_GUIDE_ZIFU_ATTACK = 119; //簪缨会-攻城武器坊
        public const int UI_GUIDE_ZIFU_LOG = 120; //簪缨会-日志
        public const int UI_GUIDE_MARRY_PROPOSE = 110; //结缘
        public const int UI_GUIDE_MARRY_ORDERROOM = 111; //婚礼预约
        public const int UI_GUIDE_MARRY_SHOW_WEDDING = 112; //婚礼直播
        public const int UI_GUIDE_INTIMATE = 113; //亲密度
        /// <summary>
        /// Distinct from UI_GUIDE_GUARD_SHENGZONG (47) despite the matching trailing comment. This
        /// id opens GuardSpriteNewView, while 47 opens GuardMainView.
        /// </summary>
        public const int UI_GUIDE_Guard = 114; // 圣宗考验
        public const int UI_GUIDE_MARRY_READY = 115; //准备结缘
        /// <summary>
        /// No view opens for this id. Its case calls MarryControl.SprinkleCandy directly.
        /// </summary>
        public const int UI_SPRINKLECANDY = 116; //撒喜糖
        public const int UI_GUIDE_WILDBOSS = 117; //世界BOSS
        public const int UI_GUIDE_RECYCLEGOODS = 118; //物品回收系统
        public const int UI_SHEN_MO_DIAN = 121; //神魔殿
        public const int UI_KING_WAR = 122; //灵界争雄
        public const int UI_GUIDE_REFINE = 124; //炼丹
        public const int UI_GUIDE_MOUNT = 125; //创界之戒
        public const int UI_GUIDE_REBORN = 126;//重生
        public const int UI_GUIDE_IDENTIFY = 127; //鉴定
        /// <summary>
        /// 998 and 999 lie far outside the other ids, and no case handles either, so they fall to
        /// default.
        /// </summary>
        public const int UI_SHOW_PROPERTY = 998; //显示战力的升级状态
        public const int UI_SHOW_FIVEPRO = 999; //显示五行属性

        /// <summary>
        /// No case value reaches this offset; every handled id is below 300. Passing 10000 or a
        /// larger value to openByUIGuideID2 therefore does nothing.
        /// </summary>
        public const int UI_TaskTypeBase = 10000; //计算日常任务类型的偏移值，多1个界面都不行了。。
        public const int UI_PET_SKILL_LEARN = 128;//宠物技能
        /// <summary>
        /// Shares the value 225 with UI_GEM_CUTTING. Neither is a case label, so 225 opens nothing
        /// in openByUIGuideID2.
        /// </summary>
        public const int UI_PET_REBIRTH_LEARN = 225;//宠物技能
        /// <summary>
        /// Its case calls Show on BlackMarketView rather than OpenView as most other cases do.
        /// </summary>
        public const int UI_MLACK_MARKET = 129;// 黑市
        public const int UI_GUILD_GIFT_BOX = 130;// 公会礼包
        public const int UI_GUILD_SALARY = 131;// 公会年薪
        public const int UI_GUILD_DEPOT = 132;// 公会仓库
        public const int UI_CLOSET_HUANHUA = 133;// 仙装衣柜幻化
        public const int UI_CLOSET_QIANGHUA = 134;// 仙装衣柜强化
        public const int UI_CLOSET_DYE = 277;// 仙装染色
        public const int UI_CLOSET_FUMO = 135;// 仙装衣柜附魔
        /// <summary>
        /// Both daily dungeon ids share one case that passes the id itself, as uint, to
        /// DailyDungeonEnterView.Open. The view therefore receives 136 or 137 and is the only place
        /// that tells them apart.
        /// </summary>
        public const int UI_DAILY_DUNGEON_EXP = 136; // 每日副本_仙门试炼
        public const int UI_DAILY_DUNGEON_GOLD = 137; // 每日副本_天界副本
        public const int UI_GUILD_ROBBER = 138; // 公会劫镖
        public const int UI_GUILD_QIFU = 139; // 新春祈福
        /// <summary>
        /// No case of its own. UI_GUIDE_GOLD_BOX passes this value to CommonMode.OpenPanel, so it
        /// is used as a panel key rather than dispatched here.
        /// </summary>
        public const int UI_FAST_BUY = 140; // 快捷入口
        public const int UI_SILK_ROAD = 141; // 丝路商队
        public const int UI_GUILD_CONSTELLATION = 142; // 桃源星宿
        /// <summary>
        /// Shares 280 with UI_PET_SKILL_BOOKS. Only this constant is a case label, so either name
        /// passed as the id opens the holy constellation view.
        /// </summary>
        public const int UI_GUILD_CONSTELLATION_HOLY = 280; // 桃源圣宿
        public const int UI_SHOP = 155; // 商城
        /// <summary>
        /// 156 and 158 share a case that sends StarMazeControl.ReqStarMazeEnter instead of opening
        /// a view. The exchange id 157 opens StarExchangeView.
        /// </summary>
        public const int UI_STAR_MAZE_CHALLENGE = 156; // 星辰艾丽娜
        public const int UI_STAR_MAZE_EXCHANGE = 157; // 星辰商店
        public const int UI_STAR_MAZE_CHALLENGE_MMO = 158; // 星辰艾丽娜
        /// <summary>
        /// 159 and 160 share a case that expects otherData to be a TaskVo and starts an NPC fight
        /// for that task. The help flag passed to FightNpc is true only for 160.
        /// </summary>
        public const int UI_TIAO_ZHAN_NPC = 159; // 约战NPC
        public const int UI_TIAO_ZHAN_NPC_HELP = 160; // 约战NPC

        /// <summary>
        /// 圣光赐福
        /// </summary>
        public const int UI_GODNESS_LIGHT = 161;
        public const int UI_GUIDE_SKILL_NORMAl = 162;//普通技能一界面
        public const int UI_GUIDE_SKILL_REFINE = 163;//强化技能
        public const int UI_GUIDE_SKILL_PET = 164;//宠物技能学习

        /// <summary>
        /// Triggers LoveMode.SayGoodsBye instead of opening a panel.
        /// </summary>
        public const int UI_PARTED_LOVE = 166; // 玩家和好友分手ID
        /// <summary>
        /// 167 and 168 open the same TaskView and differ only in the tab passed: taken or canTake.
        /// </summary>
        public const int UI_TASKVIEW_TAKEN = 167; // 任务界面ID
        public const int UI_TASKVIEW_CAN_TAKE = 168; // 任务界面ID

        public const int UI_DIVINATION = 170; // 元气卡片

        /// <summary>
        /// This id and UI_TREASURE_ROB (174) each call a ResourceFightControl request method rather
        /// than opening a view directly.
        /// </summary>
        public const int UI_RESOURCE_FIGHT = 171; // 抢夺资源

        public const int UI_WINGGETVIEW_FASHION = 172; // 时装

        public const int UI_GUILD_ROBBER_TEAM = 173; // 组队劫镖

        public const int UI_TREASURE_ROB = 174; // 抢夺宝冢

        public const int UI_WAREHOUSE = 175; // 密藏

        /// <summary>
        /// The identify ids 127, 176 and 272 all open IdentifyMainView's identify view with a
        /// different IdentifyViewType. Each first passes its own id to
        /// OpenLevelLimitManager.CheckOpenState with true, and nothing opens if that returns false.
        /// </summary>
        public const int UI_GUIDE_IDENTIFY_AGAIN = 176; // 洗炼

        public const int UI_GUIDE_IDENTIFY_HOLY = 272; // 圣锻

        public const int UI_SOUL = 177; // 元神之戒

        /// <summary>
        /// No case handles 207. UI_SOUL (177) is the id that opens the soul page through
        /// RoleView.OpenSoul.
        /// </summary>
        public const int UI_SOUL_ITEM_OPEN = 207; //物品打开元神之戒

        public const int UI_CRYSTAL = 178; // 资源水晶

        /// <summary>
        /// Its case only opens a view when ResourceFightMode reports the event open; otherwise it
        /// shows a localized notice.
        /// </summary>
        public const int UI_SKY_DROP_ITEM = 179; // 天降物资

        public const int UI_FAME = 180; // 声望

        public const int UI_CONVOY = 181; // 英雄宝藏

        /// <summary>
        /// No case handles 182, so it opens nothing through openByUIGuideID2.
        /// </summary>
        public const int AUCTION_BUY_LIMIT = 182; // 限购物品

        public const int UI_PVPPK = 183; // pvp用户ID

        public const int UI_CONVOY_SUBMIT = 184; // 提交物品

        public const int UI_BOSSBOOK = 185; // 神魔讨伐（其实是BOSS挑战书）

        public const int UI_Contract = 186; // 定仙契

        /// <summary>
        /// ZhuanXi is gated by CheckOpenState before setting the IdentifyMainView tab. ZhuanZhi
        /// (224) sets its tab and opens without that check.
        /// </summary>
        public const int UI_Equip_ZhuanXi = 187; // 转喜装备

        public const int UI_Equip_ZhuanZhi = 224; // 转职

        public const int UI_MTASK = 188; // 宠物主线任务

        public const int UI_REDTOWER = 189; // 仙界之眼

        public const int UI_Fetter = 190; // 结缘

        public const int UI_RESOURCE_DOMAIN = 191; // 资源争夺

        public const int UI_CROSSBOSS = 195; // 跨服boss

        public const int UI_RED_PACKET_REPLAY_ENTER = 196; // 2015端午红包回顾

        public const int UI_RED_PACKET_REPLAY_ROOM = 197; // 2015端午红包回顾

        public const int UI_XYLP = 198; // 仙缘礼盘

        public const int UI_PAIMAI_XY = 199; // 限时拍卖

        public const int UI_FRIEND = 200; // 仙缘

        /// <summary>
        /// The exchange-shop ids all open MallShopView in Conversion mode and differ only in store
        /// type: JJC uses ARENA, RY MARRY, MJ STAR_MAZE, JZ GUIILD_DONATE, HY COLLECT and CTD
        /// VIP_WAR. UI_GUIDE_SHOP_CONVERSION (72) also uses ARENA.
        /// </summary>
        public const int UI_SHOP_JJC = 201; // 兑换商城

        public const int UI_SHOP_RY = 202; // 兑换商城

        public const int UI_SHOP_MJ = 203; // 兑换商城

        public const int UI_SHOP_JZ = 204; // 兑换商城

        public const int UI_SHOP_HY = 205; // 兑换商城

        public const int UI_SHOP_CTD = 222; // 兑换商城

        public const int UI_LOVE_COPY = 206; // 情缘副本

        public const int UI_GUILD_ANIMAL = 215; // 贪吃鬼

        public const int UI_GUIDE_MPAK = 216; // 多倍PK

        public const int UI_CLOSET_INFUSE = 218; // 仙装衣柜注灵

        public const int UI_CLOSET_RECAST = 271; // 仙装衣柜重铸

        /// <summary>
        /// Shares 235 with UI_GUIDE_EXTRACT. Neither is a case label, so 235 opens nothing in
        /// openByUIGuideID2.
        /// </summary>
        public const int UI_GUILD_HELP = 235; // 提交族商物资帮助

        public const int UI_GUIDE_PET_EQUIP = 217; // 宠物装备

        public const int UI_GUIDE_CROSS_TEAM_DUEL = 219; // 五人组队跨服

        public const int UI_SURVIVE_COPY = 220; // 修仙生存

        public const int UI_WING_AWAKEN = 223; //翅膀觉醒

        public const int UI_GEM_CUTTING = 225; //宝石研磨

        public const int UI_GUIDE_ACHIEVEMENT = 226; // 成就

        public const int UI_GUIDE_RING = 227; // 指环装备

        public const int UI_CONSTELLATION = 228; // 常规星宿

        public const int MARRY_RING_STREN = 229; // 情缘指环

        public const int UI_GUIDE_PARTY = 230; // 活动

        /// <summary>
        /// Its case does not open WeaponView right away. It calls WeaponControl.sendInfoGet and
        /// opens the view from the callback.
        /// </summary>
        public const int UI_WEAPON = 231; //圣剑宝库

        public const int UI_WEAPON_FORGE = 232; //锻造

        public const int UI_WEAPON_REFINE = 233; //洗练

        public const int UI_TRUMP_SKILL_UNDERSTAND = 234; //法宝技能悟性

        public const int UI_GUIDE_EXTRACT = 235;//技能拓印

        /// <summary>
        /// Gated by CheckOpenState on this id before GuildTreasuresMainView opens.
        /// </summary>
        public const int UI_GUILD_TREASURE = 236;//

        public const int UI_GUARDSPRITE_STRENG = 237; //守护精灵——炼魂阵

        public const int UI_FISHING = 240;//钓鱼

        public const int UI_SUIT = 238;//套装

        public const int UI_TRUMP_ASSIST = 242;//法宝援护

        public const int UI_SOUL_BOSS = 239;//元神BOSS

        public const int UI_GUILD_SLAY = 241;//公会诛魔

        public const int UI_MEDICINE_PURIFY = 243;//药效净化

        public const int UI_FORGE = 244;//装备打造

        /// <summary>
        /// Like UI_WEAPON, the sweep view is opened from the callback given to requestSweepInfo
        /// rather than immediately.
        /// </summary>
        public const int UI_SWEEP = 246;//副本扫荡

        public const int UI_UPDATE_AVATER = 251;//更新头像

        public const int UI_REWARD_FIND = 245;//找回奖励

        public const int UI_GUARDSPRITE_STAR = 247; //守护精灵——星位

        public const int UI_GUARDSPRITE_SUBLIM = 255; //守护精灵——升华

        /// <summary>
        /// 248 and 249 share a case. Which view opens depends on JobDuelMode.state rather than on
        /// which of the two ids was passed.
        /// </summary>
        public const int UI_JOBDUEL = 248; //多职业对决

        public const int UI_JOBDUEL_BET = 249; //多职业对决竞猜

        public const int UI_JOBDUEL_FINALS = 250; //多职业对决决赛

        /// <summary>
        /// Opens only when SoulStarMode returns at least one equip position. With an empty list the
        /// player sees a localized message instead.
        /// </summary>
        public const int UI_SOUL_STAR = 256; //元神星命

        public const int UI_SOUL_REFINE = 252; //元神洗练

        public const int UI_SOUL_STREN = 253; //元神强化

        public const int UI_SOUL_FUMO = 275; //元神附魔

        public const int UI_SOUL_CARVE = 283; //元神符文雕刻

        public const int UI_KING = 254; //大乱斗

        public const int UI_LOVE_SKILL = 259; //情缘技能

        /// <summary>
        /// Sets AlchemyView's tab to NAV_TRAIN but opens TrainView, not AlchemyView.
        /// </summary>
        public const int UI_EQUIP_TRAIN = 260; //仙器修炼

        public const int UI_MERGE_FRUIT = 257; // 宠物进阶

        public const int UI_DAILY_NOTICE = 258; // 每日头条

        public const int UI_MANOR = 261;//庄园系统

        public const int UI_TRUMP_FIGHT = 262; //元神争夺战

        /// <summary>
        /// Requests the manor gift for the player's current map id instead of opening a view.
        /// </summary>
        public const int UI_MANOR_GIFT = 263; //领取庄园奖励

        public const int UI_MAGIC_LOOP = 264;// 永恒圣印

        public const int UI_EQUIPSETVIEW = 265; //装备集合

        public const int UI_GEM_REFINE = 266; // 宝石炼化

        public const int UI_FIGHT_AWAKE = 267;//战斗觉醒

        public const int UI_CARD = 274; //编年卡

        public const int UI_RUIN = 273; //遗迹守护

        public const int UI_BRAVE_DUEL = 276; //勇者挑战

        public const int UI_GUARDSPRITE_ZHUXIN = 278; //守护精灵——铸心

        /// <summary>
        /// Opens only while StarWarMode.IsStart is true; otherwise an error message is shown.
        /// </summary>
        public const int UI_STAR_WAR = 279; //情缘之战

        public const int UI_PET_SKILL_BOOKS = 280; //宠物技能书

        public const int UI_PET_SKILL_YANXI = 281; //宠物技能演习

        public const int UI_GUILD_RIFT = 284; //公会裂隙

        public const int UI_GUILD_RUSHBOX = 285; //公会急速宝箱挑战

        public const int UI_PET_MOHUA = 286; // 宠物魔化

        public const int UI_PET_PEIYANG = 287; // 宠物培养

        public const int UI_EQUIP_TEMPER = 288; //锻魂

        public const int UI_WING_COHESION = 289; //翅膀凝聚

        public const int UI_WEAPON_EAT = 290; //神兵吞噬，用的神兵的序号

        /// <summary>
        /// 点击指引时，处理打开面板的逻辑
        /// </summary>
        /// <param name="id"></param>
        /// <param name="otherData"></param>
        public static void openByUIGuideID(int id, object otherData = null)
        {
            // 打开之前，优先走NPC所在位置
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)id);

            // A missing record (null) or a start_npc of 0 both mean no NPC step, and the panel is
            // opened straight away.
            if (vo != null && vo.start_npc > 0)
            {
                // In this branch no panel is opened and otherData is not used. The call only
                // starts auto-pathing to the NPC, with false as its second argument.
                AutoRoad.intance.MoveToNpc(vo.start_npc, false);
            }
            else
            {
                // Reached for any id without an NPC route, including ids with no SysGuideLimitVo
                // record at all.
                openByUIGuideID2(id, otherData);
            }
        }

        /// <summary>
        /// Dispatch without the NPC lookup; calling it directly skips the walk-to-NPC step in
        /// openByUIGuideID. Ids with no matching case reach default and do nothing.
        /// </summary>
        public static void openByUIGuideID2(int id, object otherData = null)
        {
            // C# cases cannot fall through, so stacked labels such as 136/137, 156/158, 159/160
            // and 248/249 are the only places where two ids share one body.
            switch (id)
            {
                // Placed first but otherwise an ordinary case; the order of cases has no effect on
                // which one matches.
                case UI_FIGHT_AWAKE:
                    Singleton<FightAwakeView>.Instance.OpenView();
                    break;
                case UI_GUIDE_GOODS:
                    Singleton<GoodsView>.Instance.OpenView();
                    break;
                case UI_GUIDE_EQUIP:
                    // Several AlchemyView cases (2, 52, 54, 124, 126) assign currentClickNavID
                    // before OpenView, so the chosen tab is already set when the view opens.
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MEDICINE://丹药 
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_MLACK_MARKET:
                    Singleton<BlackMarketView>.Instance.Show();
                    break;
                case UI_GUIDE_GEM:
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_Gem;//宝石镶嵌
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                case UI_GUIDE_POLISH:
                    // When GameConfig.IS_BANSHU is true this case exits before setting the tab, so
                    // the polish id opens nothing.
                    if (GameConfig.IS_BANSHU) break;
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_POLISH;//印记抛光
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                case UI_FRIEND:
                    Singleton<FriendView>.Instance.OpenView();//好友
                    break;
                case UI_GUIDE_MARK:
                    Singleton<MarkView>.Instance.OpenView();
                    break;
                case UI_GUIDE_REBORN:
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REBORN;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                #region 宠物相关
                case UI_GUIDE_TRUMP_MAIN:
                    Singleton<TrumpListView>.Instance.SetOpenViewNav(TrumpListViewNav.pet);
                    Singleton<TrumpView>.Instance.OpenView(false);
                    break;
                #endregion
                case UI_GUIDE_GUARD_SHENGZONG:
                    Singleton<GuardMainView>.Instance.OpenView();
                    break;
                case UI_GUIDE_LEVEL_INFO:
                    Singleton<StateLevelMenuView>.Instance.OpenViewStateLevel();
                    break;
                case UI_GUIDE_Guard:
                    Singleton<GuardSpriteNewView>.Instance.OpenView();
                    break;
                case UI_GUIDE_SPIRIT:
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.PrimordialSpirit);
                    break;
                case UI_GUIDE_WING:
                    Singleton<RoleView>.Instance.OpenWing();
                    break;
                case UI_GUIDE_GUILD:
                    // A guildId above 0 means the player is in a guild and gets GuildView. Zero
                    // means no guild and opens GuildJoinView instead.
                    if (MeVo.instance.guildId > 0)
                    {
                        Singleton<GuildView>.Instance.OpenView();
                    }
                    else
                    {
                        Singleton<GuildJoinView>.Instance.OpenView();
                    }
                    break;
                case UI_GUIDE_SKILL_NORMAl:
                    // The three skill cases unbox otherData with a direct (uint) cast, so a caller
                    // must pass a boxed uint. A boxed int, for example, throws
                    // InvalidCastException. Null falls back to 0u.
                    Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Normal, otherData != null ? (uint)otherData : 0u);
                    break;
                case UI_GUIDE_SKILL_PET:
                    Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Pet, otherData != null ? (uint)otherData : 0u);
                    break;
                case UI_GUIDE_SKILL_REFINE:
                    Singleton<SkillNewView>.Instance.OpenView(SkillViewType.Refine, otherData != null ? (uint)otherData : 0u);
                    break;
                case UI_GUIDE_SETTING:
                    Singleton<SystemSettingView>.Instance.OpenView();
                    break;
                case UI_GUIDE_VIP:
                    Singleton<VIPView>.Instance.OpenView(0u);
                    break;
                case UI_GUIDE_SHOP_CONVERSION:
                    //兑换商城
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.ARENA);
                    break;
                case UI_GUIDE_SHOP:
                    Singleton<LuckDrawView>.Instance.OpenView();
                    break;
                case UI_GUIDE_NORMAL_COPY:
                    // Sets NeedGuideMainTask before running the copy, in each of the three
                    // copy-type cases.
                    Singleton<MapMode>.Instance.NeedGuideMainTask = true;
                    // With no otherData the call picks the copy by type. Otherwise otherData is
                    // converted with Convert.ToUInt32, which accepts any convertible number or
                    // string, and passed as a copy id with both flags true.
                    if (null == otherData)
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.Common);
                    else
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(System.Convert.ToUInt32(otherData), true, true);
                    break;
                case UI_GUIDE_ELITE_COPY:
                    Singleton<MapMode>.Instance.NeedGuideMainTask = true;
                    if (null == otherData)
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.Elite);
                    else
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(System.Convert.ToUInt32(otherData), true, true);
                    break;
                case UI_GUIDE_DIFFICULT_COPY:
                    Singleton<MapMode>.Instance.NeedGuideMainTask = true;
                    if (null == otherData)
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.Hard);
                    else
                        Singleton<CopyControl>.Instance.RunAndOpenCopy(System.Convert.ToUInt32(otherData), true, true);
                    break;
                case UI_GUIDE_COPY_DETAILS:
                    // With null otherData this case opens nothing, since no default copy id is
                    // used.
                    if (otherData != null)
                        Singleton<CopyControl>.Instance.OpenCopyDetailsView(System.Convert.ToUInt32(otherData));
                    break;
                case UI_GUIDE_RANK:
                    Singleton<TopListView>.Instance.OpenView();
                    break;
                case UI_GUIDE_RANK_WEEK:
                    // Opens the same TopListView as UI_GUIDE_RANK (14) but through OpenWeekRank.
                    Singleton<TopListView>.Instance.OpenWeekRank();
                    break;
                case UI_GUIDE_LOGIN_AWARD:
                    Singleton<ActivityView>.Instance.OpenView();
                    break;
                case UI_GUIDE_GROW_TASK:
                    Singleton<DailyGoalView>.Instance.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_GROW_GOAL;
                    Singleton<DailyGoalView>.Instance.OpenView();
                    break;
                case UI_GUIDE_SIGN:
                    Singleton<LoginAwardView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MAIL:
                    Singleton<MailView>.Instance.OpenView();
                    break;
                case UI_GUIDE_WELFARE_MORE:
                    break;
                case UI_GUIDE_DAILY_WELFARE:
                    Singleton<DailyGoalView>.Instance.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL;
                    Singleton<DailyGoalView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ARENA:
                    Singleton<ArenaView>.Instance.OpenArenaMainView();
                    break;
                case UI_GUIDE_PVPDUEL:
                    Singleton<PVPDuelView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU:
                    Singleton<ZiFuView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU_ATTACK:
                    Singleton<ZiFuView>.Instance.OpenView();
                    Singleton<ZiFuAttackView>.Instance.OpenView();
                    break;
                case UI_GUIDE_ZIFU_LOG:
                    Singleton<ZiFuLogView>.Instance.OpenView();
                    break;
                case UI_GUIDE_CLIMB_TOWER:
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                    break;
                case UI_GUIDE_ADVENTURE:
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                case UI_GUIDE_EXPLORATION:
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
                case UI_GUIDE_GOLD_BOX:
                    // Routes through CommonMode.OpenPanel with UI_FAST_BUY instead of opening a
                    // view by singleton.
                    Singleton<CommonMode>.Instance.OpenPanel(UI_FAST_BUY);
                    break;
                case UI_GUIDE_FABAO_EXP:
                    Singleton<TrumpExpView>.Instance.OpenView();
                    break;
                case UI_GUIDE_DIALY_ACTIVITY:
                    // Reuses the main-screen button handlers by invoking them with a null
                    // argument, here and for the energy button below.
                    Singleton<MainTopRightView>.Instance.ActivityOnClick(null);
                    break;
                case UI_GUIDE_BUY_ENERGY:
                    Singleton<MainTopLeftView>.Instance.AddVigourBtnClick(null);
                    break;
                case UI_GUIDE_WUXINGSHILIAN:
                    Singleton<FiveRefineView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MEDICINE_1:
                    Singleton<MedicineView>.Instance.setSelectedType(0);//点化
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_2:
                    Singleton<MedicineView>.Instance.setSelectedType(1);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_3:
                    Singleton<MedicineView>.Instance.setSelectedType(2);//培元
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_4:
                    Singleton<MedicineView>.Instance.setSelectedType(3);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_5:
                    Singleton<MedicineView>.Instance.setSelectedType(4);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_6:
                    Singleton<MedicineView>.Instance.setSelectedType(5);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_MEDICINE_7:
                    Singleton<MedicineView>.Instance.setSelectedType(6);
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
                    break;
                case UI_GUIDE_CHONZHI:
                    // The recharge (41) and first-recharge (43) ids open the same MallMainView
                    // with different OpenType values.
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                    break;
                case UI_GUIDE_SHANGCHENG_ITEM:
                    // The item and limited-time mall ids pass StoreType.ARENA alongside their
                    // OpenType, just as the conversion ids do.
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.ARENA);
                    break;
                case UI_GUIDE_SHANGCHENG_LIMIT:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.ARENA);
                    break;
                case UI_GUIDE_SHOUCHONG:
                    Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.FirstPay);
                    break;
                case UI_GUIDE_TOUZIJIHUA:
                    Singleton<InvestPlanMainView>.Instance.OpenView(InvestPlanMainView.OpenType.ZSWJX);
                    break;
                case UI_GUIDE_WORLDBOSS:
                    Singleton<BossView>.Instance.OpenView();
                    break;
                case UI_GUIDE_EXPERIENCE:
                    Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
                    break;
                case UI_GUIDE_TEAMCOPY:
                    // Calls TeamCopyMode.EnterSceneOk before opening TeamCopyView.
                    Singleton<TeamCopyMode>.Instance.EnterSceneOk();
                    Singleton<TeamCopyView>.Instance.OpenView();
                    break;
                case UI_GUIDE_TianGong:
                    break;
                case UI_GUIDE_POWER:
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Power);
                    break;
                case UI_GUIDE_GUILD_SKILL:
                    Singleton<GuildSkillView>.Instance.OpenView();
                    break;
                case UI_GUIDE_GUILD_BOSS:
                    Singleton<GuildBossView>.Instance.OpenView();
                    break;
                case UI_GUIDE_GUILD_BATTLE:
                    // When the player can join, the promotion view is checked before the
                    // pre-battle view. If neither flag is set, nothing opens. A player who cannot
                    // join always gets the rank view.
                    if (Singleton<GuildBattleMode>.Instance.CanJoin)
                    {
                        if (GuildBattleMode.IsPromotionStart)
                        {
                            Singleton<GuildBattlePromotionView>.Instance.OpenView();
                        }
                        else if (GuildBattleMode.IsOnGuildBattle)
                        {
                            Singleton<GuildPreBattleView>.Instance.OpenView();
                        }
                    }
                    else
                    {
                        Singleton<GuildBattleRankView>.Instance.OpenView();
                    }
                    break;
                case UI_GUIDE_REDPACKET:
                    Singleton<RedPacketView>.Instance.OpenView();
                    break;
                case UI_GUIDE_BOSSRANDOM:
                    Singleton<BossRandomView>.Instance.OpenView();
                    break;
                case UI_GUIDE_CHAT_LABA:
                    Singleton<ChatView>.Instance.OpenLabaChatView();
                    break;
                case UI_GUIDE_NPCSHOP:
                    Singleton<NPCShopView>.Instance.OpenView();
                    break;
                case UI_GUIDE_CHANGENAME:
                    Singleton<ChangeNameControl>.Instance.OpenChangeMeNameView();
                    break;
                case UI_GUIDE_ACT_EXCHANGE:
                    Singleton<ActExchangeView>.Instance.OpenView();
                    break;
                case UI_GUIDE_DALUANDOU:
                    Singleton<PVPLuanDouView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MARRY_ORDERROOM:
                    Singleton<MarryOrderRoomView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MARRY_READY:
                    // This id is handled by MarryMode.OnMarryWeddingClick, not by opening a view
                    // here.
                    Singleton<MarryMode>.Instance.OnMarryWeddingClick();
                    break;
                case UI_GUIDE_MARRY_SHOW_WEDDING:
                    Singleton<MarryWeddingsView>.Instance.OpenView();
                    break;
                case UI_SPRINKLECANDY:
                    Singleton<MarryControl>.Instance.SprinkleCandy();
                    break;
                case UI_GUIDE_MARRY_PROPOSE:
                    // Opens LoveView on its Marry type with a fixed tuple literal as its second
                    // argument; otherData is not used.
                    Singleton<LoveView>.Instance.OpenView(LoveViewType.Marry, new Tuple<byte, string, ulong, byte>(1, null, 0ul, 0));
                    break;
                case UI_GUIDE_RECYCLEGOODS:
                    Singleton<RecycleShopView>.Instance.OpenView();
                    break;
                case UI_GUIDE_REFINE:
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_REFINE;
                    Singleton<AlchemyView>.Instance.OpenView();
                    break;
                case UI_GUIDE_MOUNT:
                    Singleton<MountView>.Instance.OpenView();
                    break;
                case UI_SHEN_MO_DIAN:
                    Singleton<ShenMoDianView>.Instance.OpenView();
                    break;
                case UI_KING_WAR:
                    Singleton<KingWarView>.Instance.OpenView();
                    break;
                #region 核装
                case UI_GUIDE_IDENTIFY:
                    // The true argument is passed along with the id to the open-state check. The
                    // identify view only opens when the check returns true.
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUIDE_IDENTIFY, true))
                    {
                        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, 0u);
                    }
                    break;
                case UI_GUIDE_IDENTIFY_AGAIN:
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUIDE_IDENTIFY_AGAIN, true))
                    {
                        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.again, 0u);
                    }
                    break;
                case UI_GUIDE_IDENTIFY_HOLY:
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUIDE_IDENTIFY_HOLY, true))
                    {
                        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.holy, 0u);
                    }
                    break;
                case UI_Equip_ZhuanXi:
                    if (OpenLevelLimitManager.CheckOpenState(UI_Equip_ZhuanXi, true))
                    {
                        Singleton<IdentifyMainView>.Instance.currentClickNavID = IdentifyMainView.NAVIGATION_TYPE.NAV_ZHUANXI;
                        Singleton<IdentifyMainView>.Instance.OpenView();
                    }
                    break;
                case UI_Equip_ZhuanZhi:
                    // Unlike ZhuanXi just above, this id sets the tab and opens IdentifyMainView
                    // with no CheckOpenState call.
                    Singleton<IdentifyMainView>.Instance.currentClickNavID = IdentifyMainView.NAVIGATION_TYPE.NAV_ZHUANZHI;
                    Singleton<IdentifyMainView>.Instance.OpenView();
                    break;
                #endregion
                case UI_CLOSET_HUANHUA:
                    Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
                    break;
                case UI_CLOSET_QIANGHUA:
                    Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.qianghua);
                    break;
                case UI_GUIDE_STRONGER:
                    Singleton<IWantStrongView>.Instance.OpenView();
                    break;
                case UI_GUILD_QIFU:
                    Singleton<GuildQifuView>.Instance.OpenView();
                    break;
                case UI_SILK_ROAD: // 丝路商队
                    // WaitingView is opened before SilkRoadControl.GetInfo is requested for the
                    // player's own id with 1; this case never opens the silk road view directly.
                    Singleton<WaitingView>.Instance.OpenView();
                    Singleton<SilkRoadControl>.Instance.GetInfo(MeVo.instance.Id, 1);
                    break;
                case UI_SHOP: // 积分商城
                    Singleton<ShopView>.Instance.OpenView();
                    break;
                case UI_DAILY_DUNGEON_EXP:
                case UI_DAILY_DUNGEON_GOLD:
                    // The raw id is cast to uint and passed on, so the view receives 136 or 137
                    // depending on which label matched.
                    Singleton<DailyDungeonEnterView>.Instance.Open((uint)id);
                    break;
                case UI_GUILD_CONSTELLATION:
                    Singleton<ConstellationView>.Instance.OpenCommonView();
                    break;
                case UI_GUILD_CONSTELLATION_HOLY:
                    Singleton<ConstellationView>.Instance.OpenHolyView();
                    break;
                case UI_STAR_MAZE_CHALLENGE:
                case UI_STAR_MAZE_CHALLENGE_MMO:
                    Singleton<StarMazeControl>.Instance.ReqStarMazeEnter();
                    break;
                case UI_STAR_MAZE_EXCHANGE:
                    Singleton<StarExchangeView>.Instance.OpenView();
                    break;
                case UI_TIAO_ZHAN_NPC:
                case UI_TIAO_ZHAN_NPC_HELP:
                    // otherData must be a TaskVo here, because its TaskId is read right away.
                    TaskVo taskData = (TaskVo)otherData;
                    // The last argument is true only when the matched label was
                    // UI_TIAO_ZHAN_NPC_HELP.
                    Singleton<MapMode>.Instance.FightNpc(MeVo.instance.Id, taskData.TaskId, id == UI_TIAO_ZHAN_NPC_HELP);
                    break;
                case UI_GODNESS_LIGHT:
                    Singleton<GoddessLightView>.Instance.OpenView();//圣光赐福
                    break;
                case UI_PARTED_LOVE: // 玩家和好友分手
                    Singleton<LoveMode>.Instance.SayGoodsBye();
                    break;
                case UI_TASKVIEW_TAKEN: //任务界面
                    Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.taken);
                    break;
                case UI_TASKVIEW_CAN_TAKE: //任务界面
                    Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.canTake);
                    break;
                case UI_GUIDE_WILDBOSS:
                    Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.WILDBOSS);
                    break;
                case UI_RESOURCE_FIGHT: // 资源占领
                    // Both resource-fight entries (171 and 174) only call control methods, so
                    // whatever view appears is not opened by this switch.
                    Singleton<ResourceFightControl>.Instance.GetInfo();
                    break;
                case UI_RESOURCE_DOMAIN: // 资源争夺
                    Singleton<ResourceDomainView>.Instance.OpenView(true);
                    break;
                case UI_TREASURE_ROB: // 宝冢夺宝
                    Singleton<ResourceFightControl>.Instance.GetTreasureRobInfo();
                    break;
                case UI_CRYSTAL: // 晶钻
                    Singleton<CrystalView>.Instance.OpenView();
                    break;
                case UI_WINGGETVIEW_FASHION: // 时装
                    Singleton<WingGetView>.Instance.OpenView(GoodsSendType.fashion);
                    break;
                case UI_WAREHOUSE: // 密藏
                    Singleton<WarehouseView>.Instance.OpenView();
                    break;
                case UI_FAME: // 声望
                    Singleton<RoleView>.Instance.OpenFame();
                    break;
                case UI_PVPPK://PVP用户界面
                    Singleton<PVPPKMode>.Instance.OpenView();
                    break;
                case UI_SOUL: // 元神之戒
                    Singleton<RoleView>.Instance.OpenSoul();
                    break;
                case UI_CONVOY: // 英雄宝藏
                    Singleton<ConvoyView>.Instance.OpenView();
                    break;
                case UI_BOSSBOOK://神魔讨伐
                    Singleton<BossBookView>.Instance.OpenView();
                    break;
                case UI_Contract://定仙契
                    Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Contract);
                    break;
                case UI_REDTOWER://仙界之眼
                    Singleton<RedTowerView>.Instance.OpenView();
                    break;
                case UI_CROSSBOSS:
                    Singleton<CrossBossView>.Instance.OpenView();//跨服boss
                    break;
                case UI_RED_PACKET_REPLAY_ENTER:
                    Singleton<RedPacketReplayEnterView>.Instance.OpenView();
                    break;
                case UI_XYLP:
                    Singleton<GiftLuckyRouletteView>.Instance.OpenView();
                    break;
                case UI_PAIMAI_XY:
                    // Passes a fixed 3 to AuctionView.OpenView.
                    Singleton<AuctionView>.Instance.OpenView(3);
                    break;
                case UI_SHOP_JJC:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.ARENA);
                    break;
                case UI_SHOP_HY:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.COLLECT);
                    break;
                case UI_SHOP_CTD:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.VIP_WAR);
                    break;
                case UI_SHOP_RY:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.MARRY);
                    break;
                case UI_SHOP_MJ:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.STAR_MAZE);
                    break;
                case UI_SHOP_JZ:
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, StoreShopConst.StoreType.GUIILD_DONATE);
                    break;
                case UI_GUILD_ANIMAL:// 贪吃鬼
                    Singleton<GuildAnimalView>.Instance.OpenView();
                    break;
                case UI_GUILD_GIFT_BOX: // 公会礼包
                    Singleton<GuildGiftView>.Instance.OpenView();
                    break;
                case UI_GUILD_SALARY:  // 公会年薪
                    Singleton<GuildSalaryView>.Instance.OpenView();
                    break;
                case UI_GUILD_DEPOT:  // 公会仓库
                    Singleton<GuildDepotView>.Instance.OpenView();
                    break;
                case UI_SKY_DROP_ITEM: // 天降物资
                    // The sky-drop view opens only while ResourceFightMode.IsSkyDropItemOpen is
                    // true.
                    if (Singleton<ResourceFightMode>.Instance.IsSkyDropItemOpen)
                    {
                        // The callback passed to TreasureRobView asks MapMode to change to scene
                        // 10000u with the remaining arguments fixed.
                        Singleton<TreasureRobView>.Instance.OpenView(UI_SKY_DROP_ITEM, () =>
                        {
                            Singleton<MapMode>.Instance.changeScene(10000u, true, 0f, 0f, 0u, null);
                        });
                    }
                    else
                    {
                        // Shown as a NORMAL message when the event is not open; the text comes
                        // from LanguageManager by key.
                        MessageManager.Show(LanguageManager.GetWord("UIGuideConst_200"), MessageManager.ShowType.NORMAL);
                    }
                    break;
                case UI_GUIDE_MPAK: // 多倍PK
                    Singleton<MPAutomaticKillView>.Instance.OpenView();
                    break;
                case UI_GUIDE_CROSS_TEAM_DUEL: // 五人组队跨服
                    Singleton<CrossTeamDuelView>.Instance.OpenView();
                    break;
                case UI_SURVIVE_COPY: // 修仙生存
                    Singleton<SurviveDungeonEnterView>.Instance.OpenView();
                    break;
                case UI_WING_AWAKEN: // 翅膀觉醒
                    Singleton<WingView>.Instance.OpenView(WingViewType.Awaken);
                    break;
                case UI_GUIDE_ACHIEVEMENT: // 成就
                    Singleton<AchievementView>.Instance.OpenView();
                    break;
                case UI_GUIDE_RING: // 指环装备
                    Singleton<MarryRingStrengthView>.Instance.OpenView();
                    break;
                case UI_GUIDE_PARTY: // 活动
                    Singleton<PartyView>.Instance.OpenView();
                    break;
                case UI_WEAPON://圣剑宝库
                    // The view is opened inside the callback given to sendInfoGet, so it appears
                    // only if and when that callback runs.
                    Singleton<WeaponControl>.Instance.sendInfoGet(() =>
                    {
                        Singleton<WeaponView>.Instance.OpenView();
                    });
                    break;
                case UI_GUILD_TREASURE://公会宝库
                    // The same open-state check used by the identify cases, applied to the guild
                    // treasure id.
                    if (OpenLevelLimitManager.CheckOpenState(UI_GUILD_TREASURE, true))
                    {
                        Singleton<GuildTreasuresMainView>.Instance.OpenView();
                    }
                    break;
                case UI_SOUL_BOSS:
                    Singleton<SoulBossView>.Instance.OpenView();
                    break;
                case UI_GUILD_SLAY:
                    Singleton<GuildSlayView>.Instance.OpenView();
                    break;
                case UI_MEDICINE_PURIFY: // 药效净化
                    Singleton<MedicinePurifyView>.Instance.OpenView(0);
                    break;
                case UI_SWEEP:  //副本扫荡
                    // Same pattern as the weapon case: SweepView is opened from the
                    // requestSweepInfo callback.
                    Singleton<SweepControl>.Instance.requestSweepInfo(() =>
                    {
                        Singleton<SweepView>.Instance.OpenView();
                    });
                    break;
                case UI_JOBDUEL:
                case UI_JOBDUEL_BET:
                    // Any state after POPULARITY opens the bet view. POPULARITY or earlier opens
                    // the main duel view, whichever of the two ids was passed.
                    if (Singleton<JobDuelMode>.Instance.state > JobDuelState.POPULARITY)
                    {
                        Singleton<JobDuelBetView>.Instance.OpenView();
                    }
                    else
                    {
                        Singleton<JobDuelView>.Instance.OpenView();
                    }
                    break;
                case UI_JOBDUEL_FINALS:
                    Singleton<JobDueFinalsView>.Instance.OpenView();
                    break;
                case UI_KING:
                    Singleton<KingView>.Instance.OpenView();
                    break;
                case UI_SOUL_STAR:
                    // An empty position list means nothing to show, so the player gets a message
                    // and the view stays closed.
                    System.Collections.Generic.List<PCustomDataType.PEquipPos> posList = Singleton<SoulStarMode>.Instance.getEquipPos();
                    if (posList.Count == 0)
                    {
                        MessageManager.Show(LanguageManager.GetWord("UIGuideConst_100"), MessageManager.ShowType.NORMAL);
                        // Returns instead of breaking. Since nothing follows the switch, the
                        // effect is the same as break.
                        return;
                    }
                    Singleton<SoulStarView>.Instance.OpenView();
                    break;
                case UI_CARD:
                    Singleton<CardView>.Instance.OpenView();
                    break;
                case UI_DAILY_NOTICE:
                    Singleton<DailyNoticeView>.Instance.OpenView();
                    break;
                case UI_EQUIP_TRAIN:
                    // The AlchemyView tab is set to NAV_TRAIN even though the view opened is
                    // TrainView.
                    Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_TRAIN;
                    Singleton<TrainView>.Instance.OpenView();
                    break;
                case UI_MANOR:
                    Singleton<ManorView>.Instance.OpenView();
                    break;
                case UI_MANOR_GIFT:
                    // The gift request uses the player's current mapId as its argument.
                    Singleton<ManorControl>.Instance.GetGift(MeVo.instance.mapId);
                    break;
                case UI_MAGIC_LOOP:
                    Singleton<MagicLoopView>.Instance.OpenView();
                    break;
                case UI_EQUIPSETVIEW:
                    Singleton<EquipSetView>.Instance.OpenView();
                    break;
                case UI_GEM_REFINE:
                    Singleton<GemRefineView>.Instance.OpenView();
                    break;
                case UI_RUIN:
                    Singleton<RuinView>.Instance.OpenView();
                    break;
                case UI_BRAVE_DUEL:
                    Singleton<BraveDuelView>.Instance.OpenView();
                    break;
                case UI_STAR_WAR:
                    // When the star war is not started, ShowError is used rather than the NORMAL
                    // message type used by the other notices in this method.
                    if (Singleton<StarWarMode>.Instance.IsStart)
                    {
                        Singleton<StarWarView>.Instance.OpenView();
                    }
                    else
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("UIGuideConst_300"));
                    }
                    break;
                case UI_GUILD_RIFT:
                    Singleton<GuildRiftView>.Instance.OpenView();
                    break;
                case UI_GUILD_RUSHBOX:
                    Singleton<IndianaCrazeView>.Instance.OpenView();
                    break;
                case UI_PET_MOHUA:
                    Singleton<TrumpMuHuaView>.Instance.OpenView();
                    break;
                // Every id without a case lands here and nothing happens: for example 49, 76 to
                // 83, 998 and 999, and the shared values 225 and 235.
                default:
                    break;
            }
        }
    }
}
