using com.game.module.Experience;
using com.game.module.test;
using Com.Game.Module.TrumpFight;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TrumpFightTests
    {
        [Fact]
        public void PetArenaScreenShowsThePlayersPlaceFromTheServer()
        {
            // In area 2 with 1500 points, placed 7th.
            GameServer.Server server = Entered.World(Client.World + "on 105.2\nreply 105.2 u8 2 u32 1500 u16 7\n");
            try
            {
                TrumpFightInfoView view = Singleton<TrumpFightInfoView>.Instance;
                // The pet arena's button on the main screen opens activity 262.
                ExperienceMode.Instance.OpenExperieItem(262);
                Client.Frames(() => view.IsOpened && Singleton<TrumpFightMode>.Instance.myInfo != null);
                EngineLoop.Frames(1);

                Assert.Equal(1500u, Singleton<TrumpFightMode>.Instance.myScore);
                Transform self = view.gameObject.transform.Find("rankPanel/self");
                Assert.Equal("7", self.Find("numvalue").GetComponent<UILabel>().text);
                Assert.Equal("1500", self.Find("scorevalue").GetComponent<UILabel>().text);
                Assert.True(view.gameObject.transform.Find("areaPanel/area").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
