using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class EquipTests
    {
        [Fact]
        public void TheBagsBreakingUpListsTheEquipmentAndDestroyingItShowsTheGoodsGiven()
        {
            // The shipped bag's equipment 20001 breaks up (its row's destroy); the shipped 14.5 gives 3 of
            // item 1001 and 1 of item 100001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Window = "ViewTree/MiddleLayer/EquipDestoryView/window/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/btn_breakingup");
                Client.TapShown(Window + "part1/ScrollView/grid/0000");
                Assert.True(EngineLoop.Find(Window + "part1/ScrollView/grid/0000/yes").activeSelf);
                Client.Tap(Window + "bottom/btn_destory");
                const string Alert = "ViewTree/TopUILabyer/CommonNewItemsAlertView/grid";
                Client.Frames(() => EngineLoop.Find(Alert) != null && EngineLoop.Dump(Alert).Contains("item_100001"));
                Assert.Contains("item_name_1 [UILabel \"item_1001\"]", EngineLoop.Dump(Alert));
                Assert.Contains("num [UILabel \"3\"]", EngineLoop.Dump(Alert));
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(Window + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
