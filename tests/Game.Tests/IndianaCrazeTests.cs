/*
 * Drives the gold-rush screens end to end against a scripted local server. Each test enters the
 * shipped world, joins through ExperienceTests.Join(285), taps controls by their scene paths and
 * checks the labels, toggles and sprites that result. All tests share one client through the
 * AppNet collection. Each one closes what it opened in reverse order (duel, rush window,
 * experience window) and stops the server in finally, so the next test starts from the main
 * screen. Some tests first wait for the chest count to settle, because a chest won by an earlier
 * test can still be held.
 */
using Assets.Scripts.com.game.module.IndianaCraze;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Being in the AppNet collection means xUnit runs these one at a time alongside the other
    /// client tests, never in parallel against the single client.
    /// </summary>
    [Collection("AppNet")]
    public class IndianaCrazeTests
    {
        [Fact]
        public void GoldRushViewAsksItsInfoAndShowsTheChestsAndUnlockedLevels()
        {
            // The shipped world: two levels unlocked; chests 7 (box kind 1) and 8 (kind 2) ready to start (state 0).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The try starts right after entering the world, so the server is stopped even when an
            // assertion throws.
            try
            {
                // The mode holds the data the server sent, and the view holds the widgets drawn
                // from it; the assertions read both.
                IndianaCrazeMode mode = Singleton<IndianaCrazeMode>.Instance;
                IndianaCrazeView view = Singleton<IndianaCrazeView>.Instance;
                ExperienceTests.Join(285);
                // Both conditions must hold before asserting: the rush info must have arrived and
                // the view must be open. Checking earlier would read empty defaults.
                Client.Frames(() => mode.RushInfo != null && view.IsOpened);
                // Used as a checkpoint that the second chest row has been shown before its widgets
                // are read.
                Client.Shown("ViewTree/MiddleLayer/IndianaCrazeView/right/item2/name");

                // openedlvl 2 and a first chest of id 7 match the shipped script's data given in
                // the comment above.
                Assert.Equal(2, mode.openedlvl);
                Assert.Equal(7u, mode.chest[0].id);
                Transform root = view.gameObject.transform;
                Assert.True(root.Find("right/item1").gameObject.activeSelf);
                // Each chest row shows its box kind's name and a time. Kind 1 reads 10:00 and kind
                // 2 reads 20:00.
                Assert.Equal("rushbox_1", root.Find("right/item1/name").GetComponent<UILabel>().text);
                Assert.Equal("10:00", root.Find("right/item1/time").GetComponent<UILabel>().text);
                Assert.Equal("rushbox_2", root.Find("right/item2/name").GetComponent<UILabel>().text);
                Assert.Equal("20:00", root.Find("right/item2/time").GetComponent<UILabel>().text);
                // With openedlvl 2, the lock marker is hidden on the normal tab and shown on hard.
                Assert.False(root.Find("left/normal/suo").gameObject.activeSelf);
                Assert.True(root.Find("left/hard/suo").gameObject.activeSelf);
                // Closing the rush window, then the experience window, leaves the main screen for
                // the next test in the collection.
                Client.Tap("ViewTree/MiddleLayer/IndianaCrazeView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ASecondFightStartsAtFullHpWithNoTapsCounted()
        {
            // Three taps, then the fight given up (btn_close's confirm, the loss's btn_sure); the next opens at 10/10 again.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Common prefix of every duel-view path in this test.
            const string duel = "ViewTree/MiddleLayer/IndianaCrazeDuelView/";
            try
            {
                ExperienceTests.Join(285);
                Client.Frames(() => Singleton<IndianaCrazeMode>.Instance.chest.Count == 2); // an earlier test's third chest goes
                Client.TapShown("ViewTree/MiddleLayer/IndianaCrazeView/btn_combat");
                // The tap button is fetched once, and no taps are sent until it reports enabled.
                Button tap = Client.Shown(duel + "btn1").GetComponent<Button>();
                Client.Frames(() => tap.isEnabled);
                // Starting from 10 hp, three taps leave the 7/10 asserted, so each tap takes one.
                for (int i = 0; i < 3; i++) Client.Tap(duel + "btn1");
                Assert.Equal("7/10", EngineLoop.Find(duel + "exp_progress/value").GetComponent<UILabel>().text);
                // Giving up goes through a confirm. The loss result must then be dismissed before
                // the rush window's combat button is tapped again.
                Client.Tap(duel + "btn_close");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.TapShown(duel + "resultTips/btn_sure");
                Client.TapShown("ViewTree/MiddleLayer/IndianaCrazeView/btn_combat");
                // Reading 10/10 on the new fight shows that the abandoned fight's hp was not
                // carried over.
                Assert.Equal("10/10", Client.Shown(duel + "exp_progress/value").GetComponent<UILabel>().text);
                // The grade label ends in a colour-marked tap count, and it reads 0 here.
                Assert.EndsWith("[8f602f]0[-]", EngineLoop.Find(duel + "GradeLabel").GetComponent<UILabel>().text);
                // Closed through the singleton, because btn_close would raise the give-up confirm
                // seen above.
                Singleton<IndianaCrazeDuelView>.Instance.CloseView();
                Client.Tap("ViewTree/MiddleLayer/IndianaCrazeView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRushFightWonBringsANewChestThatTheResultShows()
        {
            // Shipped: level 1's 10 hp beaten in its 30 s sends the win (114.2); the chests come with a third,
            // chest 9 (114.4): the result shows its prize and the rush window lists it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string duel = "ViewTree/MiddleLayer/IndianaCrazeDuelView/";
            try
            {
                ExperienceTests.Join(285);
                // With only two chests held, combat opens the duel directly, without the confirm
                // that the three-chest test taps through.
                Client.TapShown("ViewTree/MiddleLayer/IndianaCrazeView/btn_combat");
                Button tap = Client.Shown(duel + "btn1").GetComponent<Button>();
                Client.Frames(() => tap.isEnabled);
                // Ten taps bring level 1's 10 hp to zero well inside its 30 s.
                for (int i = 0; i < 10; i++) Client.Tap(duel + "btn1");
                // Waits until the result panel appears, since the win is answered by the server
                // before it shows.
                Client.Frames(() => EngineLoop.Find(duel + "resultTips").activeSelf);

                // Chest 9 arrives third, after 7 and 8, so it sits at index 2.
                Assert.Equal(9u, Singleton<IndianaCrazeMode>.Instance.chest[2].id);
                Assert.Equal("tiaozhanchenggong", EngineLoop.Find(duel + "resultTips/titleImg").GetComponent<UISprite>().spriteName);
                // The icon shows the prize of the new chest.
                Assert.True(EngineLoop.Find(duel + "resultTips/icon").activeSelf);
                // A third chest row, item3, is now active in the rush window behind the duel.
                Assert.True(EngineLoop.Find("ViewTree/MiddleLayer/IndianaCrazeView/right/item3").activeSelf);
                Client.Tap(duel + "resultTips/btn_sure");
                Client.Tap("ViewTree/MiddleLayer/IndianaCrazeView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWinWithThreeChestsHeldStaysAWinWhenTheTimeRunsOut()
        {
            // Three chests held (114.1), the fight confirmed: level 1's 10 hp beaten shows the full-chests win;
            // its 30 s running out after it leave the win shown.
            GameServer.Server server = Client.EnterWorld(Client.Shipped
                + "on 114.1\nreply 114.1 [ u8 1 | u8 2 ] [ u32 7 u8 1 u32 0 u8 0 | u32 8 u8 2 u32 0 u8 0 | u32 9 u8 1 u32 0 u8 0 ]\n");
            const string duel = "ViewTree/MiddleLayer/IndianaCrazeDuelView/";
            try
            {
                ExperienceTests.Join(285);
                // The appended script answers 114.1 with three chest entries: ids 7, 8 and 9 with
                // box kinds 1, 2 and 1. Waiting for a count of 3 makes sure they replaced the
                // shipped two.
                Client.Frames(() => Singleton<IndianaCrazeMode>.Instance.chest.Count == 3);
                Client.TapShown("ViewTree/MiddleLayer/IndianaCrazeView/btn_combat");
                // Holding three chests makes combat ask for confirmation first.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Button tap = Client.Shown(duel + "btn1").GetComponent<Button>();
                Client.Frames(() => tap.isEnabled);
                for (int i = 0; i < 10; i++) Client.Tap(duel + "btn1");
                // Waiting 31 s passes the fight's 30 s limit, so the timeout fires after the win
                // is already shown.
                EngineLoop.Wait(31f);
                // The title is still the win's sprite, and failedLabel carries the full-chests
                // message key rather than a loss.
                Assert.Equal("tiaozhanchenggong", EngineLoop.Find(duel + "resultTips/titleImg").GetComponent<UISprite>().spriteName);
                Assert.Equal("IndianaCrazeDuelView_700", EngineLoop.Find(duel + "resultTips/failedLabel").GetComponent<UILabel>().text);
                Client.Tap(duel + "resultTips/btn_sure");
                Client.Tap("ViewTree/MiddleLayer/IndianaCrazeView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLevelTabsAreOneGroupAndTheFightIsTheTabsLevel()
        {
            // Easy is on at opening; normal's tab, then easy's again leave easy alone on, and the fight is easy's: 10 hp.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Common prefix of the rush window's paths.
            const string view = "ViewTree/MiddleLayer/IndianaCrazeView/";
            try
            {
                ExperienceTests.Join(285);
                Client.Frames(() => Singleton<IndianaCrazeMode>.Instance.chest.Count == 2);
                // Tapping normal and then easy switches the selection away from easy and back.
                Client.TapShown(view + "left/normal");
                Client.Tap(view + "left/easy");
                // Reads a tab's UIToggle value, true when that tab is on.
                bool On(string tab) => EngineLoop.Find(view + "left/" + tab).GetComponent<UIToggle>().value;
                // Only easy is on. Each tap turned the previous tab off, which is how one toggle
                // group behaves.
                Assert.Equal((true, false, false), (On("easy"), On("normal"), On("hard")));
                Client.Tap(view + "btn_combat");
                // 10/10 is level 1's hp, so the fight follows the tab chosen last.
                Assert.Equal("10/10", Client.Shown("ViewTree/MiddleLayer/IndianaCrazeDuelView/exp_progress/value").GetComponent<UILabel>().text);
                // Closed directly, so no give-up confirm is raised for a fight not yet played.
                Singleton<IndianaCrazeDuelView>.Instance.CloseView();
                Client.Tap(view + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
