using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Com.Game.Module.Closet;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ClosetTests
    {
        // A PWardrobe: id, fashion (type 2), worn or not, no expiry, every level and list empty.
        private static string Wardrobe(uint id, bool worn) => "u32 " + id + " u8 2 bool " + (worn ? "true" : "false") + " u32 0 u8 0 u32 0 [ ] [ ] u16 0 u32 0 [ ] u8 0";

        [Fact]
        public void TheWardrobeAskedOnEnteringListsTheOwnedFashionFirstAndWorn()
        {
            // Entering asks for the whole wardrobe (72.1 type 0): fashion 601 is owned and worn; 602 is not owned.
            GameServer.Server server = Client.Serve(Client.World + "on 72.1\nreply 72.1 u8 0 [ " + Wardrobe(601, true) + " ]\n");
            try
            {
                Client.EnterWorld(server);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_CLOSET_HUANHUA);
                ClosetView view = Singleton<ClosetView>.Instance;
                Client.Frames(() => view.IsOpened);
                Transform grid = view.FindChild("1/panel/right/body/ScrollView/Grid").transform;
                Client.Frames(() => grid.GetChild(0).name == "601");

                Transform owned = grid.GetChild(0);
                Assert.Equal("601", owned.name);
                Assert.True(owned.Find("item/equiped").gameObject.activeSelf);
                Assert.Equal("[8f602f]ClosetView_3600[-]", owned.Find("status").GetComponent<UILabel>().text);
                Assert.Equal("602", grid.GetChild(1).name);
                Assert.False(grid.GetChild(1).Find("item/equiped").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
