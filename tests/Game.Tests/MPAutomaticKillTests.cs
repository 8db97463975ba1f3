using Com.Game.Module.MPAutomaticKill;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MPAutomaticKillTests
    {
        [Fact]
        public void AnInviteToATeamHangingDungeonIsKeptAndEnteringItLearnsWhoseDungeonItIs()
        {
            // Player 20002 "leader" invites on entering the world; entering (8.54) lands in the leader's dungeon (8.55 isSelf 0).
            GameServer.Server server = Client.Serve(Client.Shipped + "push 8.53 u64 20002 str leader\n");
            try
            {
                Client.EnterWorld(server);
                MPAutomaticKillMode mode = Singleton<MPAutomaticKillMode>.Instance;
                Client.Frames(() => mode.BeInvite);
                Assert.Equal(20002ul, mode.inviteId);
                Assert.Equal("leader", mode.inviteName);

                object own = null;
                DataUpateHandlerWithParam handler = (sender, code, param) => own = param;
                mode.dataUpdatedWithParam += handler;
                Singleton<MPAutomaticKillControl>.Instance.SendEnter();
                Client.Frames(() => own != null);
                mode.dataUpdatedWithParam -= handler;
                Assert.False((bool)own);
                Assert.False(mode.isMyCopyMap);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
