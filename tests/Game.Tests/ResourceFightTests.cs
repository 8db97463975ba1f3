using Assets.Scripts.com.game.consts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ResourceFightTests
    {
        [Fact]
        public void ResourceFightEntranceOpensTheViewWithTheDrawsLeft()
        {
            // Draw 1 with 2 draws left, no resource needed, no reward.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/ResourceFightView";
            try
            {
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_RESOURCE_FIGHT);
                Client.Frames(() => EngineLoop.Find(view + "/itemCount") != null);

                Assert.Equal(2, ((PCustomDataType.PResourceRob)Reach.Get(Reach.Instance("com.game.module.ResourceFight.ResourceFightMode"), "InfoVo")).count);
                Assert.Equal(LanguageManager.GetWord("ResourceFightView_700"), EngineLoop.Find(view + "/itemCount").GetComponent<UILabel>().text);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Client.Stop(server);
            }
        }
    }
}
