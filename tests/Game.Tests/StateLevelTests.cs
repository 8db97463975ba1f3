/*
 * Tests the realm tab of the state level menu, reached through ExperienceTests.Join. Some tests
 * pass a ServerLog to Serve and search its text for the requests sent. Others append on/reply
 * lines to the shipped script so the server refuses a reward. Every finally block closes the menu
 * and then the experience view.
 */
using Assets.Scripts.com.game.module.StateLevel;
using com.game;
using com.game.module.StateLevel;
using com.game.module.test;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class StateLevelTests
    {
        [Fact]
        public void TheRealmTabShowsTheLevelAndItsProgressAndItsRewardButtonTakesAReward()
        {
            // Shipped: realm level 5 with task progress 7 (the first three kinds done); the experience
            // screen's third tab lists the realm (5); 43.3 of kind 1 answers it got.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string Tab = "ViewTree/MiddleLayer/StateLevelMenu/StateLevelView/";
            try
            {
                Client.EnterWorld(server);
                StateLevelModel model = Singleton<StateLevelModel>.Instance;
                // The realm data must arrive before the tab opens, or the view would be drawn
                // without level 5.
                Client.Frames(() => model.stateLevelId != 0);
                ExperienceTests.Join(5, "ckb_jjkq");
                Client.Frames(() => Singleton<StateLevelView>.Instance.IsOpened);
                Assert.True(Singleton<StateLevelMenuView>.Instance.ckb_stateLevel.value);
                Assert.Equal("level_5", EngineLoop.Find(Tab + "info/txt_title").GetComponent<UILabel>().text);
                Assert.Equal("4", EngineLoop.Find(Tab + "tasks/3/num").GetComponent<UILabel>().text);
                // The first three kinds are done, so task 3 shows its done mark and task 4 does
                // not.
                Assert.True(EngineLoop.Find(Tab + "tasks/3/done").activeSelf);
                Assert.False(EngineLoop.Find(Tab + "tasks/4/done").activeSelf);
                Assert.False(EngineLoop.Find(Tab + "tasks/1/get").activeSelf);

                Client.Tap(Tab + "btn_reward");
                // The test waits on the model, not the view, since the reward type is set from the
                // 43.3 answer.
                Client.Frames(() => model.rewardType == 1);
                Assert.Contains("request 43.3", log.ToString());
                Assert.True(EngineLoop.Find(Tab + "tasks/1/get").activeSelf);
                Assert.False(EngineLoop.Find(Tab + "tasks/2/get").activeSelf);
                Assert.True(EngineLoop.Find(Tab + "btn_reward").GetComponent<Button>().isEnabled); // kind 2's waits
            }
            finally
            {
                Singleton<StateLevelMenuView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheMenusTabsAreOneGroupSoTheRealmTabTappedAgainIsTheOneOn()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Menu = "ViewTree/MiddleLayer/StateLevelMenu/";
            try
            {
                ExperienceTests.Join(5, "ckb_jjkq");
                // Realm, guard, realm: the last tap must leave the realm tab on rather than toggle
                // it off.
                foreach (string tab in new[] { "ckb_stateLevel", "ckb_guard", "ckb_stateLevel" })
                    Client.TapShown(Menu + "tab/" + tab);
                Assert.True(Singleton<StateLevelMenuView>.Instance.ckb_stateLevel.value);
                Assert.False(Singleton<StateLevelMenuView>.Instance.ckb_guard.value);
                Assert.Equal("level_5", Client.Shown(Menu + "StateLevelView/info/txt_title").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<StateLevelMenuView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedRewardShowsTheErrorAndLeavesItNotGot()
        {
            // Refused for the first kind or, after the shipped one was taken, the second.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 43.3 u8 1\nreply 43.3 u16 4301 u8 1 u8 1\non 43.3 u8 2\nreply 43.3 u16 4301 u8 3 u8 2\n");
            const string Tab = "ViewTree/MiddleLayer/StateLevelMenu/StateLevelView/";
            try
            {
                ExperienceTests.Join(5, "ckb_jjkq");
                // Recording the state first means the asserts compare against whatever the shipped
                // state gave, not a fixed number.
                byte got = Singleton<StateLevelModel>.Instance.rewardState;
                Client.TapShown(Tab + "btn_reward");
                // 4301 has no entry in the client's error table, so its fallback message appears
                // on the top layer.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 4301"));

                Assert.Contains("Errorcode 4301 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal(got, Singleton<StateLevelModel>.Instance.rewardState);
                // The byte is added to an int, so with got 0 the path is tasks/1, and with got 1
                // it is tasks/2.
                Assert.False(EngineLoop.Find(Tab + "tasks/" + (got + 1) + "/get").activeSelf);
            }
            finally
            {
                Singleton<StateLevelMenuView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRealmTrialsMonsterFelledTellsTheTrialWonWhoseBannerLeavesForTheCity()
        {
            // Shipped: the trial task 10050's row leads into the trial 21801; its monster's fall wins it
            // (43.4 with the map, answered with level 6, 43.1), and the finished banner leaves (8.4).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/2/btn_renwu");
                // All four conditions must hold before the skill tap: the trial map, a monster
                // with its AI controller, and the skill button.
                Client.Frames(() => MapParser.Instance.MapId == 21801 && com.game.AppMap.Instance.monsterList.Count > 0 && com.game.AppMap.Instance.monsterList[0].Controller?.AiController != null && EngineLoop.Find("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1") != null);
                Client.Tap("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Shown("ViewTree/BaseLayer/BattleView/StateLevelBattleView/finished");
                Client.Frames(() => Singleton<StateLevelModel>.Instance.stateLevelId == 6);
                Assert.Contains("request 43.4 (11012), 4 body bytes", log.ToString());
                Assert.DoesNotContain("request 8.5", log.ToString());
                // After the banner leaves, the hero returns to map 10000 with the main view open.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                Assert.Contains("request 8.4", log.ToString());
                Assert.False(Singleton<StateLevelBattleView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
