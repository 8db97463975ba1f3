using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.GodnessLight;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GoddessLightTests
    {
        [Fact]
        public void GoddessLightShowsItsBonusesAndPrayingAddsExperience()
        {
            // Pushed while the world's data is asked for (here with the answer to 108.1): the normal
            // blessing runs for 600 s; 500 exp so far, not praying, couple bonus on.
            // Praying is accepted and the server says the blessing has begun.
            const string info = "reply 75.2 u8 1 u32 300 u32 500 u8 {0} u8 1\n";
            GameServer.Server server = Client.Serve(Client.World +
                "on 108.1\nreply 108.1 [ ]\nreply 75.1 u8 1 u32 600\n" + string.Format(info, 0) +
                "on 75.3\nreply 75.3 u16 0\n" + string.Format(info, 1));
            try
            {
                Client.EnterWorld(server);
                GoddessLightMode mode = Singleton<GoddessLightMode>.Instance;
                Client.Frames(() => mode.exp == 500);
                GoddessLightView view = Singleton<GoddessLightView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                Transform ui = view.gameObject.transform;
                Assert.Equal("GoddessLightView_100500", ui.Find("exp").GetComponent<UILabel>().text);
                Assert.Equal("100", ui.Find("addGodness").GetComponent<UILabel>().text);
                Assert.Equal("400", ui.Find("addCouple").GetComponent<UILabel>().text);
                Assert.Equal("0", ui.Find("addMount").GetComponent<UILabel>().text);

                Singleton<GoddessLightControl>.Instance.BeginPray();
                Client.Frames(() => mode.IsBlessBegin());
                EngineLoop.Wait(0.6f);
                Assert.True(mode.exp > 500);
                Assert.Equal("GoddessLightView_100" + mode.exp, ui.Find("exp").GetComponent<UILabel>().text);
                view.CloseView();
                // The blessing over, its timers stop.
                mode.UpdateInfo(0, 0, 0, 0, 0);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
