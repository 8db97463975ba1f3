/*
 * These tests exercise the act exchange: ExchangeMode takes the offers and answers from the
 * server, and ActExchangeView shows them as rows with a cost, an exchange button and a count left.
 * Some tests start the server with Client.Serve and enter the world separately, so that a log can
 * be passed in or extra script lines appended to the shipped world. The script lines use the form
 * "on" followed by "reply", as the refusal test shows. The exchange window is reached through
 * ExperienceTests.Join(97, "ckb_jjkq"), and ExperienceView is closed at the end so the next test
 * starts from the main screen.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using Com.Game.Module.Exchange;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ExchangeTests
    {
        [Fact]
        public void ExchangeViewShowsTheOffersTheServerSends()
        {
            // The shipped offers: "offer_7" (day limit 5), 2 of item 1002 for 3 of item 1001, 4 left; and offer 8.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                ExchangeMode mode = Singleton<ExchangeMode>.Instance;
                ActExchangeView view = Singleton<ActExchangeView>.Instance;
                Transform ui = null;
                // The experience screen's third tab: row 97 opens the exchange by its guide id.
                ExperienceTests.Join(97, "ckb_jjkq");
                // Both the view being open and at least one offer being held are needed before the
                // asserts index ActExchanges[0].
                Client.Frames(() => view.IsOpened && mode.ActExchanges.Count > 0);
                ui = view.gameObject.transform;

                Assert.Equal(7, mode.ActExchanges[0].id);
                Assert.Contains(1001u, mode.ExchangeGoodsIds);
                Assert.Equal("1/1", ui.Find("all/page/page").GetComponent<UILabel>().text);
                Assert.Equal("offer_7", ui.Find("all/scrollView/grid/item/name").GetComponent<UILabel>().text);
                // The "none" child is the empty-list marker, and it stays hidden while an offer is
                // listed.
                Assert.False(ui.Find("all/none").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/ActExchangeView/all/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void OneExchangeOfOfferSevenShowsTheTwoItGives()
        {
            // Offer 7 gives 2 of item 1002 an exchange; the window asks one, and the shipped 16.2 answers the count exchanged.
            StringWriter log = new ServerLog();
            // The server writes to the passed StringWriter, which lets the test wait on the text
            // "reply 16.2" instead of on a UI change.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(97, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/ActExchangeView/all/scrollView/grid/item/btn_exchange");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => log.ToString().Contains("reply 16.2"));

                // The alert's first entry is a cloned child named 1(Clone), and Shown is used to
                // wait for it before its labels are read.
                Assert.Equal("item_1002", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                Assert.Equal("2", EngineLoop.Find("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/num").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap("ViewTree/MiddleLayer/ActExchangeView/all/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void OnlyAnAcceptedExchangeLowersTheCountLeft()
        {
            // Offer 7 has 4 left; to the exchange asked the server answers a refusal (code 77), then an accepted exchange of 2.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 16.2\nreply 16.2 u16 77 u16 7 u16 1\nreply 16.2 u16 0 u16 7 u16 2\n");
            try
            {
                Client.EnterWorld(server);
                ExchangeMode mode = Singleton<ExchangeMode>.Instance;
                List<int> codes = new List<int>();
                // Every dataUpdated code is collected, so the test can wait for each answer by the
                // constant it raises.
                mode.dataUpdated += (sender, code) => codes.Add(code);
                mode.RequestActExchange();
                // The offers must be held before DoExchange, or the accepted reply would have no
                // offer 7 to update.
                Client.Frames(() => codes.Contains(ExchangeMode.UPDATE_ACT_EXCHANGE));
                mode.DoExchange(7, 1);
                Client.Frames(() => codes.Contains(ExchangeMode.UPDATE_DO_ACT_EXCHANGE));

                // The refusal surfaces as an error text in TopUILabyer, and the offer's count is
                // left alone. Only the accepted reply's count of 2 is what the next assert finds.
                Assert.Contains("Errorcode 77 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal(2, mode.ActExchanges[0].count);
                Assert.Equal(7, mode.DoActExchangeId);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnExchangeTakesItsCostFromTheBag()
        {
            // Offer 7 asks 3 of item 1001; the shipped 16.2 comes after the bag's change (5.1: the shipped 3 paid, none
            // left, 2 of item 1002 given), so the offer's cost shows 3 fewer.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Row = "ViewTree/MiddleLayer/ActExchangeView/all/scrollView/grid/item/";
            try
            {
                ExperienceTests.Join(97, "ckb_jjkq");
                UILabel cost = Client.Shown(Row + "num0").GetComponent<UILabel>();
                // The wait ends once the cost label shows its need of 3 as "held/3".
                Client.Frames(() => cost.text.EndsWith("/3"));
                // The held count is read rather than assumed because stacks from earlier tests
                // stay in the bag.
                string before = cost.text; // the bag's 1001 (an earlier test's stacks stay beside the shipped 3)
                Client.Tap(Row + "btn_exchange");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => cost.text != before);
                // For example, a label reading "5/3" before the exchange must read "2/3" after it,
                // since 5 - 3 = 2.
                Assert.Equal((int.Parse(before.Split('/')[0]) - 3) + "/3", cost.text);
                Client.TapShown("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap("ViewTree/MiddleLayer/ActExchangeView/all/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
