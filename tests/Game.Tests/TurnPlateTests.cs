/*
 * Drives the client against a local game server to check the roulette window. After entering the
 * world, the test waits for the pushed roulette list and taps the main view's roulette button. It
 * then moves from the tab the window opens on to the first tab and waits for that tab's winners
 * log to fill its rows. The server is stopped in finally, so a failed assertion does not leave it
 * running.
 */
using com.game.module.GiftLuckyRoulette;
using com.game.module.main;
using com.game.module.test;
using com.game.module.TurnPlate;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in the AppNet collection run one after another under xUnit, so they never use the
    /// shared client at the same time.
    /// </summary>
    [Collection("AppNet")]
    public class TurnPlateTests
    {
        [Fact]
        public void RouletteButtonOpensTheWheelOnceItsWinnersLogArrives()
        {
            // Roulettes 1 "wheel" and 2 "disc" pushed on entering; the wheel's log: "rose" won 2 of item 1002.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                GiftLuckyRouletteMode mode = Singleton<GiftLuckyRouletteMode>.Instance;
                // The button works from the pushed roulettes, so the tap waits until infoList has
                // entries.
                Client.Frames(() => mode.infoList.Count > 0);
                GiftLuckyRouletteView view = Singleton<GiftLuckyRouletteView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_roulette");
                Client.Frames(() => view.IsOpened && view.gameObject.activeSelf);
                // The window opens on the second roulette; the wheel's tab asks for its log and fills the rows.
                Client.Frames(() => view.gameObject.transform.Find("menu_grid").GetChild(2).GetComponent<UIToggle>().value);
                EngineLoop.Frames(2);
                // The tap should land on the wheel's tab, and the check that follows proves it by
                // seeing the second tab's toggle turned off.
                Client.Tap("ViewTree/MiddleLayer/GiftLuckyRoulette/menu_grid/btn_menu(Clone)");
                Assert.False(view.gameObject.transform.Find("menu_grid").GetChild(2).GetComponent<UIToggle>().value);
                UILabel winner = view.gameObject.transform.Find("right_up/logGrid").GetChild(1).Find("name").GetComponent<UILabel>();
                // The log arrives after the tab asks for it, so the row's name is read only once
                // it is no longer empty.
                Client.Frames(() => winner.text != "");

                Assert.Equal("rose", mode.dicLog[1][0].name);
                Assert.Equal("wheel", view.gameObject.transform.Find("menu_grid").GetChild(1).Find("background/label").GetComponent<UILabel>().text);
                Assert.Equal("disc", view.gameObject.transform.Find("menu_grid").GetChild(2).Find("background/label").GetComponent<UILabel>().text);
                // The name carries NGUI colour markup in front of it, so the comparison includes
                // that prefix.
                Assert.Equal("[8f602f]rose", winner.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
