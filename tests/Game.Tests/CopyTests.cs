using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Copy;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CopyTests
    {
        [Fact]
        public void TheOpenCopiesArePushedOnEnteringAndASweepIsAnswered()
        {
            // Entering the world pushes copies 20011 and 20012 open; sweeping 20011 succeeds.
            GameServer.Server server = Client.Serve(Client.World + "reply 8.1 [ u32 20011 | u32 20012 ]\n" +
                "on 8.15\nreply 8.15 u16 0 u32 20011 [ ] [ ]\n");
            try
            {
                CopyPointMode mode = Singleton<CopyPointMode>.Instance;
                Client.EnterWorld(server);
                Client.Frames(() => mode.IsOpened(20012));
                Assert.True(Singleton<CopyControl>.Instance.IsCopyOpened(20011));
                Assert.False(mode.IsOpened(20013));
                Assert.True(mode.bCopyInfoComplete);

                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                mode.ApplyFastFight(20011, 1);
                Client.Frames(() => codes.Count > 0);
                Assert.Equal(new[] { mode.UPDATE_FAST_FIGHT }, codes);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
