using Assets.Scripts.com.game.module.Fishing;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Confirm;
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

        [Fact]
        public void CastingWithoutBaitOffersToBuyBait()
        {
            // No bait: the cast is refused with code 9602; the player agrees to buy bait.
            GameServer.Server server = Client.Serve(Client.World + "on 96.1\nreply 96.1 u32 0 u8 0 u8 0\non 96.4\nreply 96.4 u16 9602\n");
            try
            {
                Client.EnterWorld(server);
                FishingView view = Singleton<FishingView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("batiAmount").text == "0");
                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(view.FindChild("btn1"));
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView != null);

                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                EngineLoop.Frames(2);
                Assert.Equal("FishingView_700", alert.labTips.text);
                EngineLoop.click(alert.btnOk.gameObject);
                Assert.True(view.FindChild("buyMall").activeSelf);
                Assert.Equal("bait_111129", view.FindInChild<UILabel>("buyMall/window/name").text);
                Assert.Equal("20", view.FindInChild<UILabel>("buyMall/window/need/value").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
