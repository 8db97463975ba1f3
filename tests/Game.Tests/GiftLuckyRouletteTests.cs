/*
 * Checks the gift roulette windows in a served shipped world. The roulette mode singleton needs
 * both roulettes from the server before the main screen's button is pressed. Choosing a roulette
 * from the menu fetches its reward log, and the one-spin button opens the rewards view with ten
 * item cells. Two tests close a window and open it again to check that the reloaded window fills
 * its children anew. Each test closes what it opened, so the next one starts from the main screen.
 */
using com.game.module.GiftLuckyRoulette;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GiftLuckyRouletteTests
    {
        [Fact]
        public void TenSpinsOfTheRouletteTheServerListsShowTheirRewards()
        {
            // The shipped world: roulettes "wheel" (20 of 30 spins left at 10) and "disc" run, so the
            // main screen shows their button; ten spins of the wheel give the ten rewards.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GiftLuckyRouletteMode mode = Singleton<GiftLuckyRouletteMode>.Instance;
                // The server sends the roulette list after entering, so the test waits until both
                // entries are in before touching the button.
                Client.Frames(() => mode.infoList.Count == 2);
                Assert.Equal("wheel", mode.GetRouletteVOByID(1).name);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_roulette"));
                // The window shows once the chosen roulette's log is in.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/GiftLuckyRoulette/menu_grid/btn_menu(Clone)"));
                // The chosen roulette's log is keyed by its id; id 1 is the wheel, as the
                // assertion above shows.
                Client.Frames(() => mode.rewardLogDic.ContainsKey(1));
                Assert.Equal("wheel", mode.currRouletteVO.name);
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/GiftLuckyRoulette/btn_openOne"));
                GiftLuckyRouletteRewardView view = Singleton<GiftLuckyRouletteRewardView>.Instance;
                Client.Frames(() => view.IsOpened);
                // The cells are filled after the view opens, so the test waits for the first cell
                // to become active before it reads the item ids below.
                Client.Frames(() => view.FindChild("icon/0").activeSelf);
                // The cells are named 0 to 9, one for each of the ten spins; the last holds item
                // 1002 and the first holds 1001.
                Assert.Equal(1002u, view.FindChild("icon/9").GetComponent<ItemContainer>().GoodsId);
                Assert.Equal(1001u, view.FindChild("icon/0").GetComponent<ItemContainer>().GoodsId);
                // Spins are still left after these ten, so the again button stays enabled.
                Assert.True(view.FindChild("btn_again").GetComponent<Button>().isEnabled);
                EngineLoop.click(view.FindChild("btn_ok"));
                Assert.False(view.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/GiftLuckyRoulette/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRouletteWindowOpenedAgainShowsItsRoulette()
        {
            // Destroyed on close: the window loaded again selects its roulette and fills six log rows of its own.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The prefix for every path under the roulette window.
            const string view = "ViewTree/MiddleLayer/GiftLuckyRoulette/";
            try
            {
                Client.Frames(() => Singleton<GiftLuckyRouletteMode>.Instance.infoList.Count == 2);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_roulette"));
                // TapShown waits for the window before closing it, so the second press loads the
                // window afresh.
                Client.TapShown(view + "btn_close");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_roulette"));
                // The reopened window is the TurnPlate namespace's view singleton; waiting for it
                // to open lets the label reads below see its loaded children.
                Client.Frames(() => Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened);
                Assert.Equal("d2", Client.Shown(view + "right_bottom/lab_activity_explain").GetComponent<UILabel>().text);
                Assert.Equal("GiftLuckyRouletteView_300", EngineLoop.Find(view + "lab_surplus").GetComponent<UILabel>().text);
                // Counting the grid's children checks that the reloaded window filled its log rows
                // and did not leave them empty.
                Assert.Equal(7, EngineLoop.Find(view + "right_up/logGrid").transform.childCount);
            }
            finally
            {
                // Closing in finally returns to the main screen for the next test, even when an
                // assertion failed.
                Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRewardsWindowOpenedAgainShowsTheNextTenSpins()
        {
            // Destroyed on its ok: the rewards' window loaded again shows the next ten rewards in its new cells.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/GiftLuckyRoulette/";
            try
            {
                GiftLuckyRouletteMode mode = Singleton<GiftLuckyRouletteMode>.Instance;
                Client.Frames(() => mode.infoList.Count == 2);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_roulette"));
                EngineLoop.click(Client.Shown(view + "menu_grid/btn_menu(Clone)"));
                Client.Frames(() => mode.rewardLogDic.ContainsKey(1));
                GiftLuckyRouletteRewardView rewards = Singleton<GiftLuckyRouletteRewardView>.Instance;
                EngineLoop.click(Client.Shown(view + "btn_openOne"));
                // The test waits for the view to be open and its first cell filled before it
                // clicks ok.
                Client.Frames(() => rewards.IsOpened && rewards.FindChild("icon/0").activeSelf);
                EngineLoop.click(rewards.FindChild("btn_ok"));
                // The second spin opens the rewards view again, which builds its cells anew after
                // ok destroyed it.
                EngineLoop.click(Client.Shown(view + "btn_openOne"));
                Client.Frames(() => rewards.IsOpened && rewards.FindChild("icon/0").activeSelf);
                Assert.Equal(1001u, rewards.FindChild("icon/0").GetComponent<ItemContainer>().GoodsId);
                Assert.Equal(1002u, rewards.FindChild("icon/9").GetComponent<ItemContainer>().GoodsId);
                EngineLoop.click(rewards.FindChild("btn_ok"));
            }
            finally
            {
                Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
