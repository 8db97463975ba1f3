using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ClimbTowerTests
    {
        [Fact]
        public void TheExperienceScreensTowerRowShowsTheServersFloorResetsAndHp()
        {
            // The shipped tower (res/world/copy.txt, 8.20): last map 30005 of stage 1, so floor 30006 next;
            // 2 resets left, 900 hp.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                const string Main = "ViewTree/MiddleLayer/ClimbTowerView/Main/";
                ExperienceTests.Join(19);
                UILabel hp = Client.Shown(Main + "hp/txt").GetComponent<UILabel>();
                Client.Frames(() => hp.text == "900/52000");
                Assert.Equal("900/52000", hp.text);
                Assert.Equal("ClimbTowerMainView_8002", EngineLoop.Find(Main + "remain").GetComponent<UILabel>().text);
                Assert.StartsWith("tower_30006", EngineLoop.Find(Main + "curLayer/label").GetComponent<UILabel>().text);
                Client.Tap(Main + "btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
