/*
 * Drives the role window's soul tab against a scripted game server. Each test starts the server on
 * the shipped script, taps through the main view, waits frames until a label shows the expected
 * text, then checks labels and model state. OpenSoulTab, Drag and CloseRoleView are the shared
 * steps. OpenSoulTab waits on ring hole 1, so the ring's data is shown before any drag starts.
 * Every finally block closes the role window by way of the attributes tab before it stops the
 * server, so the next test finds the window closed and on its default tab.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, and these share singletons and the
    /// engine loop.
    /// </summary>
    [Collection("AppNet")]
    public class SoulTests
    {
        [Fact]
        public void TheSoulButtonOpensTheSoulTabWithTheBagAndTheRingTheServerGives()
        {
            // The returned server must reach Client.Stop in the finally block, even when an assert
            // fails.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string soul = "ViewTree/MiddleLayer/RoleView/Soul/";
            try
            {
                // The function grid behind the head, then its soul button.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
                // The labels fill only after the server's answer, so the asserts below would read
                // blank text without this wait.
                Client.Frames(() => EngineLoop.Find(soul + "right/Grid/2/icon/lv")?.GetComponent<UILabel>().text == "Lv.1");

                // The bag: soul 50001 at level 3, 50002 at level 1; the ring: 50002 at level 2 in hole 1.
                var souls = (System.Collections.Generic.Dictionary<Com.Game.Module.Soul.SoulRepos, System.Collections.Generic.List<PCustomDataType.PSoul>>)Reach.Get(Reach.Instance("Com.Game.Module.Soul.SoulMode"), "DicAllSoul");
                // 901 is the id of the bag's first entry, the level 3 soul that grid slot 1 shows.
                Assert.Equal(901u, souls[Com.Game.Module.Soul.SoulRepos.bag][0].id);
                Assert.Equal("Lv.3", EngineLoop.Find(soul + "right/Grid/1/icon/lv").GetComponent<UILabel>().text);
                // The bag holds two souls, so slot 3 shows no level.
                Assert.Equal("", EngineLoop.Find(soul + "right/Grid/3/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("Lv.2", EngineLoop.Find(soul + "left/role/1/icon/lv").GetComponent<UILabel>().text);
                // Hole 2 is empty, so its level label is blank.
                Assert.Equal("", EngineLoop.Find(soul + "left/role/2/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("1200", EngineLoop.Find(soul + "left/curentOwn/count").GetComponent<UILabel>().text);
                // The soul toggle being on shows that the soul button opened this tab rather than
                // the attributes tab.
                Assert.True(Singleton<RoleView>.Instance.FindInChild<UIToggle>("left/ckb_soul").value);
            }
            finally
            {
                Singleton<RoleView>.Instance.CloseView();
                // The window keeps the tab it was last opened on: back to the attributes for the next.
                Singleton<RoleView>.Instance.OpenProView();
                Singleton<RoleView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The trailing slash lets the helpers append relative paths directly.
        /// </summary>
        private const string Soul = "ViewTree/MiddleLayer/RoleView/Soul/";

        /// <summary>The soul tab with the bag's and the ring's souls shown.</summary>
        private static void OpenSoulTab()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
            Client.Frames(() => EngineLoop.Find(Soul + "left/role/1/icon/lv")?.GetComponent<UILabel>().text == "Lv.2");
        }

        /// <summary>A finger pressed on a soul's icon and dragged onto another's, then lifted.</summary>
        private static void Drag(string from, string onto)
        {
            // Press, drag and release make one gesture and must come in this order. The drop lands
            // on the object passed to dragOnto.
            EngineLoop.press(EngineLoop.Find(Soul + from));
            EngineLoop.dragOnto(EngineLoop.Find(Soul + onto));
            EngineLoop.release();
        }

        /// <summary>
        /// Same sequence as the first test's finally block: close, reopen on the attributes tab,
        /// close again.
        /// </summary>
        private static void CloseRoleView()
        {
            Singleton<RoleView>.Instance.CloseView();
            Singleton<RoleView>.Instance.OpenProView();
            Singleton<RoleView>.Instance.CloseView();
        }

        [Fact]
        public void ABagSoulDraggedOntoAnEmptyHoleIsWornThere()
        {
            // Shipped (81.3): bag soul 901 (level 3) leaves the bag and is worn in hole 2.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenSoulTab();
                // Grid slot 1 holds the level 3 soul, and hole 2 is empty.
                Drag("right/Grid/1/icon", "left/role/2/icon");
                UILabel worn = EngineLoop.Find(Soul + "left/role/2/icon/lv").GetComponent<UILabel>();
                // The label is fetched once and polled, so the hole must keep the same label
                // object across the server's refresh.
                Client.Frames(() => worn.text == "Lv.3");
                Assert.Equal("Lv.3", worn.text);
                // After 901 leaves the bag, the level 1 soul that sat in slot 2 moves up to slot
                // 1.
                Assert.Equal("Lv.1", EngineLoop.Find(Soul + "right/Grid/1/icon/lv").GetComponent<UILabel>().text);
            }
            finally
            {
                CloseRoleView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ABagSoulDroppedOnAWornOneIsEatenAfterTheConfirm()
        {
            // Shipped (81.4): worn soul 903 eats bag soul 902 and rises to level 3.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenSoulTab();
                // Slot 2 holds the level 1 bag soul, and hole 1 already wears the level 2 soul, so
                // the drop asks for a confirmation.
                Drag("right/Grid/2/icon", "left/role/1/icon");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                UILabel worn = EngineLoop.Find(Soul + "left/role/1/icon/lv").GetComponent<UILabel>();
                Client.Frames(() => worn.text == "Lv.3");
                Assert.Equal("Lv.3", worn.text);
            }
            finally
            {
                CloseRoleView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheExchangeListsItsSoulsAndExchangesOneForChips()
        {
            // Shipped: tab 1 lists souls 50001 (20 chips) and 50002 (50, more than the 30 held); 50001's confirm exchanges
            // it (81.7): 10 chips left (81.9).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The exchange view sits on the TopUILabyer layer, spelled as it stands in the scene.
            const string view = "ViewTree/TopUILabyer/SoulExchangeView/";
            try
            {
                OpenSoulTab();
                Client.Tap(Soul + "left/btn_duihuan");
                // Rows are named by soul id, so waiting for 50002's row ensures the whole list is
                // built.
                Client.Shown(view + "right/ScrollView/grid/50002");
                // Both souls fit on a single page.
                Assert.Equal("1/1", EngineLoop.Find(view + "page/page").GetComponent<UILabel>().text);
                // Only 50001 is affordable: 20 of the 30 chips held, against 50 for 50002; 30 − 20
                // leaves 10.
                Client.Tap(view + "right/ScrollView/grid/50001");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                UILabel count = EngineLoop.Find(view + "count").GetComponent<UILabel>();
                // Contains is used rather than Equal because the count label may carry more than
                // the bare number.
                Client.Frames(() => count.text.Contains("10"));
                Assert.Contains("10", count.text);
                Client.Tap(view + "btn_close");
            }
            finally
            {
                CloseRoleView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSoulTabOpenedAgainShowsItsHuntRow()
        {
            // The role window is destroyed on close: opened again, the soul tab builds its hunt row anew.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/btn_close");
                // The second soul tap has no head tap before it, so the function grid is still
                // open after the window's close.
                Client.Tap("ViewTree/BaseLayer/MainView/gongneng/grid/btnSoul");
                Client.Frames(() => Singleton<RoleView>.Instance.IsOpened);
                // Shown returns the hunt row's price label for type 2 once it is displayed; here
                // it reads 20.
                Assert.Equal("20", Client.Shown("ViewTree/MiddleLayer/RoleView/Soul/right/type/2/price").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<RoleView>.Instance.CloseView();
                Singleton<RoleView>.Instance.OpenProView();
                Singleton<RoleView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
