using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ConvoyTests
    {
        private static string Text(Transform view, string path) => view.Find(path).GetComponent<UILabel>().text;

        [Fact]
        public void TheConvoyScreenShowsThePushedTimesAndAFreeRefreshChangesTheCart()
        {
            // Entering the world pushes 2 free refreshes, 3 escorts and 4 robberies left, cart 1;
            // a refresh (85.3) gives cart 2 with one free refresh left.
            GameServer.Server server = Client.Serve(Client.World + "reply 85.1 u8 0 u32 0 u8 2 u8 3 u8 4 u8 1\n" +
                "on 85.3\nreply 85.3 u16 0 u8 1 u8 2\n");
            try
            {
                Client.EnterWorld(server);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_CONVOY);
                Transform view = Screen.Opened(ViewLayer.MiddleLayer, "ConvoyView");
                Client.Frames(() => Text(view, "timesLeft") == "3");
                Assert.Equal("3", Text(view, "timesLeft"));
                Assert.Equal("4", Text(view, "robLeft"));
                Assert.Equal("ConvoyView_2002", Text(view, "hasFree/freeTimes"));
                Assert.Equal("convoy_4", Text(view, "items/3/name"));
                Assert.Equal("diban07", view.Find("items/0").GetComponent<UISprite>().spriteName);

                EngineLoop.click(view.Find("btnRefresh").gameObject);
                Client.Frames(() => Text(view, "hasFree/freeTimes") == "ConvoyView_2001");
                Assert.Equal("diban07", view.Find("items/1").GetComponent<UISprite>().spriteName);
                Assert.Equal("diban06", view.Find("items/0").GetComponent<UISprite>().spriteName);
                EngineLoop.click(view.Find("btnClose").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
