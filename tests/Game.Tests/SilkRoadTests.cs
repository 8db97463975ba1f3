using Assets.Scripts.com.game.consts;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SilkRoadTests
    {
        [Fact]
        public void SilkRoadEntranceAsksOwnCaravanAndShowsItReadyToLoad()
        {
            // Own caravan (10001) can start (status 1): five boxes of 10 items 1001, the first with 3 loaded.
            // The experience screen's caravan row opens it.
            GameServer.Server server = Client.Serve(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/SilkRoadBeginView";
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(141);
                Client.Frames(() => EngineLoop.Find(view + "/info1/Label") != null && EngineLoop.Find(view + "/info1/Label").GetComponent<UILabel>().text != "");

                var own = (PCustomDataType.PSilkRoads)Reach.Call(Reach.Instance("Assets.Scripts.com.game.module.SilkRoad.SilkRoadMode"), "GetInfo", 10001ul);
                Assert.Equal(5, own.boxes.Count);
                Assert.Equal(3u, own.boxes[0].nowNum);
                Assert.Equal(LanguageManager.GetWord("SilkRoadBeginView_200"), EngineLoop.Find(view + "/info1/Label").GetComponent<UILabel>().text);
                Assert.True(EngineLoop.Find(view + "/btnOK").GetComponent<Button>().isEnabled);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACaravanCoolingDownCannotBeLoaded()
        {
            // Own caravan cooling down (status 3).
            GameServer.Server server = Client.Serve(Client.Shipped + "on 73.1\nreply 73.1 u8 1 u64 10001 u8 3 u32 0 [ u8 0 u32 1001 u32 10 u32 3 u8 0 u32 1002 u32 5 | u8 1 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 | u8 2 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 | u8 3 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 | u8 4 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 ] [ ]\n");
            const string view = "ViewTree/MiddleLayer/SilkRoadBeginView";
            try
            {
                Client.EnterWorld(server);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_SILK_ROAD);
                Client.Frames(() => EngineLoop.Find(view + "/info1/Label") != null && EngineLoop.Find(view + "/info1/Label").GetComponent<UILabel>().text != "");

                Assert.Equal(LanguageManager.GetWord("SilkRoadBeginView_100"), EngineLoop.Find(view + "/info1/Label").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "/btnOK").GetComponent<Button>().isEnabled);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
