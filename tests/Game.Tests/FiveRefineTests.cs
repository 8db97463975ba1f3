using Com.Game.Module.FiveRefine;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FiveRefineTests
    {
        [Fact]
        public void FiveRefineViewShowsEnergyAndTheStagesTheServerSends()
        {
            // Entry: 80 energy; the first stage (map 93001) has 1 star, wave 2 of 3, costs 10.
            GameServer.Server server = Client.Serve(Client.World.Replace("on 1.6\nreply 1.6 u16 0\n", "on 1.6\nreply 1.6 u16 0\nreply 8.40 u16 80\n") +
                "on 8.41\nreply 8.41 [ u32 93001 u8 1 u16 10 u8 2 u8 3 ]\n");
            try
            {
                Client.EnterWorld(server);
                FiveRefineMode mode = Singleton<FiveRefineMode>.Instance;
                Client.Frames(() => mode.CurEnergy == 80);
                FiveRefineView view = Singleton<FiveRefineView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && mode.refineList != null);

                Assert.Equal(93001u, mode.GetRefineInfo(93001).mapid);
                Assert.Null(mode.GetRefineInfo(93002));
                Assert.Contains("80/100", view.FindInChild<UILabel>("head/info/jingli").text);
                GameObject card = ((ItemAsynCreater)Reach.Get(view, "refineList")).itemList[0];
                Assert.Equal("map_93001", card.transform.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("FiveRefineItem_2002/3", card.transform.Find("sldWave/wave").GetComponent<UILabel>().text);
                Assert.True(card.transform.Find("btnGrp/btn_enter").GetComponent<Button>().isEnabled);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
