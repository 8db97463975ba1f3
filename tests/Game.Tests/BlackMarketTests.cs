using Assets.Scripts.com.game.module.BlackMarket;
using System.Collections.Generic;
using com.game;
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
            // 500 coins; one offer at slot 4: 2 of item 1001 for 100; buying slot 4 succeeds.
            GameServer.Server server = Client.Serve(Client.World + "on 70.1\nreply 70.1 u32 500\n" +
                "on 70.2\nreply 70.2 u16 3600 u16 1 u16 5 [ u8 4 u32 1001 u16 2 u32 100 bool true ]\non 70.3\nreply 70.3 u16 0 u8 4\n");
            try
            {
                Client.EnterWorld(server);
                BlackMarketView view = Singleton<BlackMarketView>.Instance;
                view.Show();
                Client.Frames(() => view.IsOpened && Singleton<BlackMarketMode>.Instance.coin == 500);

                BlackMarketMode mode = Singleton<BlackMarketMode>.Instance;
                Assert.Equal(4, mode.posInfo[0].pos);
                Assert.Equal(5, mode.diamRefreshCountMax);
                Assert.Equal("500", view.gameObject.transform.Find("window/bottom/moneyValue").GetComponent<UILabel>().text);
                GameObject row = view.gameObject.transform.Find("window/part1/ScrollView/Grid/0").gameObject;
                Assert.Contains("item_1001X2", row.transform.Find("mz").GetComponent<UILabel>().text);
                Assert.Equal("100", row.transform.Find("price").GetComponent<UILabel>().text);
                Assert.False(row.transform.Find("sellout").gameObject.activeSelf);

                EngineLoop.click(row);
                EngineLoop.Frames(2);
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                Assert.Equal("BlackMarketView_500", alert.labTips.text);
                EngineLoop.click(alert.btnOk.gameObject);
                Client.Frames(() => !mode.posInfo[0].canBuy);
                Assert.False(mode.posInfo[0].canBuy);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedBuyShowsTheErrorAndLeavesTheOfferOnSale()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 70.3\nreply 70.3 u16 7003 u8 4\n");
            try
            {
                Client.EnterWorld(server);
                BlackMarketMode mode = Singleton<BlackMarketMode>.Instance;
                mode.posInfo = new List<PCustomDataType.PBlackMarket> { new PCustomDataType.PBlackMarket { pos = 4, goodsId = 1001, num = 2, canBuy = true } };
                Singleton<BlackMarketControl>.Instance.request3(4);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 7003"));

                Assert.Contains("Errorcode 7003 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.True(mode.posInfo[0].canBuy);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
