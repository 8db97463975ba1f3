using com.game.module.Party;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PartyTests
    {
        [Fact]
        public void ThePartyStatePushedOnEnteringTheWorldShowsItsButtonAndOpensItsEntry()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The party is on (state 1), round 3, 60 s left.
                PartyMode mode = Singleton<PartyMode>.Instance;
                Client.Frames(() => mode.IsStart);
                Assert.Equal(3, mode.State.round);
                Assert.InRange(mode.Countdown, 50f, 60f);

                PartyView view = Singleton<PartyView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_party");
                Client.Frames(() => view.IsOpened);
                Assert.True(view.FindInChild<Button>("btn_go").isEnabled);
                Assert.Equal("PartyView_300", view.FindInChild<UILabel>("startTime").text);
                Assert.Equal("1/1", view.FindInChild<UILabel>("need").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
