using com.game.vo;
using com.game;
using com.game.module.GuildBattle;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildBattleTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        [Fact]
        public void TheBattlesButtonOpensThePreliminaryRoundWithOwnScoreAndTheGuildRankingAndItsStartQueues()
        {
            // Shipped: the preliminary round on for 600 s, the player may join; own score 150;
            // the own guild 2nd with 900 points and 4 kills, "fam" first.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildBattle";
            try
            {
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildPreBattleView");
                Client.Frames(() => root.Find("bar_count/lab_num").GetComponent<UILabel>().text == "150" && root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text != "");

                Assert.True(root.Find("btn_startFight").GetComponent<Button>().isEnabled);
                Assert.True(root.Find("bar_count/thumb").gameObject.activeSelf);
                Assert.Contains("900", root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text);
                Assert.Contains("fam", root.Find("panel/rankGrid/rankItem/lab_name").GetComponent<UILabel>().text);
                Assert.False(root.Find("RankNone").gameObject.activeSelf);
                // btn_startFight queues (55.4): the matching screen, whose btn_cel leaves the queue (55.5).
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_startFight");
                Screen.Opened(ViewLayer.TopUILabyer, "MatchingView");
                Client.Tap("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Frames(() => EngineLoop.Find("ViewTree/TopUILabyer/MatchingView") == null);
                Assert.Null(EngineLoop.Find("ViewTree/TopUILabyer/MatchingView"));
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheScoreRewardReachedIsTakenWithItsGoods()
        {
            // Score 150 reaches reward 100 (1 of item 1001): its tap asks 55.10, the world's answer takes it
            // and puts the item in the bag (3 to 4).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildBattle");
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildPreBattleView");
                GameObject effect = root.Find("rewardGrid/reward/effect").gameObject;
                Client.Frames(() => root.Find("bar_count/lab_num").GetComponent<UILabel>().text == "150");
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/rewardGrid/reward/goods");
                Client.Frames(() => !effect.activeSelf && Bag(111) == 4);
                Assert.False(effect.activeSelf);
                Assert.True(Singleton<com.game.module.GuildBattle.GuildBattleMode>.Instance.IsGetReward(100));
                Assert.Equal(4, Bag(111));
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePreliminaryRoundOpenedAgainShowsOwnScoreAndTheRanking()
        {
            // Destroyed on close: the window loaded again fills its new reward slots and ranking rows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildBattle";
            try
            {
                Client.TapShown(button);
                Client.TapShown("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
                Client.TapShown(button);
                Transform root = Screen.Opened(ViewLayer.MiddleLayer, "GuildPreBattleView");
                Client.Frames(() => root.Find("bar_count/lab_num").GetComponent<UILabel>().text == "150" && root.Find("MyRankItem/lab_count").GetComponent<UILabel>().text != "");
                Assert.Equal("150", root.Find("bar_count/lab_num").GetComponent<UILabel>().text);
                Assert.Contains("fam", root.Find("panel/rankGrid/rankItem/lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/GuildPreBattleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ANewGuildsBattleRowShowsTheRankingOpenedAgain()
        {
            // "newfam" founded during the preliminary round takes no part (55.1 can join no): its activity tab's
            // battle row opens the guilds' ranking (55.14): "fam" 1st with its place's reward, 2 of item 1001;
            // closed and opened again, it shows the ranking anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string rank = "ViewTree/MiddleLayer/GuildBattleRank/";
            try
            {
                GuildTests.CreateGuild();
                Client.Frames(() => !GuildBattleMode.Instance.CanJoin); // the creation's 55.1, before the row's tap
                Client.Tap(GuildTests.Window + "function/ckb_activity");
                Client.TapShown(GuildTests.Window + "activity/ScrolView/grid/0002_15/btn_open");
                Client.Frames(() => EngineLoop.Find(rank + "tb/1/name")?.GetComponent<UILabel>().text == "newfam");
                Client.Tap(rank + "btn_close");
                Client.TapShown(GuildTests.Window + "activity/ScrolView/grid/0002_15/btn_open");
                Client.Frames(() => EngineLoop.Find(rank + "tb/1/name")?.GetComponent<UILabel>().text == "newfam");
                Assert.Equal("fam", EngineLoop.Find(rank + "tb/0/name").GetComponent<UILabel>().text);
                Assert.Equal("2", EngineLoop.Find(rank + "tb/0/reward/num").GetComponent<UILabel>().text);
                Assert.False(Singleton<com.game.module.GuildBattle.GuildBattleMode>.Instance.CanJoin);
                Client.Tap(rank + "btn_close");
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AtTheGuildStationTheFinalOpensAndItsMatchFightsOnMap40015()
        {
            // "newfam" founded walks to its station (4.1 42000): the preliminary round over, the final on (55.1 states 2, 4).
            // The battle's button opens the final's board, whose totems (55.11) name newfam, so btn_match enters map 40015;
            // there the 5 collected are handed in by newfam's totem (55.16), and the skill fells fam's totem: the fight part's
            // tops (55.12, 55.11) and the result (55.19), whose close leaves.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string board = "ViewTree/MiddleLayer/GuildBattlePromotion/";
            const string part = "ViewTree/BaseLayer/BattleView/GuildWarPromotion/";
            try
            {
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "info/btn_back_map");
                Client.Frames(() => MapParser.Instance.MapId == 42000 && GuildBattleMode.IsPromotionStart);
                Client.Tap(GuildTests.Window + "btn_close");
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_guildBattle");
                GameObject match = Client.Shown(board + "btn_match");
                Client.Frames(() => EngineLoop.Find(board + "count").GetComponent<UILabel>().text == "5/30");
                Assert.Equal("【S1】newfam", EngineLoop.Find(board + "right/container/oncenter/1/name").GetComponent<UILabel>().text);
                Assert.Equal("5/30", EngineLoop.Find(board + "count").GetComponent<UILabel>().text);
                EngineLoop.click(match);

                // The totem is up once its controllers are (one a frame).
                Client.Frames(() => MapParser.Instance.MapId == 40015 && AppMap.Instance.monsterList.Count > 0 && AppMap.Instance.monsterList[0].Controller?.AiController != null);
                // The own role in sight (4.2) holds 5 collected, handed in by the totem of his guild and server (55.16).
                Assert.Equal(new uint[] { 55, 77 }, AppMap.Instance.monsterList.ConvertAll(m => m.Monster.guildId));
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("GuildBattleControl_8005") && MeVo.instance.Collect == 0);
                Assert.Equal(0u, MeVo.instance.Collect);
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Transform result = Screen.Opened(ViewLayer.MiddleLayer, "GuildBattlelResultView");
                Assert.Equal("60", EngineLoop.Find(part + "r/0/hp").GetComponent<UILabel>().text);
                Assert.Equal("【S1】newfam", EngineLoop.Find(part + "l/0/name").GetComponent<UILabel>().text);
                Assert.Equal("0", result.Find("topList/1/hp").GetComponent<UILabel>().text);
                Assert.Equal("2", result.Find("items/0/num").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/GuildBattlelResultView/btn_close");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.False(GuildBattleMode.IsPromotionStart);
            }
            finally
            {
                Singleton<GuildBattlePromotionView>.Instance.CloseView();
                GuildTests.Leave();
                Client.Stop(server);
            }
        }
    }
}
