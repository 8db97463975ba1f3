using System.Text.RegularExpressions;
using Assets.Scripts.com.game.module.KingWar;
using com.game.module.test;
using com.game;
using com.game.module.main;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class KingWarTests
    {
        [Fact]
        public void InTheQualifierTheKingWarScreenShowsMyGradeAndRecordFromTheServer()
        {
            // The shipped world: the qualifier is on (state 2); grade 3 with 1200 points, 3 wins and 1 loss; rank 5.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                KingWarMode mode = Singleton<KingWarMode>.Instance;
                Client.Frames(() => mode.state == KingWarState.ranking);
                // While the qualifier runs, its button shows on the main screen (and its row on the experience screen).
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_122"));
                KingWarView view = Singleton<KingWarView>.Instance;
                Client.Frames(() => mode.MyPrimaryInfo?.score == 1200 && mode.PrimaryRankInfo?.myRank == 5);
                Client.Shown("ViewTree/MiddleLayer/KingWarView/right_1/txts/score");
                Assert.Equal(3, mode.MyPrimaryInfo.win);
                Assert.Equal("1200", view.FindInChild<UILabel>("right_1/txts/score").text);
                Assert.Equal("kingwar_rank_3", view.FindInChild<UILabel>("right_1/txts/duanwei").text);
                Assert.Equal(string.Format("{0:P1}", 0.75f), view.FindInChild<UILabel>("right_1/txts/ratio").text);
                Assert.Equal("kingwar_rank_4", view.FindInChild<UILabel>("left/rank/ScrollView/Grid/000/txt1").text);
                Client.Tap("ViewTree/MiddleLayer/KingWarView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRivalFoundIsFoughtOnTheQualifiersMapTheServerFellsHimOnTheHitAndTheResultShowsThenTheCity()
        {
            // The shipped world: the match finds "rival" (20003), whom the server shows on map 96201;
            // the hit (13.12) brings his fall (4.13) and the win: 4 of 5, +30, 1 of 1001, the finals on. Back in
            // the city, the window open again queues no qualifier's match (65.5).
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string result = "ViewTree/MiddleLayer/KingWarResultView/";
            try
            {
                Client.EnterWorld(server);
                KingWarMode mode = Singleton<KingWarMode>.Instance;
                Client.Frames(() => mode.state == KingWarState.ranking);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_122"));
                Client.TapShown("ViewTree/MiddleLayer/KingWarView/left/btn_fight");
                Client.Frames(() => MapParser.Instance.MapId == 96201 && AppMap.Instance.GetPlayer("20003")?.Controller != null);
                Assert.Equal("rival", mode.EnemyName);
                Assert.True(MapParser.Instance.IsKingWarRank);
                Client.Settle(server); // the map's answers, then its 3 s countdown
                EngineLoop.Wait(4);

                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown(result + "title");
                Assert.Equal(0ul, AppMap.Instance.GetPlayer("20003").GetMeVoByType<PlayerVo>().CurHp);
                Assert.Equal("PvPDuelResultView_100", EngineLoop.Find(result + "title").GetComponent<UILabel>().text);
                Assert.Equal("[279800]+30", EngineLoop.Find(result + "jifen").GetComponent<UILabel>().text);
                Assert.Equal("4/5", EngineLoop.Find(result + "phase").GetComponent<UILabel>().text);

                Client.Tap(result + "AutoGoCity/btn_back");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<KingWarResultView>.Instance.IsOpened);
                Client.Frames(() => log.ToString().Contains("reply 65.13 "));
                EngineLoop.Wait(2);
                Assert.Single(Regex.Matches(log.ToString(), @"reply 65\.5 "));
            }
            finally
            {
                TrumpTests.EndPetFight();
                Singleton<KingWarView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void OnTheQualifiersSyncedMapTheCrystalShieldsComeAndEndInTheirTime()
        {
            // Shipped: on map 96201 group 2's bg brings out pet 10 (38.24), whose talent 380034 raises the hero's crystal shield
            // and, the map synced, tells the server (13.16), and the rival raises his (13.16: 20003); each ends in its 5 s (the
            // hero's tells it, 13.17), and the talent tapped again raises new ones.
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string battle = "ViewTree/BaseLayer/BattleView/";
            var shields = com.game.module.map.CrystalShieldMgr.instance;
            try
            {
                Client.EnterWorld(server);
                KingWarMode mode = Singleton<KingWarMode>.Instance;
                Client.Frames(() => mode.state == KingWarState.ranking);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_122"));
                Client.TapShown("ViewTree/MiddleLayer/KingWarView/left/btn_fight");
                Client.Frames(() => MapParser.Instance.MapId == 96201 && MeVo.instance.lingBaoList.Count == 2); // group 1 fighting: pets 7 and 8
                Assert.True(MapParser.Instance.NeedSyn);
                Client.Settle(server); // the map's answers, then its 3 s countdown
                EngineLoop.Wait(4);
                Client.TapShown(battle + "pets/group2/bg");
                Client.Frames(() => AppMap.Instance.me.PetList.Count == 1 && EngineLoop.Find(battle + "skills/jineng/btn_jinent_trump")?.activeInHierarchy == true);
                for (int i = 1; i <= 2; i++)
                {
                    Client.TapShown(battle + "skills/jineng/btn_jinent_trump");
                    Client.Frames(() => Regex.Matches(log.ToString(), @"request 13\.16 ").Count == i);
                    Client.Frames(() => shields.getItem(20003) != null && com.game.module.effect.EffectMgr.Instance.GetMainEffectGameObject("30034", 1) != null);
                    Assert.True(Vector3.Distance(shields.getItem(20003).pos, AppMap.Instance.GetPlayer("20003").GoBase.transform.position) < 0.5f); // round him
                    Assert.NotNull(shields.getItem(MeVo.instance.Id));
                    Client.Frames(() => shields.getItem(MeVo.instance.Id) == null && shields.getItem(20003) == null);
                    Client.Frames(() => log.ToString().Contains("request 13.17 "));
                    Assert.Contains("request 13.17 ", log.ToString());
                }
            }
            finally
            {
                TrumpTests.EndPetFight();
                Singleton<KingWarView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFinalsWindowListsEveryBonusOfATitleAndMyRowTakesMyRankFromTheRanking()
        {
            // The finals on (65.1 state 4); the window asks my finals info (65.12), then the ranking (65.13: the
            // hero 6th). The third tier's title 301 has two attributes, both listed; my row shows rank 6.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push 65.1 u8 4\non 65.13\nreply 65.13 u8 1 u8 1 u16 6 [ u16 1 u64 20010 str lord u32 900 u32 7 u16 2 | u16 6 u64 10001 str hero u32 300 u32 2 u16 1 ]\n");
            const string view = "ViewTree/MiddleLayer/KingWarView/";
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_122"));
                Client.Frames(() => EngineLoop.Find(view + "left/rank/mypm")?.GetComponent<UILabel>().text == "6");
                Assert.Equal("6", EngineLoop.Find(view + "left/rank/myinfo/top").GetComponent<UILabel>().text);
                Assert.EndsWith(VoUtils.GetRoleAttr(2) + "50\n", EngineLoop.Find(view + "right_2/3/titleAttr/attr").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<KingWarView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheQualifiersResultOpensTheFinalsWhoseRankingShowsAndWhoseFightEntersTheBattlefield()
        {
            // Shipped: the qualifier's win brings the finals (65.1 state 4); the window reopened in the city
            // asks my finals info (65.12: 300 points) and ranking (65.13: "lord" first, the hero 4th);
            // btn_fight (65.16) enters the battlefield 96202, whose part shows the record (65.14: 2 kills);
            // its stop button's return to the city queues no qualifier (65.5).
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string view = "ViewTree/MiddleLayer/KingWarView/";
            try
            {
                Client.EnterWorld(server);
                KingWarMode mode = Singleton<KingWarMode>.Instance;
                Client.Frames(() => mode.state == KingWarState.ranking);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_122"));
                Client.TapShown(view + "left/btn_fight");
                Client.Frames(() => MapParser.Instance.MapId == 96201 && AppMap.Instance.GetPlayer("20003")?.Controller != null);
                Client.Settle(server); // the map's answers, then its 3 s countdown
                EngineLoop.Wait(4);
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown("ViewTree/MiddleLayer/KingWarResultView/title");
                Assert.Equal(KingWarState.finals, mode.state);
                Client.Tap("ViewTree/MiddleLayer/KingWarResultView/AutoGoCity/btn_back");
                Client.Frames(() => EngineLoop.Find(view + "left/rank/mypm")?.GetComponent<UILabel>().text == "4");
                Assert.StartsWith("lord(", EngineLoop.Find(view + "left/rank/ScrollView/Grid/000/name").GetComponent<UILabel>().text);
                Assert.Equal("300", EngineLoop.Find(view + "left/rank/myinfo/txt1").GetComponent<UILabel>().text);

                Client.Tap(view + "left/btn_fight");
                Client.Frames(() => EngineLoop.Find("ViewTree/BaseLayer/BattleView/KingWarFinalFightView/lab_kill")?.activeInHierarchy == true);
                Client.Settle(server);
                Assert.Equal(96202u, MapParser.Instance.MapId);
                Assert.Equal("PVPLuanDouBattleView_12002", EngineLoop.Find("ViewTree/BaseLayer/BattleView/KingWarFinalFightView/lab_kill").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/BaseLayer/BattleView/top/btn_stop");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                EngineLoop.Wait(2);
                Assert.Single(Regex.Matches(log.ToString(), @"reply 65\.5 "));
            }
            finally
            {
                TrumpTests.EndPetFight();
                Singleton<KingWarView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
