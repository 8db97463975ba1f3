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
                Client.EnterWorld(server);
                AdventureView view = Singleton<AdventureView>.Instance;
                view.OpenView();
                Client.Frames(() => Singleton<AdventureMode>.Instance.ActiveAdventures?.Count == 2);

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

        [Fact]
        public void AFinishedStagesChestOpensOnceAndShowsItsRewards()
        {
            // Stage 1 finished with its chest unclaimed; the chest gives 300 gold, 20 expedition, 2 of item 1001.
            GameServer.Server server = Client.Serve(Client.World + "on 40.1\nreply 40.1 u16 0 u32 600 u8 2 u8 1 " +
                "[ u16 1 u8 0 str foe u8 3 u8 1 u16 30 str g u8 1 [ ] ] u16 30 u16 1 u32 0 u32 10000\n" +
                "on 40.5\nreply 40.5 u16 0 u32 1 u32 300 u32 20 [ u32 2 u32 1001 ]\n");
            try
            {
                Client.EnterWorld(server);
                AdventureMode mode = Singleton<AdventureMode>.Instance;
                Singleton<AdventureView>.Instance.OpenView();
                Client.Frames(() => mode.ActiveAdventures != null && mode.ActiveAdventures[0].status == 3);
                GameObject chest = Singleton<AdventureMainView>.Instance.gameObject.transform.Find("copys/grid/1/chest").gameObject;
                Assert.Equal("boxclose2", chest.GetComponent<Button>().background.spriteName);

                EngineLoop.click(chest);
                Client.Frames(() => mode.ActiveAdventures[0].rewardState == 2);
                Assert.Equal("boxopen", chest.GetComponent<Button>().background.spriteName);
                Assert.False(chest.GetComponent<Button>().isEnabled);
                GameObject shown = Singleton<AdventureShowChestView>.Instance.gameObject;
                Assert.Equal("300", shown.transform.Find("gold/num").GetComponent<UILabel>().text);
                Assert.Equal("x 2", shown.transform.Find("good/num").GetComponent<UILabel>().text);
                Singleton<AdventureControl>.Instance.CloseAdventureView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
