using com.game.module.Experience;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.Quiz
{
    /// <summary>
    /// The quiz activity: getting ready (46_10) until StartTime, running while IsStart (46_11 to
    /// 46_12), the question shown until ShowTime (46_1), and the judgement of the last answer
    /// (46_2). Raises dataUpdated with 1 a new question, 3 the pre-start countdown, 4 the answer
    /// judged, 5 the quiz's result (the question goes away); its activity entry (49) lights while
    /// it is ready or running.
    /// </summary>
    public class QuizMode : BaseMode<QuizMode>
    {
        public const int UPDATE_QUIZ = 1;
        public const int UPDATE_READY = 3;
        public const int UPDATE_ANSWER = 4;
        public const int UPDATE_RESULT = 5;
        private const int EXPERIENCE_ID = 49;

        public QuizQuizInfoMsg_46_1 QuizData;
        public float ShowTime;
        public float StartTime;
        public bool IsReady;
        public bool IsStart;
        public bool Result;
        public uint Gold;

        public override bool ShowTips
        {
            get { return IsReady || IsStart; }
        }

        public void ReadyQuiz(QuizQuizPrepareMsg_46_10 msg)
        {
            IsReady = true;
            StartTime = Time.time + msg.remainTime;
            DataUpdate(UPDATE_READY);
            Singleton<ExperienceMode>.Instance.UpdateActBtn(EXPERIENCE_ID, ShowTips);
        }

        /// <summary>A remaining time above 0 starts the quiz; 0 ends it.</summary>
        public void SetIsStart(ushort remainTime)
        {
            IsReady = false;
            IsStart = remainTime > 0;
            Singleton<ExperienceMode>.Instance.UpdateActBtn(EXPERIENCE_ID, ShowTips);
        }

        public void UpdateQuizInfo(QuizQuizInfoMsg_46_1 msg)
        {
            QuizData = msg;
            ShowTime = Time.time + msg.remainTime;
            DataUpdate(UPDATE_QUIZ);
        }

        public void Answer(bool result, uint gold)
        {
            Result = result;
            Gold = gold;
            DataUpdate(UPDATE_ANSWER);
        }

        public void QuizResult(QuizQuizResultMsg_46_3 msg)
        {
            DataUpdate(UPDATE_RESULT);
        }
    }
}
