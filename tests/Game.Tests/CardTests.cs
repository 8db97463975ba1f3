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
            // The shipped world: a round is running (state 1) with 7 draws left and the card at place 3 owned.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
                // The shop is the tab the window opens on.
                Transform shop = Client.Shown("ViewTree/MiddleLayer/CardView/cardShop/view2").transform.parent;
                Client.Frames(() => shop.Find("view2/remainTime").GetComponent<UILabel>().text == "7");

                Assert.Equal(7u, CardMode.Instance.cardInfo.drawTimes);
                Assert.Equal(501u, CardMode.Instance.cardInfo.list[0].id);
                Assert.Equal("7", shop.Find("view2/remainTime").GetComponent<UILabel>().text);
                Assert.Equal("[FFFFFF]card_501[-]", shop.Find("view2/cardItem3/card/name").GetComponent<UILabel>().text);
                Assert.False(shop.Find("view1").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/CardView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheCardWindowOpenedAgainShowsItsShop()
        {
            // Destroyed on close: the window loaded again builds its bag cells anew and fills its shop.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
                Client.TapShown("ViewTree/MiddleLayer/CardView/btn_close");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
                Client.Frames(() => CardView.Instance.IsOpened);
                UILabel left = Client.Shown("ViewTree/MiddleLayer/CardView/cardShop/view2/remainTime").GetComponent<UILabel>();
                Client.Frames(() => left.text == "7");
                Assert.Equal("7", left.text);
                Assert.Equal("1/1", EngineLoop.Find("ViewTree/MiddleLayer/CardView/right/page").GetComponent<UILabel>().text);
            }
            finally
            {
                CardView.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
