using com.game.module.Quiz;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class QuizTests
    {
        [Fact]
        public void QuizPushesFromTheServerStartTheQuizAndSetItsQuestion()
        {
            // On entering: the quiz gets ready (30 s), starts (600 s left), and question 1 (id 5) comes, 20 s to answer.
            GameServer.Server server = Client.Serve(Client.World + "reply 46.10 u8 30\nreply 46.11 u16 600\nreply 46.1 u8 1 u16 5 u8 20\n");
            QuizMode mode = Singleton<QuizMode>.Instance;
            try
            {
                mode.QuizData = null;
                Client.EnterWorld(server);
                Client.Frames(() => mode.QuizData != null);

                Assert.True(mode.IsStart);
                Assert.False(mode.IsReady);
                Assert.True(mode.ShowTips);
                Assert.Equal(5, mode.QuizData.id);
                Assert.InRange(mode.ShowTime - Time.time, 15f, 20f);
            }
            finally
            {
                mode.SetIsStart(0);
                Client.Stop(server);
            }
        }
    }
}
