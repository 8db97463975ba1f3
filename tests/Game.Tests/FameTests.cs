using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Fame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FameTests
    {
        [Fact]
        public void FamePointsPushedOnEnteringShowOnTheFameTabAndLetItRise()
        {
            // Pushed on entering: 150 fame points, more than the 100 that rank 1 needs; rising is granted.
            GameServer.Server server = Client.Serve(Client.World + "reply 84.1 u32 150\non 84.2\nreply 84.2 u16 0\n");
            const string top = "ViewTree/MiddleLayer/RoleView/Fame/top/";
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => Singleton<FameModel>.Instance.MyPoint == 150);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_FAME);
                Client.Frames(() => EngineLoop.Find(top + "fameValue")?.GetComponent<UILabel>().text == "150");

                Assert.Equal("150/100", EngineLoop.Find(top + "exp_progress/value").GetComponent<UILabel>().text);
                Assert.True(EngineLoop.Find(top + "btn_up").GetComponent<Button>().isEnabled);

                List<int> codes = new List<int>();
                Singleton<FameModel>.Instance.dataUpdated += (sender, code) => codes.Add(code);
                EngineLoop.click(EngineLoop.Find(top + "btn_up"));
                Client.Frames(() => codes.Count > 0);
                Assert.Equal(new[] { FameModel.UPDATE_lvl }, codes);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find("ViewTree/MiddleLayer/RoleView/btn_close"));
                Client.Stop(server);
            }
        }
    }
}
