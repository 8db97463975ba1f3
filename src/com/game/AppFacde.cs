/*
 * Brings up the game's feature controllers in two stages through one shared AppFacde object. Init
 * touches a long list of Singleton controls through their Instance property. InitAfterIntoScene
 * touches a second list, then sends the opening data requests for role, goods, activities, mall
 * and other features, and outside debug builds reports the current role to the platform SDK and
 * analytics. ReConnect repeats only the PVP room list request. AppFacde keeps no state of its own,
 * so only the order of these calls links them; shared data lives in MeVo, LoginMode and the
 * singletons.
 */
using com.game.module.test;
using com.game.module.Achievement;
using com.game.module.ChangeName;
using com.game.module.Constellation;
using com.game.module.DailyGoal;
using com.game.module.GiftLuckyRoulette;
using com.game.module.GuildSlay;
using com.game.module.GuildTreasures;
using com.game.module.GuardSprite;
using com.game.module.InvestPlan;
using com.game.module.LoginAward;
using com.game.module.Mail;
using com.game.module.Manor;
using com.game.module.map;
using com.game.module.MedicinePurify;
using com.game.module.Party;
using com.game.module.PVPPK;
using com.game.module.ResourceDomain;
using com.game.module.ResourceFight;
using com.game.module.StarMaze;
using com.game.module.StarWar;
using com.game.module.tiangong;
using com.game.module.FightAwake;
using com.game.module.JobDuel;
using com.game.module.Mall;
using com.game.module.ShenMoDian;
using com.game.module.PVPLd;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using com.game.module.BraveDuel;
using Com.Game.Module.Boss;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Closet;
using Com.Game.Module.Exploration;
using Com.Game.Module.GoldBox;
using Com.Game.Module.GoldHit;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.Guild;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.LuckWand;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.RewardFind;
using Com.Game.Module.Soul;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Treasure;
using Com.Game.Module.Trump;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.Copy;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using Com.Game.Module.Equip;
using Com.Game.Module.Activity;
using Com.Game.Module.Buff;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.GoodsSend;
using Com.Game.Module.GemRefine;
using Com.Game.Module.TrumpFight;
using Com.Game.Module.Friend;
using Com.Game.Module.Exchange;
using Com.Game.Module.MPAutomaticKill;
using Com.Game.Module.Medal;
using com.game.module.Store;
using com.game.module.WildBoss;
using com.game.module.Contract;
using com.game.module.Baby;
using com.game.module.Warehouse;
using com.game.module.marry;
using com.game.module.PrimordialSpirit;
using Com.Game.Module.TopList;
using com.game.module.Experience;
using com.game.module.Meditation;
using com.game.module.CrossBoss;
using Assets.Plugins.TalkDataAPI;
using game.module.Alchemy.Reborn;
using com.game.module.RedPacketReplay;
using com.game.module.Quiz;
using com.game.module.CrossTeamDuel;
using com.game.module.Ruin;
using com.game.module.Alchemy.Medicine;
using Assets.Scripts.com.game.module.BossBook;
using Com.Game.Module.SummonBoss;
using Assets.Scripts.com.game.module.KingWar;
using Assets.Scripts.com.game.module.Equip.MarryRing;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Alchemy.Temper;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.StateLevel;
using Assets.Scripts.com.game.module.RedPacket;
using Assets.Scripts.com.game.module.RedTower;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.GodnessLight;
using Assets.Scripts.com.game.module.WaBao;
using Assets.Scripts.com.game.module.Divination;
using Assets.Scripts.com.game.module.RecycleShop;
using Assets.Scripts.com.game.module.Role.Fame;
using Assets.Scripts.com.game.module.Convoy;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.Weapon;
using Assets.Scripts.com.game.module.MagicLoop;
using Assets.Scripts.com.game.module.ZiFu;
using Assets.Scripts.com.game.module.King;
using Assets.Scripts.com.game.module.IndianaCraze;
using com.game.module.GuildBattle;
using Com.Game.Module.FiveRefine;
using MySDKManager = com.game.Main.MySDKManager;
using com.game.start;
using com.game.module.Task;
using com.game.module.login;

namespace com.game
{
	/// <summary>
	/// Has no fields besides the static instance, so every method works only through Singleton
	/// controls, MeVo, LoginMode and the SDK wrappers.
	/// </summary>
	public class AppFacde
	{
		/// <summary>
		/// Created when the class is first used. The constructor is public, so other AppFacde
		/// objects can be made, but with no per-object state they behave exactly like this one.
		/// </summary>
		public readonly static AppFacde instance = new AppFacde();
		
		public AppFacde()
		{
			
		}

		/// <summary>
		/// Only reads Instance on each listed control, in the order written, and sends no requests.
		/// If one control's setup relies on another already being touched, moving these lines can
		/// change what is ready when.
		/// </summary>
		public void Init()
		{
			// The ToString result is thrown away, so the line's only effect comes from reading
			// Singleton<MapControl>.Instance; every line below follows the same pattern.
			Singleton<MapControl>.Instance.ToString();
			Singleton<LoginControl>.Instance.ToString();
			Singleton<GoodsControl>.Instance.ToString();
			Singleton<WarehouseControl>.Instance.ToString();
			Singleton<RoleControl>.Instance.ToString();
			Singleton<EquipSetControl>.Instance.ToString();
			Singleton<FightAwakeControl>.Instance.ToString();
			Singleton<Equip1Control>.Instance.ToString();
			Singleton<AwardControl>.Instance.ToString();
			Singleton<ChatControl>.Instance.ToString();
			Singleton<MailControl>.Instance.ToString();
			Singleton<StoreControl>.Instance.ToString();
			Singleton<SystemSettingControl>.Instance.ToString();
			Singleton<ArenaControl>.Instance.ToString();
			Singleton<BossControl>.Instance.ToString();
			Singleton<GoldBoxControl>.Instance.ToString();
			Singleton<GoldHitControl>.Instance.ToString();
			Singleton<LuckWandControl>.Instance.ToString();
			Singleton<TreasureControl>.Instance.ToString();
			Singleton<ActivityControl>.Instance.ToString();
			Singleton<GuildControl>.Instance.ToString();
			Singleton<VIPControl>.Instance.ToString();
			Singleton<LuckDrawControl>.Instance.ToString();
			Singleton<BuffControl>.Instance.ToString();
			Singleton<ClimbTowerControl>.Instance.ToString();
			Singleton<PVPDuelControl>.Instance.ToString();
			Singleton<AdventureControl>.Instance.ToString();
			Singleton<TrumpChoiceControl>.Instance.ToString();
			Singleton<GuardControl>.Instance.ToString();
			Singleton<DailyGoalControl>.Instance.ToString();
			Singleton<LoginAwardControl>.Instance.ToString();
			Singleton<RankControl>.Instance.ToString();
			Singleton<QuizControl>.Instance.ToString();
			Singleton<GuildBossControl>.Instance.ToString();
			Singleton<BossRandomControl>.Instance.ToString();
			Singleton<FiveRefineControl>.Instance.ToString();
			Singleton<TianGongControl>.Instance.ToString();
			Singleton<GiftLuckyRouletteControl>.Instance.ToString();
			Singleton<TeamCopyControl>.Instance.ToString();
			Singleton<WingControl>.Instance.ToString();
			Singleton<RuneControl>.Instance.ToString();
			Singleton<FlowerControl>.Instance.ToString();
			Singleton<TrumpControl>.Instance.ToString();
			Singleton<LingBaoGroupControl>.Instance.ToString();
			Singleton<RedPacketControl>.Instance.ToString();
			Singleton<GuildBattleControl>.Instance.ToString();
			Singleton<ExplorationControl>.Instance.ToString();
			Singleton<ChangeNameControl>.Instance.ToString();
			// MarkControl is touched here, and InitAfterIntoScene later calls request13 on it
			// through the same Singleton accessor.
			Singleton<MarkControl>.Instance.ToString();
			Singleton<TrumpMarkControl>.Instance.ToString();
			Singleton<GuardSpriteControl>.Instance.ToString();
			Singleton<GuildTreasureControl>.Instance.ToString();
			Singleton<GuildSlayControl>.Instance.ToString();
			// TaskControl is touched again in InitAfterIntoScene, so removing it here leaves it
			// touched only at that later point.
			Singleton<TaskControl>.Instance.ToString();
			Singleton<RecycleShopControl>.Instance.ToString();
			Singleton<ExperienceControl>.Instance.ToString();
			Singleton<KingWarControl>.Instance.ToString();
			Singleton<JobDuelControl>.Instance.ToString();
			Singleton<ClosetControl>.Instance.ToString();
			Singleton<MallControl>.Instance.ToString();
			Singleton<DiggerControl>.Instance.ToString();
			Singleton<ConstellationControl>.Instance.ToString();
			Singleton<LoveControl>.Instance.ToString();
			Singleton<StarMazeControl>.Instance.ToString();
			Singleton<GoodsSendControl>.Instance.ToString();
			Singleton<LoveMissionControl>.Instance.ToString();
			Singleton<MarryRingControl>.Instance.ToString();
			Singleton<ResourceFightControl>.Instance.ToString();
			Singleton<MeditationControl>.Instance.ToString();
			Singleton<PVPPKControl>.Instance.ToString();
			Singleton<FameControl>.Instance.ToString();
			Singleton<EquipZhuanXiControl>.Instance.ToString();
			Singleton<SoulControl>.Instance.ToString();
			Singleton<RedTowerControl>.Instance.ToString();
			Singleton<ResourceDomainControl>.Instance.ToString();
			Singleton<CrossBossControl>.Instance.ToString();
			Singleton<RedPacketReplayControl>.Instance.ToString();
			Singleton<InvestPlanControl>.Instance.ToString();
			Singleton<SilkRoadControl>.Instance.ToString();
			Singleton<MedicineControl>.Instance.ToString();
			Singleton<AchievementControl>.Instance.ToString();
			Singleton<PartyControl>.Instance.ToString();
			Singleton<BraveDuelControl>.Instance.ToString();
			Singleton<StarWarControl>.Instance.ToString();
			Singleton<WeaponControl>.Instance.ToString();
			Singleton<MedicinePurifyControl>.Instance.ToString();
			Singleton<RewardFindControl>.Instance.ToString();
			Singleton<KingControl>.Instance.ToString();
			Singleton<MagicLoopControl>.Instance.ToString();
			Singleton<ManorControl>.Instance.ToString();
			Singleton<GemRefineControl>.Instance.ToString();
			Singleton<TrumpFightControl>.Instance.ToString();
			// Last control in the first stage; a new feature control that must exist before
			// entering a scene would be added to this list.
			Singleton<IndianaCrazeControl>.Instance.ToString();
		}
		
		/// <summary>
		/// Runs in three parts: data requests that open the method, a block that only touches more
		/// controls, then a long run of requests. It finishes with SDK and analytics reporting,
		/// which only non-debug builds run, and a mid-info commit that every build runs.
		/// </summary>
		public void InitAfterIntoScene()
		{
			// The friend window's first open only sets up its emoticons and closes again.
			Singleton<FriendView>.Instance.InitEmotions();
			//初始化炼体信息
			Singleton<FightAwakeControl>.Instance.GetInfo();
			//先查一次装备格子数
			Singleton<RoleMode>.Instance.SGetEquipPosList();
			//获取已装备物品
			Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
			//请求刷新仓库信息
			Singleton<GoodsControl>.Instance.RequestGoodsInfo(3);
			//请求勇者试炼信息
			Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo();
			// From here to the blank lines, each call only reads Instance, as in Init; none of
			// these lines sends a request by itself.
			Singleton<CopyControl>.Instance.ToString();
			Singleton<TaskControl>.Instance.ToString();
			Singleton<SkillControl>.Instance.ToString();
			Singleton<FriendControl>.Instance.ToString();
			Singleton<ExchangeControl>.Instance.ToString();
			Singleton<PolishControl>.Instance.ToString();
			Singleton<ShenMoDianControl>.Instance.ToString();
			Singleton<PVPLuanDouControl>.Instance.ToString();
			Singleton<PowerControl>.Instance.ToString();
			Singleton<PrimordialSpiritControl>.Instance.ToString();
			Singleton<ZiFuControl>.Instance.ToString();
			Singleton<MarryControl>.Instance.ToString();
			Singleton<CollectControl>.Instance.ToString();
			Singleton<MountControl>.Instance.ToString();
			Singleton<RebornControl>.Instance.ToString();
			Singleton<DailyDungeonControl>.Instance.ToString();
			Singleton<GoddessLightControl>.Instance.ToString();
			Singleton<WildBossControl>.Instance.ToString();
			Singleton<ConvoyControl>.Instance.ToString();
			// The control is named with its full namespace because no using directive covers
			// GuildRift.
			Singleton<Assets.Scripts.com.game.module.GuildRift.GuildRiftControl>.Instance.ToString();
			Singleton<BossBookControl>.Instance.ToString();
			Singleton<ContractControl>.Instance.ToString();
			Singleton<MPAutomaticKillControl>.Instance.ToString();
			
			
			// Request phase begins; Mark, Refine, Medal, Buff and StateLevel data is asked for
			// with fixed arguments, here 0u for request13.
			Singleton<MarkControl>.Instance.request13(0u);
			Singleton<RefineControl>.Instance.GetAddRateList();
			// TemperControl sits among the requests but is only touched, not asked for data.
			Singleton<TemperControl>.Instance.ToString();
			Singleton<MedalControl>.Instance.RequestMedalInfo();
			Singleton<BuffControl>.Instance.RequestBuffList();
			Singleton<StateLevelControl>.Instance.requestLevelInfo();
			// ActivityMode gets five kinds of request in a row: online gift, test mode, level
			// gift, power gift, then two separate announcement queries.
			Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
			Singleton<ActivityMode>.Instance.QueryTestMode();
			Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
			Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
			// Announcements are fetched once with 1 and once with 2, and both calls are needed to
			// cover both kinds.
			Singleton<ActivityMode>.Instance.ApplyGetGongGao(1);
			Singleton<ActivityMode>.Instance.ApplyGetGongGao(2);
			Singleton<MallControl>.Instance.RequestFirstPayInfo();
			// Three separate InvestPlanControl requests go out back to back: plan info, activities
			// info and the info fetched by RequestHaoliInfo.
			Singleton<InvestPlanControl>.Instance.RequestInvestPlanInfo();
			Singleton<InvestPlanControl>.Instance.RequestActivitiesInfo();
			Singleton<InvestPlanControl>.Instance.RequestHaoliInfo();
			Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
			Singleton<TrumpControl>.Instance.SendRequestTrumpPoint();
			
			
			// Asks for closet data with ClosetDataType.all rather than one category.
			Singleton<ClosetControl>.Instance.request1(ClosetDataType.all);
			Singleton<MountControl>.Instance.GetMountInfo();
			Singleton<GoodsSendControl>.Instance.request3();
			// Called on BossBookMode, not on BossBookControl, which was only touched above.
			Singleton<BossBookMode>.Instance.request87_1();
			
			Singleton<ContractControl>.Instance.ReqContractInfo();
			Singleton<MailMode>.Instance.GetGongGaoInfo();
			// CrossTeamDuelControl and RuinControl are touched here, after the requests above,
			// rather than in the earlier touch-only block.
			Singleton<CrossTeamDuelControl>.Instance.ToString();
			Singleton<RuinControl>.Instance.ToString();
			Singleton<DailyGoalMode>.Instance.GetInfoFromSever();
			Singleton<DailyGoalMode>.Instance.GetGrowInfoFromSever();
			// The mall limit list is requested once per Mall_TotalType: limit, moon, week and
			// limitGift, each with true as the second argument. A new limit type needs its own
			// call here.
			Singleton<MallMode>.Instance.ApplyLimitInfo(Mall_TotalType.limit, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(Mall_TotalType.moon, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(Mall_TotalType.week, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(Mall_TotalType.limitGift, true);
			Singleton<MallMode>.Instance.ApplyGoodsCode();
			Singleton<LoveControl>.Instance.RequestCallCount();
			Singleton<LoveControl>.Instance.RequestLoveRewardInfo();
			Singleton<BabyControl>.Instance.GetBabyInfo();
			Singleton<DivinationControl>.Instance.request_79_1();
			Singleton<LoveMissionControl>.Instance.GetLoveTaskInfo();
			// Requests PVPPK room info on entry; ReConnect asks the same control for the room list
			// instead.
			Singleton<PVPPKControl>.Instance.ReqRoomInfo();
			Singleton<SoulControl>.Instance.request1(0);
			// Passes null to sendInfoGet, so no callback or filter object is handed over here.
			Singleton<WeaponControl>.Instance.sendInfoGet(null);
			
			// Everything in this block is skipped when AppStart reports a debug run. The mid-info
			// commit after the block is not skipped.
			if (!AppStart.IsDebug())
			{
				// The level upload happens only when SDKType matches this exact string, with board
				// id "0" and the level sent as text from Level.ToString().
				if (MySDKManager.SDKType == "000011")
				{
					//无等级排行榜，上报等级
					MySDKManager.SDKUploadScore("0", com.game.vo.MeVo.instance.Level.ToString());
				}
				
				// The enter-scene payload is assembled from MeVo for role data and LoginMode for
				// the server the player logged into.
				LitJson.JsonData sdkData = new LitJson.JsonData();
				sdkData["roleName"] = com.game.vo.MeVo.instance.Name;
				sdkData["level"] = com.game.vo.MeVo.instance.Level;
				sdkData["roleId"] = com.game.vo.MeVo.instance.Id.ToString();
				// LitJson's JsonData converts implicitly only from int, long, double, string and
				// bool, so these casts pick which numeric kind each value is stored as; diamond
				// and gold become doubles.
				sdkData["diamond"] = (double)com.game.vo.MeVo.instance.diamond;
				// vip and job are cast to int, and serverId and regTime to long, for the same
				// conversion reason.
				sdkData["vipLevel"] = (int)com.game.vo.MeVo.instance.vip;
				sdkData["serverId"] = (long)com.game.vo.MeVo.instance.serverId;
				// loginServerId comes from LoginMode and may differ from the MeVo serverId above,
				// so both are sent under separate keys.
				sdkData["loginServerId"] = Singleton<LoginMode>.Instance.serverId;
				sdkData["serverName"] = Singleton<LoginMode>.Instance.serverName;
				sdkData["gold"] = (double)com.game.vo.MeVo.instance.gold;
				sdkData["job"] = (int)com.game.vo.MeVo.instance.job;
				sdkData["guildName"] = com.game.vo.MeVo.instance.guildName;
				sdkData["regTime"] = (long)com.game.vo.MeVo.instance.regTime;
				// A fixed string for this key, not read from any setting, is sent with every
				// enter-scene report.
				sdkData["binduserNoticeUrl"] = "http://gateway.example/api/tw/bind_user.php";
				// JsonMapper.ToJson turns the object into one JSON string, which is the single
				// argument SDKEnterScene receives.
				MySDKManager.SDKEnterScene(LitJson.JsonMapper.ToJson(sdkData));

				// TalkingData login is reported with the role id, the fixed value 1, and the login
				// server id as text.
				TalkingDataAPI.tkLogin(com.game.vo.MeVo.instance.Id.ToString(), 1, Singleton<LoginMode>.Instance.serverId.ToString());
			}
			
			// Sits outside the debug check, so debug runs also send this.
			AppNet.main.DoCommitTecentMidInfo(); //上报联运SDK中间层唯一ID 供接口使用
		}
		
		/// <summary>
		/// Sends only a PVPPK room list request; none of the other data requested in
		/// InitAfterIntoScene is refreshed here.
		/// </summary>
		public void ReConnect()
		{
			Singleton<PVPPKControl>.Instance.ReqRoomList();
		}
	}
}
