/*
 * Plays the quiz activity against the shipped script. The test waits out the ready time, enters
 * the quiz map from the main view's button, checks the question screen, waits for the answer mark,
 * then quits through the confirm dialog back to the city. QuizMode is a singleton, so its start
 * state is reset in finally along with stopping the server.
 */
using com.game;
using com.game.module.main;
using com.game.module.Quiz;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares the AppNet collection, so this test never runs alongside the other client tests.
    /// </summary>
    [Collection("AppNet")]
    public class QuizTests
    {
        [Fact]
        public void TheQuizButtonEntersItsMapWhereTheFightScreenShowsTheQuestionAndItsQuitLeadsBack()
        {
            // Shipped: the quiz gets ready (30 s), then runs; entering map 40003 brings question 2
            // (id 6, 20 s), answered right from A's marker when its time is out (46.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string quiz = "ViewTree/MiddleLayer/QuizFightView/";
            try
            {
                // Thirty seconds cover the ready time, so the quiz is running when its button is
                // tapped.
                EngineLoop.Wait(30);
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_49");
                Client.Shown(quiz + "question/label");
                Assert.Equal(40003u, MapParser.Instance.MapId);
                Assert.Equal("2.quiz_6", EngineLoop.Find(quiz + "question/label/desc").GetComponent<UILabel>().text);
                Assert.Equal("A.  quiz_6_a", EngineLoop.Find(quiz + "question/label/a1").GetComponent<UILabel>().text);
                Assert.Equal("QuizFightView_1300[279800]28[-]", EngineLoop.Find(quiz + "quit/num").GetComponent<UILabel>().text);

                // Lets the question's time run out, so the 46.2 result marks answer A as right
                // (yes2).
                EngineLoop.Wait(16);
                Assert.Equal("yes2", Client.Shown(quiz + "IsOk").GetComponent<UISprite>().spriteName);
                Client.Tap(quiz + "quit/btn_quit");
                // Quitting asks for confirmation, and the confirm button is what sends the player
                // back to 10000.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.True(Singleton<MainView>.Instance.IsOpened);
                Assert.False(Singleton<QuizFightView>.Instance.IsOpened);
            }
            finally
            {
                // Resets the quiz singleton's start flag, so the running quiz does not carry into
                // later tests.
                Singleton<QuizMode>.Instance.SetIsStart(0);
                Client.Stop(server);
            }
        }
    }
}
