/*
 * Drives the auction house screens end to end against a freshly started shipped world. Each test
 * enters the world, opens the auction through the experience screen's row 199, taps view paths and
 * waits frame by frame for the server's answers to reach labels or AuctionMode, then asserts and
 * closes both screens. The singletons (AuctionMode, SubBuyView, WaitingView) keep their state from
 * one step to the next and from one test to the next. That shared state is why the password test
 * clears isSetPsw on its way out. Client.Stop sits in every finally, so a failing assertion still
 * stops that test's server.
 */
using Assets.Scripts.com.game.module.Auction;
using com.game.module.test;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel; these tests
    /// share the same singletons and view tree, so running them side by side would mix their
    /// states.
    /// </summary>
    [Collection("AppNet")]
    public class AuctionTests
    {
        [Fact]
        public void AuctionViewShowsOnceItsFiveAnswersAndTheFirstTypesGoodsArrive()
        {
            // The shipped world: goods types weapons and armour; 1000 diamonds to spend on buys; weapons' goods on page 1 of 2,
            // goods 1001 for 250. The experience screen's limited-time auction row opens it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The instance is taken before joining because the wait below polls its
                // gameObject, which stays null until the view has been built.
                AuctionView view = Singleton<AuctionView>.Instance;
                ExperienceTests.Join(199, "ckb_xshd");
                // The null check keeps the wait false during the first frames before the view
                // exists, and the WaitingView check holds it until the loading overlay has closed.
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf && !Singleton<WaitingView>.Instance.IsOpened);
                // Clicking the first type row asks for that type's goods; the wait below ends once
                // listAuction holds the two offers the shipped world has.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/AuctionView/buyView/itemKindView/0"));
                // The ?. turns a still-null listAuction into a false wait rather than an
                // exception.
                Client.Frames(() => Singleton<AuctionMode>.Instance.listAuction?.Count == 2);
                // Two further frames let the buy tab redraw its labels from the new list before
                // they are read.
                EngineLoop.Frames(2);

                AuctionMode mode = Singleton<AuctionMode>.Instance;
                // The u suffixes are needed because price and BuyLimit are unsigned, and
                // Assert.Equal must compare values of one type.
                Assert.Equal(250u, mode.listAuction[0].price);
                Assert.Equal(1000u, mode.BuyLimit);
                Assert.Equal(2, mode.pageSum);
                Assert.Equal("weapons", mode.listTypeInfo[0].name);
                // The buy tab shows the first type's goods: page 1 of 2, not "no goods".
                SubBuyView buy = Singleton<SubBuyView>.Instance;
                Assert.True(buy.IsOpened);
                // The label reads current page over pageSum, so "1/2" agrees with pageSum being 2
                // above.
                Assert.Equal("1/2", buy.FindInChild<UILabel>("page/page").text);
                Assert.False(buy.FindChild("noItem").activeSelf);
                Assert.True(buy.FindChild("btnBuy").activeSelf);
                // Closes in the reverse order of opening: first the auction, then the experience
                // screen under it.
                Client.Tap("ViewTree/MiddleLayer/AuctionView/btnClose");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// The trailing slash lets child names be appended directly, as in View + "btnClose".
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/AuctionView/";

        /// <summary>
        /// Unlike the waits, this has no null guard, so call it only once the label is known to be
        /// shown.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        /// <summary>The experience screen's limited tab, the auction's row (199), till the house shows, and a frame more (its tabs start).</summary>
        private static void Open()
        {
            ExperienceTests.Join(199, "ckb_xshd");
            // The ?. with == true keeps the wait false while the view does not yet exist.
            Client.Frames(() => EngineLoop.Find(View)?.activeSelf == true && !Singleton<WaitingView>.Instance.IsOpened);
            EngineLoop.Frame();
        }

        private static void Close()
        {
            Client.Tap(View + "btnClose");
            Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
        }

        /// <summary>
        /// Reads a UIToggle's on state under the auction view; the tab and type-row checks use it
        /// to prove only one member of each group is on.
        /// </summary>
        private static bool On(string path) => EngineLoop.Find(View + path).GetComponent<UIToggle>().value;

        [Fact]
        public void TheTabsAndTheTypeRowsAreOneGroupEach()
        {
            // Sell, then buy again: buy alone on, its page shown. Weapons, armour, weapons again: weapons alone on, its
            // subtypes shown (swords, bows).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "toggles/sell");
                Client.Tap(View + "toggles/buy");
                Assert.True(On("toggles/buy") && !On("toggles/sell"));
                Assert.True(EngineLoop.Find(View + "buyView").activeSelf);
                Assert.False(EngineLoop.Find(View + "sellView").activeSelf);
                // Taps rows 0, 1, 0, so the check below proves that returning to a row leaves it
                // alone on.
                foreach (string row in new[] { "0", "1", "0" }) Client.TapShown(View + "buyView/itemKindView/" + row);
                Assert.True(On("buyView/itemKindView/0") && !On("buyView/itemKindView/1"));
                // Subtype index 2 is bows here, and index 1 is swords in the search test, so the
                // subtypes shown are weapons'.
                Assert.Equal("bows", Client.Shown(View + "buyView/itemKindView/subType/2/name").GetComponent<UILabel>().text);
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFirstRowIsBoughtWithinTheLimit()
        {
            // Offer 77 (item 1001 for 250) of the 1000 diamonds to spend: bought, 750 left and 950 diamonds.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                // Selects offer 77, the first row on the first page, before btnBuy buys it.
                Client.TapShown(View + "buyView/itemView/items/1/0/item");
                Client.Tap(View + "buyView/btnBuy");
                // Waits for both labels because they change together only once the buy's answer
                // has been handled; the asserts after it restate the values.
                Client.Frames(() => Text(View + "buyView/buyLimit") == "750" && Text(View + "buyView/money") == "950");
                Assert.Equal("750", Text(View + "buyView/buyLimit"));
                Assert.Equal("950", Text(View + "buyView/money"));
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ABagItemIsPutOnSaleAtTheAveragePriceAndTheBoothShowsIt()
        {
            // Item 1001 on sale: 2 others, 250 to 400, 300 on average; the fee of 3990 gold leaves 6010.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "toggles/sell");
                Client.TapShown(View + "sellView/itemsMy/0");
                // The tips window's btnFun opens the sale window for the bag item tapped just
                // before.
                Client.TapShown("ViewTree/TopUILabyer/GoodsTipsView/background/btnFun");
                const string sale = "ViewTree/TopUILabyer/AuctionSellView/";
                // The ?. covers the frames before the sale window exists; the wait ends when the
                // average from the server is drawn.
                Client.Frames(() => EngineLoop.Find(sale + "priceAverage")?.GetComponent<UILabel>().text == "300");
                Assert.Equal("250", Text(sale + "priceMin"));
                Assert.Equal("400", Text(sale + "priceMax"));
                // The sale price input starts at the average, so btnOK below lists the item at
                // 300.
                Assert.Equal("300", EngineLoop.Find(sale + "priceSell").GetComponent<UIInput>().value);
                Client.Tap(sale + "btnOK");
                // The sale's answers (71.4, 5.1, 3.5) and the booth's, asked again after it (71.2), all handled.
                Client.Settle(server);
                // Traced: 6010 + 3990 = 10000, the same gold as the relisting test's 5010 + 4990,
                // so each test starts from the world's unchanged purse.
                Assert.Equal("6010", Text("ViewTree/BaseLayer/MainView/topleft/money/huangjin/value"));
                Assert.Equal("300", Text(View + "sellView/itemsStall/0/item/money"));
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBoothsRowIsTakenDownAndTheBoothEmpties()
        {
            // After the sale (the world's story: its booth asked again as it was), the booth's offer 90 (status 2) opens the
            // sale at its price, locked; btnOK takes it off (71.10): the booth, asked again, keeps offer 91 alone (item 1002
            // for 400, its time over).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The sale is made again first because every test starts a new world with nothing
                // on its booth.
                Open();
                Client.Tap(View + "toggles/sell");
                const string sale = "ViewTree/TopUILabyer/AuctionSellView/";
                Client.TapShown(View + "sellView/itemsMy/0");
                Client.TapShown("ViewTree/TopUILabyer/GoodsTipsView/background/btnFun");
                Client.Frames(() => EngineLoop.Find(sale + "priceAverage")?.GetComponent<UILabel>().text == "300");
                Client.Tap(sale + "btnOK");
                Client.Settle(server);
                // Waits for the booth's first row to show the new sale before tapping it, or the
                // tap would hit an empty slot.
                Client.Frames(() => EngineLoop.Find(View + "sellView/itemsStall/0/item/money")?.GetComponent<UILabel>().text == "300");
                Client.Tap(View + "sellView/itemsStall/0/item");
                Client.Frames(() => EngineLoop.Find(sale + "priceSell")?.GetComponent<UIInput>().value == "300");
                // The disabled input is the lock: an offer with status 2 can only be taken down,
                // not repriced.
                Assert.False(EngineLoop.Find(sale + "priceSell").GetComponent<UIInput>().enabled);
                Client.Tap(sale + "btnOK");
                // After the take-down, offer 91 moves up to the first row, so its 400 replaces the
                // 300.
                Client.Frames(() => Text(View + "sellView/itemsStall/0/item/money") == "400");
                // The wait and the asserts after it check that no late answer puts a second row
                // back on the booth.
                EngineLoop.Wait(1);
                Assert.Equal("400", Text(View + "sellView/itemsStall/0/item/money"));
                Assert.False(EngineLoop.Find(View + "sellView/itemsStall/1").activeSelf);
                // Dump gives the text under the top layer, so Contains finds the notice key shown
                // after the take-down.
                Assert.Contains("AuctionControl_500", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBoothsListingWhoseTimeIsOverIsPutUpAgain()
        {
            // The booth's offer 91 (status 4) opens the sale at its price, open to change; btnOK puts it up again (71.12):
            // the fee for 400, 4990 gold, leaves 5010.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "toggles/sell");
                // Without a new sale, offer 91 sits in the booth's second row at 400; the wait
                // lets the booth's answer fill it first.
                Client.Frames(() => EngineLoop.Find(View + "sellView/itemsStall/1/item/money")?.GetComponent<UILabel>().text == "400");
                Client.Tap(View + "sellView/itemsStall/1/item");
                const string sale = "ViewTree/TopUILabyer/AuctionSellView/";
                Client.Frames(() => EngineLoop.Find(sale + "priceSell")?.GetComponent<UIInput>().value == "400");
                // Enabled, unlike the locked input of the take-down test, because an expired
                // listing (status 4) may be repriced before it is put up again.
                Assert.True(EngineLoop.Find(sale + "priceSell").GetComponent<UIInput>().enabled);
                Client.Tap(sale + "btnOK");
                Client.Frames(() => Text("ViewTree/BaseLayer/MainView/topleft/money/huangjin/value") == "5010");
                Assert.Contains("AuctionControl_600", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRecordsShowTheTradesAndAreCleared()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "toggles/sell");
                Client.TapShown(View + "sellView/btnRecord");
                const string records = "ViewTree/TopUILabyer/AuctionRecordView/";
                // Keeping the row object lets the test check later that this same row is hidden,
                // not just that some row is.
                GameObject sold = Client.Shown(records + "recordSell/0");
                Assert.Equal("item_1001", Text(records + "recordSell/0/name"));
                Assert.Equal("400", Text(records + "recordBuy/0/price"));
                Client.Tap(records + "btnClear");
                // The ?. chain keeps the wait false until a confirm dialog exists and shows the
                // clear prompt's key.
                Client.Frames(() => com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "AuctionRecordView_100");
                // The OK button is reached through the confirm manager, because the dialog's place
                // in the view tree is not used here.
                EngineLoop.click(com.game.Public.Confirm.ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // Cleared rows are deactivated, not removed, so the held object's activeSelf shows
                // the clear.
                Client.Frames(() => !sold.activeSelf);
                Assert.False(sold.activeSelf);
                Client.Tap(records + "btnClose");
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnOfferIsFollowedAndASearchShowsTheGoodsOffers()
        {
            // Weapons' offer 77, followed by none: its heart follows it (71.6), 1 follower. The search for
            // item_1001 lists its offer under weapons (71.11).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.TapShown(View + "buyView/itemKindView/0");
                const string row = View + "buyView/itemView/items/1/0/item/";
                // Waiting for 0 first makes sure the row is drawn before its heart is tapped, and
                // that the count starts from none.
                Client.Frames(() => Text(row + "attentionNum") == "0");
                Client.Tap(row + "iconAttention");
                Client.Frames(() => Text(row + "attentionNum") == "1");
                Assert.Equal("1", Text(row + "attentionNum"));

                Client.Tap(View + "buyView/search");
                EngineLoop.type(Client.Shown("ViewTree/TopUILabyer/AuctionSearchView/searchInput"), "item_1001");
                Client.TapShown("ViewTree/TopUILabyer/AuctionSearchView/items/1001");
                // opr switches to Search once the search results have replaced the type listing.
                Client.Frames(() => Singleton<SubBuyView>.Instance.opr == SubBuyView.Opr.Search);
                Assert.True(EngineLoop.Find(View + "buyView/itemKindView/0").GetComponent<UIToggle>().value);
                Assert.Equal("swords", Text(View + "buyView/itemKindView/subType/1/name"));
                // The name comes wrapped in NGUI's colour markup, [FFFFFF] to open and [-] to
                // close.
                Assert.Equal("[FFFFFF]item_1001[-]", Text(row + "name"));
                Close();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePasswordIsSetChangedAndDeleted()
        {
            // No password (71.30): psw opens the setting window, whose confirm sets it (71.31, then 71.30 set); psw
            // again opens the change window: btn_update's window changes it (71.33), btn_cancel's deletes it (71.32).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Both window paths are declared before try because each is used by several steps
            // below.
            const string setting = "ViewTree/MiddleLayer/AuctionPasswordSetting/";
            const string change = "ViewTree/MiddleLayer/AuctionPswChange/";
            try
            {
                Open();
                Client.Tap(View + "psw");
                EngineLoop.type(Client.Shown(setting + "inp_1"), "abc123");
                EngineLoop.type(EngineLoop.Find(setting + "inp_2"), "abc123");
                Client.Tap(setting + "confirm");
                // isSetPsw turns true only after the server confirms the new password.
                Client.Frames(() => Singleton<AuctionMode>.Instance.isSetPsw);
                // Null rather than inactive: the setting window is destroyed once the password is
                // set.
                Assert.Null(EngineLoop.Find(setting));

                Client.Tap(View + "psw");
                // With a password set, psw opens the change window, whose btn_update leads to the
                // modify window.
                Client.TapShown(change + "btn_update");
                const string modify = "ViewTree/MiddleLayer/AuctionPswModify/";
                EngineLoop.type(Client.Shown(modify + "inp_0"), "abc123");
                EngineLoop.type(EngineLoop.Find(modify + "inp_1"), "xyz789");
                EngineLoop.type(EngineLoop.Find(modify + "inp_2"), "xyz789");
                Client.Tap(modify + "confirm");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("AuctionControl_900"));
                Assert.Contains("AuctionControl_900", EngineLoop.Dump("ViewTree/TopUILabyer"));

                Client.Tap(View + "psw");
                Client.TapShown(change + "btn_cancel");
                const string cancel = "ViewTree/MiddleLayer/AuctionPswCancel/";
                // The delete window asks only for the current password, which is the one set in
                // the modify step.
                EngineLoop.type(Client.Shown(cancel + "inp_2"), "xyz789");
                Client.Tap(cancel + "confirm");
                Client.Frames(() => !Singleton<AuctionMode>.Instance.isSetPsw);
                Assert.False(Singleton<AuctionMode>.Instance.isSetPsw);
                Assert.Contains("AuctionControl_800", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Close();
            }
            finally
            {
                Singleton<AuctionMode>.Instance.isSetPsw = false; // the shipped world's next opening says none (71.30), which a later test's buy may not wait for
                Client.Stop(server);
            }
        }
    }
}
