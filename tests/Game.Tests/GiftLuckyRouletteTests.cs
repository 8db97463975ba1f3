using com.game.module.GiftLuckyRoulette;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GiftLuckyRouletteTests
    {
        private const string Rewards = "[ u32 1001 u32 1 | u32 1001 u32 2 | u32 1001 u32 3 | u32 1001 u32 4 | u32 1001 u32 5 | u32 1001 u32 6 | u32 1001 u32 7 | u32 1001 u32 8 | u32 1001 u32 9 | u32 1002 u32 1 ]";

        [Fact]
        public void TenSpinsOfTheRouletteTheServerListsShowTheirRewards()
        {
            // Roulette 1 "wheel": 20 of 30 spins left, a spin costs 10; ten spins give the ten rewards.
            GameServer.Server server = Client.Serve(Client.World +
                "on 29.34\nreply 29.34 [ u16 1 " + Rewards + " u32 20 u8 1 u32 0 u32 30 u16 10 u8 1 str wheel u32 0 u32 0 str d str s ]\n" +
                "on 29.38\nreply 29.38 u16 0 " + Rewards + "\n");
            try
            {
                Client.EnterWorld(server);
                GiftLuckyRouletteMode mode = Singleton<GiftLuckyRouletteMode>.Instance;
                Singleton<GiftLuckyRouletteControl>.Instance.SendActivityInfo();
                Client.Frames(() => mode.infoList.Count > 0);
                Assert.Equal("wheel", mode.GetRouletteVOByID(1).name);
                Assert.True(mode.rewardLogDic.ContainsKey(1));

                mode.currRouletteVO = mode.GetRouletteVOByID(1);
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(1);
                GiftLuckyRouletteRewardView view = Singleton<GiftLuckyRouletteRewardView>.Instance;
                Client.Frames(() => view.IsOpened);
                Client.Frames(() => view.FindChild("icon/0").activeSelf);
                Assert.Equal(1002u, view.FindChild("icon/9").GetComponent<ItemContainer>().GoodsId);
                Assert.Equal(1001u, view.FindChild("icon/0").GetComponent<ItemContainer>().GoodsId);
                Assert.True(view.FindChild("btn_again").GetComponent<Button>().isEnabled);
                EngineLoop.click(view.FindChild("btn_ok"));
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
