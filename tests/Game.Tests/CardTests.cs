using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Card;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CardTests
    {
        [Fact]
        public void TheCardShopShowsTheRunningRoundFromTheServer()
        {
            // A round is running (state 1) with 7 draws left and the card at place 3 owned.
            GameServer.Server server = Client.Serve(Client.World + "on 110.1\nreply 110.1 u32 0 u32 7 u8 1 [ u32 501 u8 1 u8 3 ]\n" +
                "on 110.5\nreply 110.5 [ u32 1 u8 1 [ u32 501 ] ]\n");
            try
            {
                Client.EnterWorld(server);
                MainTopGongNengView functions = Singleton<MainTopGongNengView>.Instance;
                functions.OpenView();
                EngineLoop.click(functions.FindChild("grid/btnCard"));
                Client.Frames(() => Singleton<CardView>.Instance.IsOpened);
                EngineLoop.click(Singleton<CardView>.Instance.FindChild("function/btn1")); // the shop tab
                Transform shop = Singleton<CardView>.Instance.gameObject.transform.Find("cardShop");
                Client.Frames(() => CardMode.Instance.cardInfo != null && shop.Find("view2").gameObject.activeSelf);

                Assert.Equal(7u, CardMode.Instance.cardInfo.drawTimes);
                Assert.Equal(501u, CardMode.Instance.cardInfo.list[0].id);
                Assert.Equal("7", shop.Find("view2/remainTime").GetComponent<UILabel>().text);
                Assert.False(shop.Find("view1").gameObject.activeSelf);
                Singleton<CardView>.Instance.CloseView();
                functions.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
