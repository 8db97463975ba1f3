using Assets.Scripts.com.game.module.King;
using com.game;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class KingTests
    {
        [Fact]
        public void KingButtonAsksThePhaseThenItsDataAndShowsThePhasePage()
        {
            // Phase 1 (show) and no king yet: the info page shows its "none" panel.
            GameServer.Server server = Client.Serve(Client.World + "on 103.1\nreply 103.1 u8 1\non 103.2\nreply 103.2 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                EngineLoop.click(Singleton<MainTopRightView>.Instance.btn_kingvote.gameObject);
                KingView view = Singleton<KingView>.Instance;
                Client.Frames(() => Singleton<KingInfoView>.Instance.IsOpened);

                Assert.Equal(KingState.show, Singleton<KingMode>.Instance.CurKingState);
                Assert.Null(Singleton<KingMode>.Instance.KingInfo);
                Assert.True(view.gameObject.activeSelf);
                Assert.True(view.gameObject.transform.Find("Info/none").gameObject.activeSelf);
                Assert.False(view.gameObject.transform.Find("Info/left").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
