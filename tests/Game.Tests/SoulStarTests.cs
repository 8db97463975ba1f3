using System.Collections.Generic;
using com.game.module.SoulStar;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulStarTests
    {
        [Fact]
        public void TheStarSoulsStrengthTabShowsTheWornEquipmentAndAStrengtheningItsNewLevel()
        {
            // Shipped: equipment 21001 worn at position 1 (5.1 store 2, 14.2); the experience screen's
            // third tab lists the star souls (256). The souls fed come from the star souls' bag, which
            // nothing fills (README), so the strengthening (14.52: level 3, exp 40) is asked here.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string stren = "ViewTree/MiddleLayer/SoulStarView/panel3/";
            try
            {
                ExperienceTests.Join(256, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/SoulStarView/left/ckb_3");
                Assert.Equal("Lv.0", Client.Shown(stren + "lvl1").GetComponent<UILabel>().text);

                Singleton<SoulStarControl>.Instance.requestStren(1, new List<uint> { 5 });
                Client.Frames(() => EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text == "Lv.3");
                Assert.Equal("Lv.3", EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text);
                Assert.Equal("40/100", EngineLoop.Find(stren + "progress/value").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStarSoulsWindowOpenedAgainShowsAStrengtheningsNewLevel()
        {
            // Destroyed on close: the window loaded again builds its bag cells anew and takes the 14.52 answer.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string stren = "ViewTree/MiddleLayer/SoulStarView/panel3/";
            try
            {
                ExperienceTests.Join(256, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/SoulStarView/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
                EngineLoop.Frame();
                ExperienceTests.Join(256, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/SoulStarView/left/ckb_3");
                Singleton<SoulStarControl>.Instance.requestStren(1, new List<uint> { 5 });
                Client.Frames(() => EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text == "Lv.3");
                Assert.Equal("Lv.3", EngineLoop.Find(stren + "lvl1").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<SoulStarView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
