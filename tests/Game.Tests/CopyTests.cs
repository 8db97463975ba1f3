using System.IO;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CopyTests
    {
        private const string Points = "ViewTree/MiddleLayer/CopyPointView/";

        private static string Label(string path)
        {
            return EngineLoop.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheCopyButtonListsTheChaptersOpenCopiesAndBtnOkEntersTheChosenOne()
        {
            // The shipped copies (res/world/copy.txt): chapter 1 has 20101 (3 stars) and 20102 open in
            // its common group, 20111 in its elite group; chapter 2's copy is closed.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");

                Assert.Equal("chapter_1", Label("ViewTree/MiddleLayer/CopyView/chapters/grid/1/name"));
                Assert.Equal("map_20101", Label(Points + "points/grid/20101/name"));
                Assert.Equal("3", Label(Points + "points/grid/20101/star"));
                Assert.Equal("map_20102", Label(Points + "points/grid/20102/name"));
                Assert.Null(EngineLoop.Find(Points + "points/grid/20111"));
                // Chapter 1's first box is taken; its second needs 6 stars of the 3 reached.
                Assert.True(EngineLoop.Find(Points + "boxes/box0/get").activeInHierarchy);
                Assert.False(EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);

                // The elite toggle shows the elite group; chapter 2 has no open copy to enter.
                Client.Tap(Points + "ckb_JY");
                Assert.True(EngineLoop.Find(Points + "points/grid/20111").activeInHierarchy);
                Assert.False(EngineLoop.Find(Points + "points/grid/20101").activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/CopyView/chapters/grid/2");
                Assert.False(EngineLoop.Find(Points + "btn_ok").activeInHierarchy);

                Client.Tap("ViewTree/MiddleLayer/CopyView/chapters/grid/1");
                Client.Tap(Points + "ckb_JY");
                Client.Tap(Points + "points/grid/20101");
                Client.Tap(Points + "btn_ok");
                Client.Frames(() => MeVo.instance.mapId == 20101);

                Assert.Equal(20101u, MeVo.instance.mapId);
                Assert.Contains("request 4.1 (1025), 12 body bytes", log.ToString());
                Assert.False(EngineLoop.Find("ViewTree/MiddleLayer/CopyView").activeSelf);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AChaptersBoxOpensAtItsStarsAndIsTakenOnATap()
        {
            // 20102 was cleared with 3 stars too: chapter 1 has 6 stars, enough for its second box.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push 8.3 [ u32 20102 i32 0 u8 3 ]\n");
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap("ViewTree/MiddleLayer/CopyView/chapters/grid/1");
                Assert.True(EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);

                Client.Tap(Points + "boxes/box1");
                Client.Frames(() => EngineLoop.Find(Points + "boxes/box1/get").activeInHierarchy);
                Assert.True(EngineLoop.Find(Points + "boxes/box1/get").activeInHierarchy);
                Assert.False(EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/CopyView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
