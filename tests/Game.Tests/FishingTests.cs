using Assets.Scripts.com.game.module.Fishing;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FishingTests
    {
        [Fact]
        public void FishingViewShowsBaitThenCastsAndLandsAFish()
        {
            // 7 baits; the cast is accepted; the catch is fish 1 with 1 of item 1001, 6 baits left.
            GameServer.Server server = Client.Serve(Client.World + "on 96.1\nreply 96.1 u32 7 u8 0 u8 0\n" +
                "on 96.4\nreply 96.4 u16 0\non 96.5\nreply 96.5 u16 0 u32 6 u16 1 [ u32 1001 u32 1 ]\n");
            try
            {
                Client.EnterWorld(server);
                FishingMode mode = Singleton<FishingMode>.Instance;
                FishingView view = Singleton<FishingView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && mode.baitAmount == 7);
                Assert.Equal("7", view.FindInChild<UILabel>("batiAmount").text);

                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => codes.Contains(FishingMode.START_FISHING));
                EngineLoop.Wait(2f);
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => mode.fishInfo != null);

                Assert.Equal(1, mode.fishInfo.fishId);
                Assert.Equal("6", view.FindInChild<UILabel>("batiAmount").text);
                Assert.True(view.FindChild("fishing").activeSelf);
                Assert.True(view.FindChild("fishing/window/fish1").activeSelf);
                Assert.False(view.FindChild("fishing/window/fish2").activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
