using com.game.consts;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.FastBuy;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FastBuyTests
    {
        [Fact]
        public void FastBuyViewShowsTheGoodsAndBuysTheCountChosen()
        {
            // Up to 99 of item 1001 at 10 diamonds each, as the shop opens it; one more, then buy.
            ushort bought = 0;
            FastBuyView view = Singleton<FastBuyView>.Instance;
            view.Open(1001, 99, 10, StoreShopConst.MoneyType.Diamond, n => bought = n);
            EngineLoop.Frames(5);
            Assert.True(view.IsOpened);
            Transform ui = view.gameObject.transform;
            Assert.Equal("item_1001", ui.Find("window/name").GetComponent<UILabel>().text);
            Assert.Equal("10", ui.Find("window/price/value").GetComponent<UILabel>().text);

            EngineLoop.click(ui.Find("window/num/btn_a").gameObject);
            Assert.Equal("20", ui.Find("window/need/value").GetComponent<UILabel>().text);
            EngineLoop.click(ui.Find("window/btn_buy").gameObject);
            Assert.False(view.IsOpened);
            Assert.Equal(2, bought);
        }
    }
}
