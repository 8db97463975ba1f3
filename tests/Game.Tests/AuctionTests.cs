using Assets.Scripts.com.game.module.Auction;
using com.game;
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
            // One goods type (1) with one subtype; nothing followed; 5 buys left; on page 1 of 2,
            // goods 1001 for 250.
            GameServer.Server server = Client.Serve(Client.World +
                "on 71.20\nreply 71.20 [ u8 1 str weapons [ u8 1 str swords ] ] [ u8 0 str all u8 1 ]\non 71.21\nreply 71.21 [ ]\n" +
                "on 71.7\nreply 71.7 [ ]\non 71.22\nreply 71.22 u32 5\non 71.30\nreply 71.30 u8 0\n" +
                "on 71.1\nreply 71.1 u8 1 u8 2 [ u32 1001 [ ] [ ] u8 0 u16 0 u32 250 u8 10 i32 0 u8 0 u32 77 bool false ]\n");
            try
            {
                Client.EnterWorld(server);
                AuctionView view = Singleton<AuctionView>.Instance;
                view.OpenView(1);
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf && !Singleton<WaitingView>.Instance.IsOpened);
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
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
