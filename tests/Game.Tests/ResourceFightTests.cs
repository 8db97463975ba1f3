using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ResourceFightTests
    {
        [Fact]
        public void ResourceFightEntranceOpensTheViewWithItsTenRewardSlotsAndTheMonsterToCollect()
        {
            // The shipped draw (res/world/resource.txt): 2 draws left, 2 of trap 501001 to collect,
            // ten rewards, the last 5 of goods 1002. The fight runs (80.10 pushed), so its button shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/ResourceFightView";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_171");
                Client.Frames(() => EngineLoop.Find(view + "/items/9")?.GetComponent<ItemContainer>().GoodsId == 1002);

                Assert.Equal(2, ((PCustomDataType.PResourceRob)Reach.Get(Reach.Instance("com.game.module.ResourceFight.ResourceFightMode"), "InfoVo")).count);
                Assert.Equal(LanguageManager.GetWord("ResourceFightView_700"), EngineLoop.Find(view + "/itemCount").GetComponent<UILabel>().text);
                Assert.Equal(1001u, EngineLoop.Find(view + "/items/0").GetComponent<ItemContainer>().GoodsId);
                Assert.Equal("trap_501001:2", EngineLoop.Find(view + "/model0/name").GetComponent<UILabel>().text);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Client.Stop(server);
            }
        }
    }
}
