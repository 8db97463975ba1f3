using Assets.Scripts.com.game.module.Auction;
using com.game.module.test;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class AuctionTests
    {
        [Fact]
        public void AuctionViewShowsOnceItsFiveAnswersAndTheFirstTypesGoodsArrive()
        {
            // The shipped world: goods types weapons and armour; 5 buys left; weapons' goods on page 1 of 2,
            // goods 1001 for 250. The experience screen's limited-time auction row opens it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                AuctionView view = Singleton<AuctionView>.Instance;
                ExperienceTests.Join(199, "ckb_xshd");
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf && !Singleton<WaitingView>.Instance.IsOpened);
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/AuctionView/buyView/itemKindView/0"));
                Client.Frames(() => Singleton<AuctionMode>.Instance.listAuction?.Count == 2);
                EngineLoop.Frames(2);

                AuctionMode mode = Singleton<AuctionMode>.Instance;
                Assert.Equal(250u, mode.listAuction[0].price);
                Assert.Equal(5u, mode.BuyLimit);
                Assert.Equal(2, mode.pageSum);
                Assert.Equal("weapons", mode.listTypeInfo[0].name);
                // The buy tab shows the first type's goods: page 1 of 2, not "no goods".
                SubBuyView buy = Singleton<SubBuyView>.Instance;
                Assert.True(buy.IsOpened);
                Assert.Equal("1/2", buy.FindInChild<UILabel>("page/page").text);
                Assert.False(buy.FindChild("noItem").activeSelf);
                Assert.True(buy.FindChild("btnBuy").activeSelf);
                Client.Tap("ViewTree/MiddleLayer/AuctionView/btnClose");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
