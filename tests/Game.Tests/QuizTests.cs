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
            // Shipped: on entering the quiz gets ready (30 s), starts (600 s left), and question 1
            // (id 5) comes, 20 s to answer; its activity button shows.
            QuizMode mode = Singleton<QuizMode>.Instance;
            mode.QuizData = null;
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => mode.QuizData != null && EngineLoop.Find("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_49")?.activeInHierarchy == true);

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
