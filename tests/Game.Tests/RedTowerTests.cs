/*
 * Drives the client against a scripted game server to check the red tower activity from end to
 * end: opening its window from the main screen's activity button, joining the tower map, and
 * felling its guard for the reward. Each test starts its own server with Client.EnterWorld on the
 * shipped script. It waits on engine frames with Client.Frames until a condition holds, then
 * asserts. In finally it closes the tower window and stops the server, so a failed assertion
 * leaves neither behind. The tests read singletons such as RedTowerMode, MapParser and MeVo that
 * outlive a test, so several waits look for the exact value this test's server sends.
 */
using Assets.Scripts.com.game.module.RedTower;
using com.game;
using com.game.module.Experience;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these never overlap others that
    /// share the client singletons and the engine loop.
    /// </summary>
    [Collection("AppNet")]
    public class RedTowerTests
    {
        [Fact]
        public void RedTowerViewAsksTheTowerStateAndCountsDownTheOpening()
        {
            // Entered the tower once today (liveness of panel 189); not open yet (state 0), opens in 100 s.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Taken before the try, so finally can close the view even when the tap never opened
            // it.
            RedTowerView view = Singleton<RedTowerView>.Instance;
            try
            {
                // The button is tapped only once ExperienceMode.Infos is non-null.
                Client.Frames(() => Singleton<ExperienceMode>.Instance.Infos != null);
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_189");
                // Expected start of the countdown text: "01" then the localized minutes word, with
                // the seconds appended in the asserts. For example, 99 seconds left reads 01, the
                // word, then 39.
                string minutes = "01" + LanguageManager.GetWord("RedTowerView_900");
                // The window open and the answer to its 88.1 handled, then its countdown's first second: till then the countdown
                // of an earlier opening (another test's) ticks on, on the same label.
                Client.Frames(() => view.IsOpened);
                Client.Settle(server);
                // time_end is read by name through Reach.Get; 99 means one second of the 100 the
                // server sent has passed, so the label now belongs to this opening.
                Client.Frames(() => (int)Reach.Get(view, "time_end") == 99);

                Assert.Equal(0, Singleton<RedTowerMode>.Instance.TowerState);
                Assert.Equal(100u, Singleton<RedTowerMode>.Instance.time);
                // 1/3 matches the one entry today that the script reports.
                Assert.Equal("1/3", view.FindInChild<UILabel>("item/count").text);
                Assert.Contains(minutes + "39", view.FindInChild<UILabel>("item/time").text);
                // Just over one second of engine time lets exactly one tick pass: 99 becomes 98
                // seconds, shown as 01 and 38.
                EngineLoop.Wait(1.05f);
                Assert.Contains(minutes + "38", view.FindInChild<UILabel>("item/time").text);
            }
            finally
            {
                // Closed even on failure, so the next test that opens the window starts from a
                // closed one.
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void JoiningTakesThePlayerToTheTowerWhoseFightPartShowsItsPlayersAndTime()
        {
            // The shipped tower is joinable (state 0); its map 98001 reports 5 players.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_189");
                Screen.Opened(ViewLayer.MiddleLayer, "RedTowerView");
                // The join button is tapped only once the mode holds state 0, the joinable state
                // the script sets.
                Client.Frames(() => Singleton<RedTowerMode>.Instance.TowerState == 0);
                Client.Tap("ViewTree/MiddleLayer/RedTowerView/item/btn_join");
                RedTowerFightView fight = Singleton<RedTowerFightView>.Instance;
                // One wait covers the switch to the tower map, the fight view opening, and both
                // labels filled. txt1 holds the server's 5 players and txt2 holds 0, each appended
                // to its localized prefix.
                Client.Frames(() => MapParser.Instance.isRedTower && fight.IsOpened && fight.FindInChild<UILabel>("txt1").text == LanguageManager.GetWord("RedTowerFightView_100") + 5
                    && fight.FindInChild<UILabel>("txt2").text == LanguageManager.GetWord("RedTowerFightView_300") + 0);

                Assert.Equal(LanguageManager.GetWord("RedTowerFightView_100") + 5, fight.FindInChild<UILabel>("txt1").text);
                Assert.Equal(LanguageManager.GetWord("RedTowerFightView_300") + 0, fight.FindInChild<UILabel>("txt2").text);
            }
            finally
            {
                Singleton<RedTowerView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTowersGuardFelledBringsTheRewardWhichIsTaken()
        {
            // The guard's fall on 98001: score 50 and the reward, 1000 experience and 500 gold (88.5); btn_danbei
            // takes it (88.6: 10500 gold) and the window's closing leaves for the city.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_189");
                Screen.Opened(ViewLayer.MiddleLayer, "RedTowerView");
                Client.Frames(() => Singleton<RedTowerMode>.Instance.TowerState == 0);
                Client.Tap("ViewTree/MiddleLayer/RedTowerView/item/btn_join");
                const string skill = "ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1";
                // The skill is tapped only when the map is the tower, its single monster has an AI
                // controller, the skill button exists and skill 4's cooldown is ready.
                Client.Frames(() => MapParser.Instance.isRedTower && AppMap.Instance.monsterList.Count == 1 && AppMap.Instance.monsterList[0].Controller?.AiController != null
                    && EngineLoop.Find(skill) != null && AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
                Client.Tap(skill);
                // Every reward label below is found under this top node of the reward window.
                const string result = "ViewTree/MiddleLayer/FiveRefineRewardView/top/";
                GameObject once = Client.Shown(result + "rank_up/btn_danbei");
                // Score line: the key word, then 50 inside the colour tag [279800] ... [-].
                Assert.Equal("RedTowerControl_100[279800]50[-]", EngineLoop.Find(result + "txt1").GetComponent<UILabel>().text);
                Assert.Equal("item_900003", EngineLoop.Find(result + "rank_up/body/item1/name").GetComponent<UILabel>().text);
                Assert.Equal("500", EngineLoop.Find(result + "rank_up/body/item2/num").GetComponent<UILabel>().text);
                Assert.Equal("20", EngineLoop.Find(result + "rank_up/btn_duobei/reward/num").GetComponent<UILabel>().text);

                // Tapping btn_danbei takes the single reward; the gold and the return to the city
                // follow.
                EngineLoop.click(once);
                // The wait needs both the 10500 gold and map 10000 before the asserts read them.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && com.game.vo.MeVo.instance.gold == 10500);
                Assert.Equal(10500u, com.game.vo.MeVo.instance.gold);
                Assert.Equal(10000u, MapParser.Instance.MapId);
                // The skill's cooldown runs out, as the next fight (another test's) expects.
                Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
            }
            finally
            {
                Singleton<RedTowerView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
