/*
 * Opens the practice window from the main view and switches to its spirit tab. It checks the
 * spirit id, points and slider the server's data puts there. The upgrade button must then move the
 * model on one spirit and the slider with it. The window is closed before the server stops.
 */
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PrimordialSpiritTests
    {
        [Fact]
        public void ThePracticeWindowsSpiritTabShowsTheServersSpiritAndItsUpgradeButtonMovesIt()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string spirit = "ViewTree/MiddleLayer/PrimordialSpiritView/PrimordialSpirit/";
            try
            {
                // The function grid's medicine button opens the practice window; its spirit tab.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btn_medicine");
                // The practice window opens on its medicine part; this wait comes before switching
                // tabs.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/PrimordialSpiritView/Medicine")?.activeInHierarchy == true);
                Client.Tap("ViewTree/MiddleLayer/PrimordialSpiritView/tab/ckb_primordial");
                // The slider label appears only once the spirit tab has drawn its data.
                Client.Frames(() => EngineLoop.Find(spirit + "slider/num")?.activeInHierarchy == true);

                // Spirit 3 (step 1's third point) with 250 points.
                PrimordialSpiritModel model = Singleton<PrimordialSpiritModel>.Instance;
                Assert.Equal(3u, model.currentSpiritId);
                Assert.Equal("250", EngineLoop.Find(spirit + "lingshi/spirit_point_value").GetComponent<UILabel>().text);
                // The slider reads the current spirit id over 64.
                Assert.Equal("3/64", EngineLoop.Find(spirit + "slider/num").GetComponent<UILabel>().text);
                Assert.Equal("[279800]PropertyConst.def_m + 20[-]", EngineLoop.Find(spirit + "points/3/label").GetComponent<UILabel>().text);

                Client.Tap(spirit + "btn_upgrade");
                // Waits for the upgrade reply to move the model to spirit 4; the slider then shows
                // the new id.
                Client.Frames(() => model.currentSpiritId == 4);
                Assert.Equal("4/64", EngineLoop.Find(spirit + "slider/num").GetComponent<UILabel>().text);
                Singleton<PracticeMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
