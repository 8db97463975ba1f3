using System.Collections.Generic;
using Assets.Scripts.com.game.module.Divination;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class DivinationTests
    {
        [Fact]
        public void OpeningDivinationAsksForItsBoardAndShowsThePoolAndTheWinner()
        {
            // The shipped world: pool 500; places 3 and 7 drawn, one card still closed; last winner "lucky" won 9.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                DivinationMode mode = Singleton<DivinationMode>.Instance;
                DivinationView view = Singleton<DivinationView>.Instance;
                Client.Frames(() => mode.bonous_pool == 500);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.Shown("ViewTree/MiddleLayer/DivinationView/left/num");

                Assert.Equal(500u, mode.bonous_pool);
                Assert.Equal(2, mode.hadDrawCount);
                Assert.Equal(new List<byte> { 3, 7 }, mode.list_openPos);
                Assert.DoesNotContain((byte)7, mode.list_closePos);
                Client.Frames(() => view.FindInChild<UILabel>("left/num").text == "500");
                Assert.Equal("500", view.FindInChild<UILabel>("left/num").text);
                Assert.StartsWith("lucky", view.FindInChild<UILabel>("left/maxRewardBg/desc").text);
                Client.Tap("ViewTree/MiddleLayer/DivinationView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void DivinationOpenedAgainShowsItsBoardOnTheAnswer()
        {
            // Destroyed on close: the window loaded again shows itself on its 79.1 answer as the first did.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/DivinationView/";
            try
            {
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));
                Client.TapShown(view + "btn_close");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_zb"));

                UILabel pool = Client.Shown(view + "left/num").GetComponent<UILabel>();
                Client.Frames(() => pool.text == "500");
                Assert.True(pool.gameObject.activeInHierarchy);
                Assert.Equal("500", pool.text);
            }
            finally
            {
                Singleton<DivinationView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
