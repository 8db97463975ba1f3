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
            // The shipped world: 80 energy; the first stage (map 93001) has 1 star, wave 2 of 3, costs 10;
            // the second (93002) not begun.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FiveRefineMode mode = Singleton<FiveRefineMode>.Instance;
                Client.Frames(() => mode.CurEnergy == 80);
                ExperienceTests.Join(53);
                FiveRefineView view = Singleton<FiveRefineView>.Instance;
                Client.Frames(() => view.IsOpened && mode.refineList != null);
                Client.Shown("ViewTree/MiddleLayer/FiveRefineView/main/Items/Grid/item(Clone)/lab_name");

                Assert.Equal(93001u, mode.GetRefineInfo(93001).mapid);
                Assert.Null(mode.GetRefineInfo(93003));
                Assert.Contains("80/100", view.FindInChild<UILabel>("head/info/jingli").text);
                GameObject card = ((ItemAsynCreater)Reach.Get(view, "refineList")).itemList[0];
                Assert.Equal("map_93001", card.transform.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("FiveRefineItem_2002/3", card.transform.Find("sldWave/wave").GetComponent<UILabel>().text);
                Assert.True(card.transform.Find("btnGrp/btn_enter").GetComponent<Button>().isEnabled);
                Assert.Equal("map_93002", ((ItemAsynCreater)Reach.Get(view, "refineList")).itemList[1].transform.Find("lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/FiveRefineView/head/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
