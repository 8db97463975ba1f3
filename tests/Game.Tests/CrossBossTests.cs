using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CrossBossTests
    {
        [Fact]
        public void TheCrossServerBossStartingPutsItsButtonOnTheMainScreen()
        {
            // The shipped world: entering while the event runs pushes 92.1; its button opens the boss of the
            // player's tier (level 80: the level 40 tier) with the goods it shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_crossBoss"));
                Transform view = Client.Shown("ViewTree/MiddleLayer/CrossBossView/bossName").transform.parent;
                Assert.Equal("monster_950001", view.Find("bossName").GetComponent<UILabel>().text);
                Assert.Equal(1002u, view.Find("item2").GetComponent<ItemContainer>().GoodsId);
                Client.Tap("ViewTree/MiddleLayer/CrossBossView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
