using com.game;
using com.game.module.GuildSlay;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildSlayTests
    {
        [Fact]
        public void SlayViewOpensOnTheFightTabAndShowsBattleBossAndOwnRank()
        {
            // 2 of 5 attacks, 800 damage, 3 stars; 2 rounds left; boss at 250/1000; guild rank 6.
            GameServer.Server server = Client.Serve(Client.World +
                "on 98.6\nreply 98.6 u16 2 u16 5 u32 800 u32 3 u8 0 bool false [ ]\n" +
                "on 98.2\nreply 98.2 u16 2 u32 30 u16 0\non 98.4\nreply 98.4 u32 250 u32 1000\n" +
                "on 98.3\nreply 98.3 u16 6 u32 800 u8 1 u16 9 u32 800\n");
            try
            {
                Client.EnterWorld(server);
                GuildSlayMode mode = Singleton<GuildSlayMode>.Instance;
                GuildSlayView view = Singleton<GuildSlayView>.Instance;
                view.OpenView();
                Transform fight = null;
                Client.Frames(() => mode.MyRank != null && mode.AvailRoundTimes == 2 && (fight = view.gameObject?.transform.Find("fight")) != null
                    && fight.Find("boss/sld_hp/value").GetComponent<UILabel>().text != "" && fight.Find("times").GetComponent<UILabel>().text != "");

                Assert.Equal(6, mode.MyRank.rank);
                Assert.True(Singleton<GuildSlayFightView>.Instance.IsOpened);
                Assert.Equal("2/5", fight.Find("times").GetComponent<UILabel>().text);
                Assert.Equal("800", fight.Find("damage").GetComponent<UILabel>().text);
                Assert.Equal("250/1000", fight.Find("boss/sld_hp/value").GetComponent<UILabel>().text);
                Assert.Equal("6", view.gameObject.transform.Find("bottom/rank").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
