/*
 * These tests drive the adventure stages against a server on the shipped world, reached through
 * ExperienceTests.Join(20). Each test waits until AdventureMode lists three stages, then acts on
 * the stage grid of AdventureView. Each action's server answer is awaited through the mode's
 * per-stage rewardState or status, or through map and bag changes, before the labels, buttons and
 * values are checked. The fight and sweep tests first open stage 1's chest so that stage 2 becomes
 * the current one.
 */
using com.game;
using com.game.module.test;
using Com.Game.Module.Adventure;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The collection keeps these tests from running alongside the others that share the
    /// singletons, the map and the view tree.
    /// </summary>
    [Collection("AppNet")]
    public class AdventureTests
    {
        [Fact]
        public void TheAdventureRowShowsTheStagesAndABeatenStagesChestOpensOnce()
        {
            // The shipped world: 2 tries left; stage 1 beaten with its chest closed, stage 2 open against
            // "foe", stage 3 closed; the chest gives 300 gold, 20 points, 2 of item 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(20);
                AdventureMode mode = Singleton<AdventureMode>.Instance;
                // The ?. keeps the condition false while the stage list is still null, so the wait
                // holds until all three stages have arrived.
                Client.Frames(() => mode.ActiveAdventures?.Count == 3);
                GameObject chest = Client.Shown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/1/chest");
                // Four parents up from copys/grid/1/chest is MainView: chest goes to 1, then grid,
                // then copys, then MainView.
                Transform main = chest.transform.parent.parent.parent.parent;
                // The label ends in the tries left, which is 2.
                Assert.EndsWith("2", main.Find("Background/restTimes").GetComponent<UILabel>().text);
                Assert.True(main.Find("copys/grid/jtl").gameObject.activeSelf);
                // Stage 2's button stays disabled until stage 1's chest is opened, as the other
                // two tests show by opening it first.
                Assert.False(main.Find("copys/grid/2").GetComponent<Button>().isEnabled);
                Assert.Equal("boxclose2", chest.GetComponent<Button>().background.spriteName);

                EngineLoop.click(chest);
                // The chest's answer sets stage 1's rewardState to 2, and the sprite and button
                // below follow from it.
                Client.Frames(() => mode.ActiveAdventures[0].rewardState == 2);
                Assert.Equal("boxopen", chest.GetComponent<Button>().background.spriteName);
                // The opened chest's button is disabled, so it cannot be opened twice.
                Assert.False(chest.GetComponent<Button>().isEnabled);
                GameObject shown = Singleton<AdventureShowChestView>.Instance.gameObject;
                Assert.Equal("300", shown.transform.Find("gold/num").GetComponent<UILabel>().text);
                // The goods count is prefixed with "x ", so 2 of item 1001 reads "x 2".
                Assert.Equal("x 2", shown.transform.Find("good/num").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/AdventureView/MainView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AStageIsChallengedWithThePickedPetsItsRivalFelledOnTheFightMapAndWon()
        {
            // The shipped world: stage 2's btn_ks asks the adventure's formation (38.14 group 3); the
            // picker's fight challenges it (40.2): "foe" on map 50101, felled by skill, the win told (40.3).
            ServerLog log = new ServerLog();
            // The log is attached when serving, so the requests sent during the challenge can be
            // checked afterwards.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(20);
                AdventureMode mode = Singleton<AdventureMode>.Instance;
                Client.Frames(() => mode.ActiveAdventures?.Count == 3);
                // Stage 1's chest opened first (40.5): stage 2 is the current one.
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/1/chest");
                Client.Frames(() => mode.ActiveAdventures[0].rewardState == 2);
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/2");
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/InfoView/btn_ks");
                Client.TapShown("ViewTree/MiddleLayer/TrumpView/trumplist/panel/left_2/btnFight");
                // Entering the fight is awaited both by the map id and by the rival, listed under
                // uint.MaxValue's string, getting a controller. The fight has not begun until both
                // are true.
                Client.Frames(() => MapParser.Instance.MapId == 50101 && AppMap.Instance.GetPlayer(uint.MaxValue.ToString())?.Controller != null);
                Assert.Equal("foe", mode.vsPlayerAttr.Name);
                // The formation picker sent 38.20 before the fight started.
                Assert.Contains("request 38.20", log.ToString());
                // The rival's bar starts full at 100 of 100.
                Assert.Equal("100/100", Client.Shown("ViewTree/BaseLayer/BattleView/AdventureFightView/sld_hp/hp").GetComponent<UILabel>().text);

                // The test waits until skill 4 is off cooldown before tapping btn_jineng1, so the
                // tap can use it.
                Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                // Stage 2's status turns 3 only after the win is told to the server (40.3), and
                // the next stage then has status 2.
                Client.Frames(() => mode.ActiveAdventures[1].status == 3);
                Assert.Contains("request 40.3", log.ToString());
                Assert.Equal(2, mode.ActiveAdventures[2].status);
                // After the win the client returns to map 10000 with the main view open. Waiting
                // for both keeps the next steps off the fight map.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                Assert.Equal(10000u, MapParser.Instance.MapId);
                // The skill's cooldown runs out in the city, as the next fight (another test's) expects.
                Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
            }
            finally
            {
                // The views are closed in code rather than by buttons, so they close even when an
                // assertion above throws. The fight also leaves them behind the city.
                Singleton<AdventureView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnOpenStageIsSweptForDiamondsWithoutTickets()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(20);
                AdventureMode mode = Singleton<AdventureMode>.Instance;
                Client.Frames(() => mode.ActiveAdventures?.Count == 3);
                // Stage 1's chest opened first (40.5): stage 2 is the current one.
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/1/chest");
                Client.Frames(() => mode.ActiveAdventures[0].rewardState == 2);
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/2");
                // No sweep tickets 100002: the confirm prices the 10 in diamonds (40.6, 3.5, 5.1, 40.1).
                int goods = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1002);
                Client.TapShown("ViewTree/MiddleLayer/AdventureView/InfoView/sweep/btn_sdnow");
                // The confirm dialog is the diamond price for the missing tickets. Accepting it
                // sends the sweep.
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => mode.ActiveAdventures[1].status == 3);
                // A finished sweep hides the stage's info view.
                Assert.False(Singleton<AdventureInfoView>.Instance.gameObject.activeSelf);
                // The bag is refreshed separately from the stage status, so the test waits again
                // until the count has grown by 2.
                Client.Frames(() => Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1002) == goods + 2);
                Assert.Equal(goods + 2, Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(1002));
                // Bound diamonds read 200 once the sweep's price is taken.
                Assert.Equal(200u, com.game.vo.MeVo.instance.bindingDiamond);
                Assert.Equal(2, mode.ActiveAdventures[2].status);
                Client.Tap("ViewTree/MiddleLayer/AdventureView/MainView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
