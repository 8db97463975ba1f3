/*
 * Plays the world boss against a scripted server. Each test opens the boss view through
 * ExperienceTests.Join, then waits on the view's labels, the map id and the hero's hp while the
 * fight runs in game time. Some tests append reply rules to set the boss state or refuse a revive.
 * Tests that check what the client asked start the server with a ServerLog through Client.Serve,
 * then enter the world. The finally blocks close the boss and experience views and stop the
 * server.
 */
using System.IO;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Boss;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BossTests
    {
        [Fact]
        public void ADeadBossDisablesTheStartAndCountsDownToItsReturn()
        {
            // The boss dead (state 1), back in 30 s; 3 attempts, 500/1000 hp.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 22.1\nreply 22.1 u32 30 u8 1 u16 2 u16 3 u32 500 u32 1000 u32 20 str \"12:00-12:30\"\n");
            const string view = "ViewTree/MiddleLayer/WorldBossView/";
            try
            {
                ExperienceTests.Join(45, "ckb_xshd");
                // The label is null-checked because the view may not be built yet; 500/1000 shows
                // this script's state has arrived.
                Client.Frames(() => EngineLoop.Find(view + "bar_hp/lab")?.GetComponent<UILabel>().text == "500/1000");
                Assert.False(EngineLoop.Find(view + "open/btn_start").GetComponent<Button>().isEnabled);
                Assert.EndsWith("BossView_1003", EngineLoop.Find(view + "open/leftTime").GetComponent<UILabel>().text);
                // The return is 30 s away, so once a second has passed the countdown reads 00:29
                // down to 00:20, and "00:2" matches.
                Assert.Contains("00:2", EngineLoop.Find(view + "open/bossTime").GetComponent<UILabel>().text);
                Client.Tap(view + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBoostsConfirmBoostsOnceAndTheBoostCountTakesTheButtonsPlace()
        {
            // Shipped: no boost; the confirm's 22.3 brings the state anew with one boost (22.1).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/WorldBossView/open/";
            try
            {
                ExperienceTests.Join(45, "ckb_xshd");
                Client.TapShown(view + "btn_guwu");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // fNum showing means the boost's answer has come; the button it replaces is hidden
                // and the mode counts one boost.
                Client.Shown(view + "fNum");
                Assert.False(EngineLoop.Find(view + "btn_guwu").activeSelf);
                Assert.Equal(1, Singleton<BossMode>.Instance.GuwuCount);
            }
            finally
            {
                Singleton<BossView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePeakBossRowOpensTheBossWhoseStartEntersItsMapForAFightOfTheServersTime()
        {
            // Shipped: the boss alive, 3 attempts, 2500 of 10000 hp; its map 40001, a fight of 60 s
            // (8.8), lost in its time.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/WorldBossView/";
            try
            {
                ExperienceTests.Join(45, "ckb_xshd");
                // This world's state is waited for before btn_start's enabled flag is read.
                Client.Frames(() => EngineLoop.Find(view + "bar_hp/lab")?.GetComponent<UILabel>().text == "2500/10000");
                Assert.True(EngineLoop.Find(view + "open/btn_start").GetComponent<Button>().isEnabled);
                Client.Tap(view + "open/btn_start");
                // The tips part showing means the fight's map is up; its id is the boss map 40001.
                Client.Shown("ViewTree/BaseLayer/BattleView/BossTipsView");
                Assert.Equal(40001u, MapParser.Instance.MapId);
                Assert.Equal("BossTipsView_100", EngineLoop.Find("ViewTree/BaseLayer/BattleView/BossTipsView/my/rank").GetComponent<UILabel>().text);
                // MapMode.expire holds the fight's length from the 8.8 answer, and the timer label
                // shows it as minutes and seconds.
                Assert.Equal(60, MapMode.expire);
                Assert.Matches("^[0-9]{2}:[0-9]{2}$", EngineLoop.Find("ViewTree/BaseLayer/BattleView/top/timebar/dik/time").GetComponent<UILabel>().text);

                // 61 s of game time lets the 60 s fight run out, which brings the fail view.
                EngineLoop.Wait(61);
                Client.TapShown("ViewTree/MiddleLayer/CopyFailView/btn_return");
                // Returning leaves for the city map 10000, and the boss tips part has closed.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.True(Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<BossTipsView>.Instance.IsOpened);
            }
            finally
            {
                Singleton<BossView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWorldBossFelledEndsTheFightWhoseRewardShowsAndItsMaskLeavesForTheCity()
        {
            // Shipped: the boss 220001 on its map; one skill fells it (4.19 at its tile), the end's
            // reward (22.5: exp 5000, damage 2500) shows after the boss part's end banner.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string reward = "ViewTree/MiddleLayer/WorldBossRewardView/";
            try
            {
                ExperienceTests.Join(45, "ckb_xshd");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/WorldBossView/bar_hp/lab")?.GetComponent<UILabel>().text == "2500/10000"); // this world's boss, alive
                Client.TapShown("ViewTree/MiddleLayer/WorldBossView/open/btn_start");
                // The skill is tapped only once the boss is in the monster list with its AI
                // controller, so the hit has a boss to land on.
                Client.Frames(() => MapParser.Instance.MapId == 40001 && com.game.AppMap.Instance.monsterList.Count > 0 && com.game.AppMap.Instance.monsterList[0].Controller?.AiController != null);
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                Client.Frames(() => EngineLoop.Find("ViewTree/BaseLayer/BattleView/BossTipsView/over")?.activeSelf == true);
                // over is the end banner; its text is checked before the reward view's mask is
                // waited for.
                Assert.Equal("BossTipsView_800", EngineLoop.Find("ViewTree/BaseLayer/BattleView/BossTipsView/over").GetComponent<UILabel>().text);
                Client.Shown(reward + "mask");
                Assert.Equal("5000", EngineLoop.Find(reward + "window/body/Award/item/num").GetComponent<UILabel>().text);
                Assert.Equal("2500", EngineLoop.Find(reward + "window/body/Damage/Value").GetComponent<UILabel>().text);
                // Tapping the reward's mask leaves for the city map and closes the reward view.
                Client.Tap(reward + "mask");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<BossRewardView>.Instance.IsOpened);
            }
            finally
            {
                Singleton<BossView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWorldBossFellsThePlayerWhoseBossPartCountsDownToHisRevive()
        {
            // Shipped: the boss's hits (20000) fell the hero (52000 HP), the boss part counts 10 s down and
            // asks 3.20, whose answer stands him again.
            StringWriter log = new ServerLog();
            // The log is given to the server before entering the world, so the revive request can
            // be found in it later.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(45, "ckb_xshd");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/WorldBossView/bar_hp/lab")?.GetComponent<UILabel>().text == "2500/10000"); // this world's boss, alive
                Client.TapShown("ViewTree/MiddleLayer/WorldBossView/open/btn_start");
                FallsAndStandsAgain("ViewTree/BaseLayer/BattleView/BossTipsView/revive", log);
            }
            finally
            {
                Singleton<BossView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AFelledHeroCastsNothingTillHeStands()
        {
            // 3.20 refused: the hero felled by the boss lies dead past the countdown, and his skill fells no boss (4.19).
            StringWriter log = new ServerLog();
            // The rule refuses the revive (3.20) with code 77, so the hero is not stood again.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 3.20\nreply 3.20 u16 77 u8 1 u64 10001 u16 10 u16 10\n", log);
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(45, "ckb_xshd");
                // This world's boss, alive (22.1): the label alone may be an earlier world's same 2500/10000 whose start
                // stayed off (no attempts left, SkillViewNewTests), and a tap on it is lost.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/WorldBossView/bar_hp/lab")?.GetComponent<UILabel>().text == "2500/10000"
                    && EngineLoop.Find("ViewTree/MiddleLayer/WorldBossView/open/btn_start").GetComponent<Button>().isEnabled);
                Client.TapShown("ViewTree/MiddleLayer/WorldBossView/open/btn_start");
                // Hp at 0 marks the hero felled by the boss's hits.
                Client.Frames(() => MeVo.instance.CurHp == 0);
                // 11 s of game time passes the 10 s countdown; the next wait checks the revive
                // request was still sent.
                EngineLoop.Wait(11);
                Client.Frames(() => log.ToString().Contains("request 3.20"));
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                // Two seconds give any cast time to be sent; the log must hold no 4.19 and the hp
                // must stay 0.
                EngineLoop.Wait(2);
                Assert.Equal(0ul, MeVo.instance.CurHp);
                Assert.DoesNotContain("request 4.19", log.ToString());
            }
            finally
            {
                Singleton<BossView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>The felled hero's boss part counts 10 s down at <paramref name="revive"/> and asks 3.20, whose answer stands him again.</summary>
        public static void FallsAndStandsAgain(string revive, StringWriter log)
        {
            Client.Frames(() => EngineLoop.Find(revive)?.activeInHierarchy == true);
            Assert.Equal(0ul, MeVo.instance.CurHp);
            // The label joins the seconds left, 10, with its text key.
            Assert.Equal("10BossTipsView_700", EngineLoop.Find(revive).GetComponent<UILabel>().text);
            // 11 s passes the 10 s countdown, after which the request goes out and its answer
            // restores hp.
            EngineLoop.Wait(11);
            Client.Frames(() => MeVo.instance.CurHp > 0); // standing, hit again at once (52000 less 19100)
            Assert.False(EngineLoop.Find(revive).activeSelf);
            // The log line names the request and its one body byte.
            Assert.Contains("request 3.20 (788), 1 body bytes", log.ToString());
        }
    }
}
