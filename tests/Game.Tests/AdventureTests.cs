using com.game;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Adventure;
using Com.Game.Module.Waiting;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class AdventureTests
    {
        [Fact]
        public void AdventureViewAsksForItsStagesAndShowsThem()
        {
            // 2 tries left; stage 1 open against "foe", stage 2 closed; reset costs 30.
            GameServer.Server server = Client.Serve(Client.World + "on 40.1\nreply 40.1 u16 0 u32 600 u8 2 u8 1 " +
                "[ u16 1 u8 0 str foe u8 2 u8 1 u16 30 str g u8 1 [ ] | u16 2 u8 0 str far u8 1 u8 1 u16 40 str g u8 1 [ ] ] u16 30 u16 1 u32 0 u32 10000\n");
            try
            {
                // The main screen stays open from an earlier test: closed, its opening again marks this entry.
                Singleton<MainView>.Instance.CloseView();
                Client.EnterWorld(server);
                AdventureView view = Singleton<AdventureView>.Instance;
                view.OpenView();
                Client.Frames(() => Singleton<AdventureMode>.Instance.ActiveAdventures != null);

                AdventureMode mode = Singleton<AdventureMode>.Instance;
                Assert.Equal(2, mode.RestTimes);
                Assert.Equal(30, mode.Price);
                Assert.Equal("foe", mode.ActiveAdventures[0].name);
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                GameObject main = Singleton<AdventureMainView>.Instance.gameObject;
                Assert.EndsWith("2", main.transform.Find("Background/restTimes").GetComponent<UILabel>().text);
                Assert.True(main.transform.Find("copys/grid/jtl").gameObject.activeSelf);
                Assert.True(main.transform.Find("copys/grid/1").GetComponent<Button>().isEnabled);
                Singleton<AdventureControl>.Instance.CloseAdventureView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
