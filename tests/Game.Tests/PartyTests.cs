using com.game.module.Party;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PartyTests
    {
        [Fact]
        public void ThePartyStatePushedOnEnteringTheWorldOpensItsEntryOnThePartyScreen()
        {
            // The party is on (state 1), round 3, 60 s left.
            GameServer.Server server = Client.Serve(Client.World + "reply 94.1 u8 1 u8 3 u32 60\n");
            try
            {
                Client.EnterWorld(server);
                PartyMode mode = Singleton<PartyMode>.Instance;
                Client.Frames(() => mode.IsStart);
                Assert.Equal(3, mode.State.round);
                Assert.InRange(mode.Countdown, 50f, 60f);

                PartyView view = Singleton<PartyView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                Assert.True(view.FindInChild<Button>("btn_go").isEnabled);
                Assert.Equal("PartyView_300", view.FindInChild<UILabel>("startTime").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
