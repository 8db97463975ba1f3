/*
 * Drives the guard activity's screens against the shipped scripted server, with and without a
 * guild. Each guild test reaches the guard through OpenGuard, which creates the guild, closes its
 * window and joins experience row 47, so it must start on the main screen right after the world is
 * entered. The guild id and position live on the shared MeVo.instance. Each test that creates a
 * guild therefore calls GuildTests.Leave in its finally block, so that the guildless test starts
 * with guildId 0 whatever ran before it.
 */
using Com.Game.Module.GuardShengZong;
using com.game;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Sharing the AppNet collection makes xUnit run these tests one after another with the other
    /// screen tests, which all drive the same singletons and view tree.
    /// </summary>
    [Collection("AppNet")]
    public class GuardShengZongTests
    {
        /// <summary>The guild created, the experience screen's row 47 opens the guard.</summary>
        private static void OpenGuard()
        {
            // CreateGuild opens the guild list itself and returns only once the new guild's window
            // shows "newfam".
            GuildTests.CreateGuild();
            // The guild window closes first because Join starts by tapping the experience button
            // on the main screen.
            Client.Tap(GuildTests.Window + "btn_close");
            // Join throws InvalidOperationException if no shown row of the daily tab is titled
            // daily_47.
            ExperienceTests.Join(47);
        }

        [Fact]
        public void InAGuildTheExperienceScreensGuardRowShowsTheRunsUsed()
        {
            // The shipped world: the guild created by the player (guild.txt), then row 47: 1 of 3 guard runs
            // used.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenGuard();
                // The label exists before the server's counts arrive, so the text is awaited
                // before it is checked.
                UILabel time = Client.Shown("ViewTree/MiddleLayer/GuardMainView/all/time").GetComponent<UILabel>();
                Client.Frames(() => time.text.Contains("1/3"));
                Assert.StartsWith("GuardMainView_300", time.text);
                Assert.Contains("1/3", time.text);
                Client.Frames(() => Singleton<GuardMode>.Instance.allTeammates.Count == 2); // the teammates' answer (8.34) ends the asking
                // The guard window closes first and then the experience screen under it, leaving
                // the main screen for the next test.
                Client.Tap("ViewTree/MiddleLayer/GuardMainView/all/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                // This runs even after a failed assertion, so the created guild never carries over
                // into a later test.
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGuardsStartTakesThePlayerToItsMapWithTheServersTeammate()
        {
            // Shipped (8.35): with no teammate picked, after the confirm, "rose" fights beside the player on map 47001,
            // whose boss 710091 (8.44, res/Map/47001.txt), the one the guard defends, shows its HP in the fight part.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenGuard();
                Client.Frames(() => Singleton<GuardMode>.Instance.allTeammates.Count == 2); // the teammates to pick (8.34)
                Client.TapShown("ViewTree/MiddleLayer/GuardMainView/all/btn_kaisi");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // Until the teammate "20002" is spawned, the ?. yields null and the comparison
                // stays false, so the wait keeps stepping frames.
                Client.Frames(() => MapParser.Instance.MapId == 47001 && AppMap.Instance.GetPlayer("20002")?.Controller != null);
                Assert.Equal("rose", AppMap.Instance.GetPlayer("20002").GetMeVoByType<PlayerVo>().Name);
                Assert.True(Singleton<GuardMode>.Instance.bGuardMap);
                UILabel hp = Client.Shown("ViewTree/BaseLayer/BattleView/GuardFightView/hpInfo").GetComponent<UILabel>();
                // The label joins its text key to the boss's HP values, so an exact match checks
                // both.
                Assert.Equal("BattleView_10020/20", hp.text);
                Assert.Equal("BattleView_3001/3", EngineLoop.Find("ViewTree/BaseLayer/BattleView/GuardFightView/waveNum").GetComponent<UILabel>().text);
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGuardsSweepPaysForTheTicketsLackingAndShowsItsRewards()
        {
            // The player (level 80, past the sweep's 48) holds none of the 10 tickets: after the diamonds' confirm, the
            // sweep of the guard's copy (8.15 of map 40002, guardshengzong.txt) shows its goods.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenGuard();
                Client.TapShown("ViewTree/MiddleLayer/GuardMainView/all/teammates/sweep/btn_sweep");
                // The null-conditional chain yields null while no confirm view exists, and == true
                // turns that into false until the OK button is active.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk?.gameObject.activeInHierarchy == true);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                const string Alert = "ViewTree/TopUILabyer/CommonNewItemsAlertView/grid";
                // Find runs before Dump so the dump is only read once the alert grid exists;
                // waiting for item_1002 and then asserting item_1001 checks that both goods are
                // listed.
                Client.Frames(() => EngineLoop.Find(Alert) != null && EngineLoop.Dump(Alert).Contains("item_1002"));
                Assert.Contains("item_1001", EngineLoop.Dump(Alert));
                // Tapping the alert's mask dismisses it, uncovering the guard window's close
                // button.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap("ViewTree/MiddleLayer/GuardMainView/all/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void WithoutAGuildTheExperienceScreensGuardRowOnlySaysSo()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // No guild is created here, so the row's join is refused on the client and only a
                // tip appears.
                ExperienceTests.Join(47);
                EngineLoop.Frames(2);
                Assert.Contains("ExperienceMode_100", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // The guard window must stay closed; only the ExperienceMode_100 tip in the top
                // layer answers the tap.
                Assert.False(Singleton<GuardMainView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                // No guild was created, so there is no Leave before the server stops.
                Client.Stop(server);
            }
        }
    }
}
