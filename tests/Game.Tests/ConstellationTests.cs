using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ConstellationTests
    {
        [Fact]
        public void TheConstellationsListTheirCellsWithNamesAndTheExtraCellsPrices()
        {
            // The shipped world: the experience screen's constellation row; the cells' names and the
            // extra cells' prices (36 of them, so two pages of 24 cells).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                const string Common = "ViewTree/MiddleLayer/ConstellationView/common/";
                ExperienceTests.Join(142);
                Transform page0 = Client.Shown(Common + "svGrid/grid/0/12").transform.parent;
                Assert.Equal("constellation_0", page0.Find("0/name").GetComponent<UILabel>().text);
                Assert.Equal("constellation_12", page0.Find("12/name").GetComponent<UILabel>().text);
                Assert.Equal("10", page0.Find("12/price").GetComponent<UILabel>().text);
                Assert.Equal(24, page0.parent.Find("1").childCount);
                Assert.True(EngineLoop.Find(Common + "page/1").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ConstellationView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWornPieceIsTakenOffAndPutBackAndALockedPlaceOpens()
        {
            // The shipped world: place 1 holds equipment 20001 (store 9, its hp 30); its tips' button
            // takes it off into the bag (5.20), the bag's tips put it back on; place 12's confirm opens it
            // (5.16, then 5.24: one extra place).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/ConstellationView/";
            const string Button = "ViewTree/TopUILabyer/EquiptTipsView/btnGrid/btn_temp(Clone)";
            try
            {
                ExperienceTests.Join(142);
                UILabel attr = Client.Shown(View + "scrollView/attrs/0").GetComponent<UILabel>();
                Assert.Contains("30", attr.text);
                Client.Tap(View + "common/svGrid/grid/0/0");
                Client.TapShown(Button);
                Client.Shown(View + "common/svGrid/grid/0/0/name");
                Assert.False(attr.gameObject.activeSelf);
                // The place empties at 5.2; the bag lists the piece only once the take-off is done (5.20): until
                // then its first cell holds the bag's own piece 21003 (id 140), which the put-on would send.
                Client.Frames(() => EngineLoop.Find(View + "SimpleBag/equipList/0")?.GetComponent<ItemContainer>()?.Id == 120);
                Client.TapShown(View + "SimpleBag/equipList/0");
                Client.TapShown(Button);
                Client.Frames(() => attr.gameObject.activeSelf);
                Assert.False(EngineLoop.Find(View + "common/svGrid/grid/0/0/name").activeSelf);
                Client.Tap(View + "common/svGrid/grid/0/12");
                EngineLoop.click(Client.Shown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding"));
                Client.Frames(() => !EngineLoop.Find(View + "common/svGrid/grid/0/12/lock").activeSelf);
                Assert.True(EngineLoop.Find(View + "common/svGrid/grid/0/13/lock").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ConstellationView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
