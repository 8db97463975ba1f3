using Assets.Scripts.com.game.module.Preview;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PreviewTests
    {
        [Fact]
        public void AGiftBagPreviewListsTheGoodsTheBagHolds()
        {
            GameServer.Server server = Client.Serve(Client.World);
            try
            {
                Client.EnterWorld(server);
                // As the mall's buy dialog previews gift bag 610300 (items 1001 and 1002).
                GiftBagPreviewView view = Singleton<GiftBagPreviewView>.Instance;
                view.OpenView(610300);
                Client.Frames(() => view.IsOpened);
                Assert.Contains("item_1001", view.FindInChild<UILabel>("items/0/name").text);
                Assert.Contains("item_1002", view.FindInChild<UILabel>("items/1/name").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
