/*
 * Opens the black market through ExperienceTests.Join and buys offers from a scripted server. It
 * checks that each accepted buy marks its offer sold out and sets the coin label from the answer,
 * and that a refused buy leaves the offer on sale. Both tests stop the server in finally.
 */
using Assets.Scripts.com.game.module.BlackMarket;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BlackMarketTests
    {
        [Fact]
        public void BlackMarketOpensWithTheServersOffersAndABuyMarksTheOfferSoldOut()
        {
            // The shipped world: 500 coins; offers at slot 4 (2 of item 1001 for 100) and 5; buying slot 4 succeeds
            // and pays its 100 coins (70.1: 400), slot 5 its 300 (200).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                BlackMarketView view = Singleton<BlackMarketView>.Instance;
                ExperienceTests.Join(129);
                // Waits until the view is open and the mode holds the 500 coins of the server's
                // answer before any row is read.
                Client.Frames(() => view.IsOpened && Singleton<BlackMarketMode>.Instance.coin == 500);
                Client.Shown("ViewTree/MiddleLayer/BlackMarketView/window/part1/ScrollView/Grid/0");

                BlackMarketMode mode = Singleton<BlackMarketMode>.Instance;
                // posInfo[0] is the first row's offer, the server's slot 4.
                Assert.Equal(4, mode.posInfo[0].pos);
                Assert.Equal(5, mode.diamRefreshCountMax);
                Assert.Equal("500", view.gameObject.transform.Find("window/bottom/moneyValue").GetComponent<UILabel>().text);
                GameObject row = view.gameObject.transform.Find("window/part1/ScrollView/Grid/0").gameObject;
                // The name label joins the item name and its count: item_1001, then "X2" for 2.
                Assert.Contains("item_1001X2", row.transform.Find("mz").GetComponent<UILabel>().text);
                Assert.Equal("100", row.transform.Find("price").GetComponent<UILabel>().text);
                Assert.False(row.transform.Find("sellout").gameObject.activeSelf);

                EngineLoop.click(row);
                EngineLoop.Frames(2);
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                // The row's click opens a confirm whose tip is checked before its OK sends the
                // buy.
                Assert.Equal("BlackMarketView_500", alert.labTips.text);
                EngineLoop.click(alert.btnOk.gameObject);
                UILabel coins = view.gameObject.transform.Find("window/bottom/moneyValue").GetComponent<UILabel>();
                // The buy shows both in the mode (canBuy false) and in the label: 500 less the
                // offer's 100 gives 400.
                Client.Frames(() => !mode.posInfo[0].canBuy && coins.text == "400");
                Assert.False(mode.posInfo[0].canBuy);
                Assert.Equal("400", coins.text);
                // Slot 5 (1 of 1002 for 300) has its own answer: its row sold out, 200 of the 500. The redrawn
                // rows reuse the hidden ones (BlackMarketView.UpdateGrid), so the row is Grid/1 again.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/BlackMarketView/window/part1/ScrollView/Grid/1"));
                EngineLoop.Frames(2);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // The label takes the coins from the server's answer, not from the last label: 400
                // less 300 would give 100, but the answer gives 200.
                Client.Frames(() => !mode.posInfo[1].canBuy && coins.text == "200");
                Assert.False(mode.posInfo[1].canBuy);
                Assert.Equal("200", coins.text);
                Client.Tap("ViewTree/MiddleLayer/BlackMarketView/window/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedBuyShowsTheErrorAndLeavesTheOfferOnSale()
        {
            // The appended rule makes the server refuse the buy (70.3) with code 7003.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 70.3\nreply 70.3 u16 7003 u8 4\n");
            try
            {
                BlackMarketMode mode = Singleton<BlackMarketMode>.Instance;
                ExperienceTests.Join(129);
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/BlackMarketView/window/part1/ScrollView/Grid/0"));
                EngineLoop.Frames(2);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 7003"));

                Assert.Contains("Errorcode 7003 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // The refused offer keeps canBuy true, so its row stays on sale.
                Assert.True(mode.posInfo[0].canBuy);
                Client.Tap("ViewTree/MiddleLayer/BlackMarketView/window/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
