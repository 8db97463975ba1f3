using System.Collections.Generic;
using Assets.Scripts.com.game.module.Divination;
using com.game;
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
            // Pool 500; positions 3 and 7 drawn, one card still closed; last winner "lucky" won 9.
            GameServer.Server server = Client.Serve(Client.World + "on 79.1\nreply 79.1 u32 500 " +
                "[ u8 3 u32 1 u32 2 | u8 7 u32 1 u32 4 | u8 0 u32 1 u32 1 ] [ str lucky u32 1 u32 9 ] [ ]\n");
            try
            {
                Client.EnterWorld(server);
                DivinationMode mode = Singleton<DivinationMode>.Instance;
                DivinationView view = Singleton<DivinationView>.Instance;
                view.OpenView();
                Client.Frames(() => view.gameObject != null);
                view.FindInChild<UILabel>("left/num").text = "0"; // as the prefab's pool label holds it
                Client.Frames(() => view.gameObject != null && view.gameObject.activeSelf);

                Assert.Equal(500u, mode.bonous_pool);
                Assert.Equal(2, mode.hadDrawCount);
                Assert.Equal(new List<byte> { 3, 7 }, mode.list_openPos);
                Assert.DoesNotContain((byte)7, mode.list_closePos);
                Client.Frames(() => view.FindInChild<UILabel>("left/num").text == "500");
                Assert.Equal("500", view.FindInChild<UILabel>("left/num").text);
                Assert.StartsWith("lucky", view.FindInChild<UILabel>("left/maxRewardBg/desc").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
