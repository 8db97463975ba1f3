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
            GameServer.Server server = Client.EnterWorld(Client.World + "on 105.2\nreply 105.2 u8 2 u32 1500 u16 7\n");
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
    
        [Fact]
        public void TappingAnAreaAsksItsRankingAndMarksThePlayersOwnRow()
        {
            // Area 3's first page of 2: "top" of server 3 with 2000, then the player (10001) with 1500.
            GameServer.Server server = Client.EnterWorld(Client.World + "on 105.3\nreply 105.3 u8 1 u8 2 u8 3 " +
                "[ u16 1 u64 5 str top u16 3 u32 2000 u32 9 | u16 2 u64 10001 str hero u16 1 u32 1500 u32 4 ]\n");
            try
            {
                TrumpFightInfoView view = Singleton<TrumpFightInfoView>.Instance;
                ExperienceMode.Instance.OpenExperieItem(262);
                Client.Frames(() => view.IsOpened);
                EngineLoop.click(view.gameObject.transform.Find("areaPanel/ckb_3").gameObject);
                Client.Frames(() => Singleton<TrumpFightMode>.Instance.rankMsg != null);
                EngineLoop.Frames(1);

                Transform grid = view.gameObject.transform.Find("rankPanel/container/grid");
                Assert.Equal("top", grid.Find("0000/name").GetComponent<UILabel>().text);
                Assert.Equal("S3", grid.Find("0000/area").GetComponent<UILabel>().text);
                Assert.Equal("liebiaodi3", grid.Find("0001/bg").GetComponent<UISprite>().spriteName);
                Assert.NotEqual("liebiaodi3", grid.Find("0000/bg").GetComponent<UISprite>().spriteName);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
}
}
