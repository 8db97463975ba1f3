/*
 * Connects quiz network traffic to QuizMode. NetListener registers one handler per command string
 * with AppNet. Each handler reads its message from the data's memory stream and passes the result
 * to a QuizMode method. Start and end messages both go to SetIsStart, with end passing 0.
 * QuizAnswer sends in the other direction, writing one answer byte and sending it under module 46,
 * command 2.
 */
using System.IO;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Copy;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Proto;
namespace com.game.module.Quiz
{
    class QuizControl : BaseControl<QuizControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("11777", this.Fun_46_1);
            AppNet.main.addCMD("11778", this.Fun_46_2);
            AppNet.main.addCMD("11779", this.Fun_46_3);
            AppNet.main.addCMD("11786", this.Fun_46_10);
            AppNet.main.addCMD("11787", this.Fun_46_11);
            AppNet.main.addCMD("11788", this.Fun_46_12);
        }

        private void Fun_46_1(INetData data)
        {
            QuizQuizInfoMsg_46_1 quizInfo = new QuizQuizInfoMsg_46_1();
            quizInfo.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.UpdateQuizInfo(quizInfo);
        }

        private void Fun_46_2(INetData data)
        {
            QuizQuizAnswerMsg_46_2 quizAnswer = new QuizQuizAnswerMsg_46_2();
            quizAnswer.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.Answer(quizAnswer.result, quizAnswer.gold);
        }

        private void Fun_46_3(INetData data)
        {
            QuizQuizResultMsg_46_3 quizEnd = new QuizQuizResultMsg_46_3();
            quizEnd.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.QuizResult(quizEnd);
        }

        private void Fun_46_10(INetData data)
        {
            QuizQuizPrepareMsg_46_10 msg = new QuizQuizPrepareMsg_46_10();
            msg.read(data.GetMemoryStream());
            Singleton<QuizMode>.Instance.ReadyQuiz(msg);
        }

        private void Fun_46_11(INetData data)
        {
            QuizQuizStartMsg_46_11 msg = new QuizQuizStartMsg_46_11();
            msg.read(data.GetMemoryStream());
            // Only the remaining time from the start message is passed on.
            Singleton<QuizMode>.Instance.SetIsStart(msg.remainTime);
        }

        private void Fun_46_12(INetData data)
        {
            QuizQuizEndMsg_46_12 msg = new QuizQuizEndMsg_46_12();
            msg.read(data.GetMemoryStream());
            // The end message is read but none of its fields are used; 0 remaining time marks the
            // quiz as not started.
            Singleton<QuizMode>.Instance.SetIsStart(0);
        }

        /// <summary>
        /// QuizFightView passes 1 or 2 as the chosen option.
        /// </summary>
        public void QuizAnswer(byte answer)
        {
            MemoryStream stream = new MemoryStream();
            Module_46.write_46_2(stream, answer);
            AppNet.gameNet.send(stream, 46, 2);
        }
    }
}
