/*
 * Drives the client through the bag screen against a scripted game server. Each test empties the
 * goods earlier tests left and enters the shipped world, sometimes with an extra reply rule
 * appended to its script. It taps views by their paths under ViewTree, waits frames until a label
 * or flag changes, then asserts and stops the server in finally. Slots are read by child index on
 * a page, which counts from 0.
 */
using com.game;
using com.game.module.Bag;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, which these need because they all
    /// drive one client and its singletons.
    /// </summary>
    [Collection("AppNet")]
    public class BagTests
    {
        private const string Bag = "ViewTree/MiddleLayer/BagView/";

        /// <summary>
        /// Returns the count label text of a slot child on the first page. It returns null when the
        /// label is missing or not active in the hierarchy, so null means the slot shows no count,
        /// which the use step relies on to see a slot emptied.
        /// </summary>
        private static string Count(string slot)
        {
            GameObject num = EngineLoop.Find(Bag + "content/PageView/0/" + slot + "/num");
            return num != null && num.activeInHierarchy ? num.GetComponent<UILabel>().text : null;
        }

        /// <summary>The goods of earlier tests' worlds go (one client for all tests): the bag is the shipped world's.</summary>
        private static void EmptyBag()
        {
            // The keys are copied into a new list first, so the ids passed are a snapshot of what
            // AllDic holds now, not the dictionary being emptied.
            GoodsMode.Instance.DeleteGoods(1, new System.Collections.Generic.List<uint>(GoodsMode.Instance.AllDic.Keys));
        }

        [Fact]
        public void TheBagListsTheServersGoodsAndUsesSellsAndTidiesThem()
        {
            // The shipped world: 5 of item 400027 in slot 1, 20 of item 100001 in slot 3, an
            // equipment in slot 4 (GoodsView lays its 20 slots 5 a row, from its description).
            EmptyBag();
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                // Slot n in the comment above is child n - 1, so "2" is slot 3; its count of 20
                // shows the server's goods have reached the view.
                Client.Frames(() => Count("2") == "20");
                EngineLoop.Frames(5); // the item tab's toggle starts on
                Assert.Equal("5", Count("0"));
                Assert.True(EngineLoop.Find(Bag + "content/PageView/0/3/identify").activeSelf);

                // Use uses all 5 (5.4): the slot empties and what they gave shows.
                Client.Tap(Bag + "content/PageView/0/0");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
                // A null count means the first slot lost its label, so all 5 were used; the wait
                // also needs the new-items alert open, since the one answer does both.
                Client.Frames(() => Count("0") == null && Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
                Assert.Equal("10", Count("1"));
                Assert.True(Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
                // The alert is a shared singleton, closed here before the next taps on the bag.
                Singleton<CommonNewItemsAlertView>.Instance.CloseView();

                // Sell one of item 100001 (5.5).
                Client.Tap(Bag + "content/PageView/0/2");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_sell");
                Client.TapShown("ViewTree/MiddleLayer/GoodsSellView/btn_sell");
                // The sell takes two taps, the detail's sell and then the sell view's own button;
                // only then does slot 3 drop from 20 to 19.
                Client.Frames(() => Count("2") == "19");
                Assert.Equal("19", Count("2"));

                // Tidy (5.17): the equipment moves up from slot 4 to slot 3.
                Client.Tap(Bag + "btn_sort");
                // The tidy is seen in two steps: the marker first leaves child "3" (slot 4), then
                // the assert finds it on child "2" (slot 3), so the equipment moved up rather than
                // vanished.
                Client.Frames(() => !EngineLoop.Find(Bag + "content/PageView/0/3/identify").activeSelf);
                Assert.True(EngineLoop.Find(Bag + "content/PageView/0/2/identify").activeSelf);
                Client.Tap(Bag + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBagsSizePushedOnEnteringOpensEverySlotItsGoodsStandIn()
        {
            // Shipped: 100 open slots (5.16 pushed); every goods' slot is within them.
            EmptyBag();
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.Frames(() => Count("2") == "20");
                // The label is the count of occupied positions, a slash and the size: with 3
                // occupied slots it reads "3/100".
                Assert.Equal(GoodsMode.Instance.goodsPosDic.Count + "/100", EngineLoop.Find(Bag + "lab_capacity").GetComponent<UILabel>().text);
                Assert.All(GoodsMode.Instance.AllDic.Values, goods => Assert.True(goods.pos <= GoodsMode.Instance.capacity));
                Client.Tap(Bag + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ALockedBagCellsTapOpensIt()
        {
            // Shipped: page 6's first cell, slot 101, is locked; its tap opens it (5.16 of store 1): the bag's size 101.
            EmptyBag();
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                // The bar's buttons count from 1 and PageView's pages from 0, so pageBar/6 shows
                // PageView/5. At 20 slots a page, pages 1 to 5 hold slots 1 to 100, so
                // PageView/5/0 is slot 101.
                Client.TapShown(Bag + "pageBar/6");
                BagItemView cell = Client.Shown(Bag + "content/PageView/5/0").GetComponent<BagItemView>();
                Assert.True(cell.isLock);
                Client.Tap(Bag + "content/PageView/5/0");
                // The server's answer unlocks the cell, and the capacity then ends in "/101". Cell
                // 5/1, slot 102, must stay locked, so one tap opens one slot.
                Client.Frames(() => !cell.isLock);
                Assert.EndsWith("/101", EngineLoop.Find(Bag + "lab_capacity").GetComponent<UILabel>().text);
                Assert.True(EngineLoop.Find(Bag + "content/PageView/5/1").GetComponent<BagItemView>().isLock);
                Client.Tap(Bag + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheChooseOneGiftShowsWhatItOffersAndGivesThePickedGoods()
        {
            // Shipped: the gift 610260 in slot 90; its use asks what it offers (5.26: 2 of 1001 or 3 of 1002), the second's
            // btn_open and its confirm take it (5.25): the gift goes and the 3 of 1002 come into slot 91.
            EmptyBag();
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string grid = "ViewTree/MiddleLayer/SelectGiftView/duihuan/StoreView/mainView/right/goodsListContainer/grid/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                // Slot 90 is (90 - 1) / 20 = 4 remainder 9, so PageView/4/9 on pageBar/5; slot 91
                // is PageView/4/10.
                Client.TapShown(Bag + "pageBar/5");
                Client.TapShown(Bag + "content/PageView/4/9");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
                // The offer rows are clones; "01(Clone)#1" is the second one, whose name must read
                // item_1002 before its btn_open is tapped.
                Assert.Equal("item_1002", Client.Shown(grid + "01(Clone)#1/mz").GetComponent<UILabel>().text);
                Client.Tap(grid + "01(Clone)#1/btn_open");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // The num label of cell 10 may not exist yet, hence the null-conditional.
                Client.Frames(() => EngineLoop.Find(Bag + "content/PageView/4/10/num")?.GetComponent<UILabel>().text == "3");
                Assert.Equal("3", EngineLoop.Find(Bag + "content/PageView/4/10/num").GetComponent<UILabel>().text);
                Assert.False(Singleton<Assets.Scripts.com.game.module.Role.Goods.SelectGiftView>.Instance.IsOpened);
                Assert.Equal(0, GoodsMode.Instance.getGoodsCountInBag(610260));
                Singleton<CommonNewItemsAlertView>.Instance.CloseView();
                Client.Tap(Bag + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedUseShowsItsErrorAndLeavesTheGoods()
        {
            EmptyBag();
            // The appended rule makes the server answer the use (5.4) with error code 77.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 5.4\nreply 5.4 u16 77 u32 101 u16 5 [ ]\n");
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.Frames(() => Count("0") == "5");
                EngineLoop.Frames(5);
                Client.Tap(Bag + "content/PageView/0/0");
                Client.TapShown("ViewTree/HighLayer/GoodsDetailView/background/btn_use");
                // The error text is found by dumping the top label layer; the client shows code 77
                // as not defined.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 77"));
                Assert.Contains("Errorcode 77 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal("5", Count("0"));
                Assert.True(EngineLoop.Find("ViewTree/HighLayer/GoodsDetailView").activeSelf);
                Client.Tap(Bag + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void GoodsSourceListsTheStagesOfThePanelsKindThatDropTheGoods()
        {
            // Stage 29901 (an elite stage, subtype 1) shows item 1001 among its drops.
            GameServer.Server server = Client.Serve("");
            try
            {
                Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(12, null, 1001, null);
                GoodsSourceView view = Singleton<GoodsSourceView>.Instance;
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(1);

                Transform root = view.gameObject.transform;
                Assert.Contains("item_1001", root.Find("lab_goodsName").GetComponent<UILabel>().text);
                // Rows are named by stage id. Row 29901's num label shows its chapter key and
                // fbicn its icon sprite, and lab_desc stays hidden while the list has a row.
                Transform row = root.Find("panel/gr_list/29901");
                Assert.Equal("chapter_29800", row.Find("num").GetComponent<UILabel>().text);
                Assert.Equal("3001", row.Find("fbicn").GetComponent<UISprite>().spriteName);
                Assert.False(root.Find("panel/lab_desc").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
