using System.Collections.Generic;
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
            // One offer "offer" (day limit 5): 2 of item 1002 for 3 of item 1001, 4 left, id 7.
            GameServer.Server server = Client.Serve(Client.World + "on 16.1\nreply 16.1 [ u32 60 str offer u8 1 u8 5 u32 1002 [ u32 1001 u32 3 ] u16 4 u32 2 u16 7 ]\n");
            try
            {
                Client.EnterWorld(server);
                ExchangeMode mode = Singleton<ExchangeMode>.Instance;
                IView view = Reach.View("Com.Game.Module.Exchange.ActExchangeView");
                Transform ui = null;
                view.OpenView();
                Client.Frames(() => view.IsOpened && mode.ActExchanges.Count > 0);
                ui = view.gameObject.transform;

                Assert.Equal(7, mode.ActExchanges[0].id);
                Assert.Contains(1001u, mode.ExchangeGoodsIds);
                Assert.Equal("1/1", ui.Find("all/page/page").GetComponent<UILabel>().text);
                Assert.Equal("offer", ui.Find("all/scrollView/grid/item/name").GetComponent<UILabel>().text);
                Assert.False(ui.Find("all/none").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
