/*
 * Holds the brawl activity's client state: rank pages, the player's own record and the live battle
 * record, plus the update codes raised to views through DataUpdate. It also answers time questions
 * against server time and maps a score onto a segmented progress bar.
 */
using com.game.module.copy;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.module.Experience;
using System;
using com.game.module.SystemData;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouMode : BaseMode<PVPLuanDouMode>
    {
        public const int UPDATE_RANK_LIST = 1000;
        public const int UPDATE_SELF_INFO = 1002;
        public const int UPDATE_BATTLE_INFO = 1003;
        public const int UPDATE_TITLE = 1004;

        public const int LUANDOU_EXIT = 1005;
        // The control and the battle view name the codes this way.
        public const int UpdateBattleInfo = UPDATE_BATTLE_INFO;
        public const int UpdateTitle = UPDATE_TITLE;
        public const int GameOver = 1006;
        public const int UpdateReward = UPDATE_RANK_LIST;
        public const int UpdateGold = UPDATE_SELF_INFO;
        // Error code of a match request made before the cooldown ends.
        public const int MsgCode_5903 = 5903;

        public int RankCurrPage;
        public int RankPageMax = 1;
        /// <summary>
        /// Starts at the moment this mode is created; IsActivityTime and GetActTimeRemaining
        /// compare server time against it.
        /// </summary>
        public DateTime ActOverDate = DateTime.Now;

        public List<PPvpLdRank> rankList = new List<PPvpLdRank>();

        /// <summary>
        /// Live mini-copy record, created by LuanDouMiniMode.Start and set to null by its Dispose.
        /// </summary>
        public PvpLdRealRecordMsg_59_5 battleInfo;
        public PvpLdSelfInfoMsg_59_3 selfInfo;
        /// <summary>
        /// Bar fraction reached at each step threshold in GetSBBarRate; the last entry is the full
        /// bar.
        /// </summary>
        private float[] stepRates = { 0.057f, 0.235f, 0.414f, 0.592f, 0.770f, 0.947f, 1 };
        public int MyTitle;

        public PPvpLdRank GetSelfRankInfo()
        {
            // Needs selfInfo to be set; the name comes from the local player.
            return new PPvpLdRank()
            {
                pos = selfInfo.pos,
                name = MeVo.instance.Name,
                score = selfInfo.score,
                kill = selfInfo.kill
            };
        }

        public override bool ShowTips
        {
            get { return base.ShowTips; }
            set
            {
                base.ShowTips = value;
                // Every change of the tip flag is pushed to the activity button in ExperienceMode.
                Singleton<ExperienceMode>.Instance.UpdateActBtn((int) ExperiencePanelType.PVPLuanDou, ShowTips);
            }
        }

        public bool IsActivityTime
        {
            get
            {
                DateTime nowDateTime = com.game.utils.TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                return nowDateTime < ActOverDate;
            }
        }

        public string GetActTimeRemaining()
        {
            DateTime nowDateTime = com.game.utils.TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            TimeSpan t = ActOverDate - nowDateTime;
            // Only the minutes and seconds parts are shown, seconds padded to two digits: 1 h 5
            // min 7 s gives "5:07".
            return t.Minutes + ":" + (t.Seconds < 10 ? "0" + t.Seconds : t.Seconds.ToString());
        }

        /// <summary>
        /// Piecewise-linear: each step value maps to its stepRates entry and values between steps
        /// are interpolated; steps must ascend. With steps {100,200,300,400,500,600} and value 250,
        /// the last passed step is 200 (rate 0.235) and the next span is 100 wide and 0.179 of the
        /// bar, giving 0.235 + 0.5 × 0.179 ≈ 0.3245. Below the first step it runs from start up to
        /// 0.057, so 50 gives 0.0285.
        /// </summary>
        public float GetSBBarRate(int[] steps, int value, int start = 0)
        {
            if (value >= steps[steps.Length - 1])
                return 1;
            float tRate = stepRates[0];
            float sRate = 0;
            float sValue = start;
            float tUnitValue = steps[0] - start;
            float percent = 0;
            for (int i = 0; i < steps.Length; i++)
            {
                if (value >= steps[i])
                {
                    sRate = stepRates[i];
                    sValue = steps[i];
                    tUnitValue = steps[i + 1] - steps[i];
                    tRate = stepRates[i + 1] - stepRates[i];
                }
            }
            percent = (value - sValue) / tUnitValue;
            return sRate + percent * tRate;
        }
    }
}
