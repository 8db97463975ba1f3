/*
 * Holds the latest cross-team duel messages from the server and reports each change to listening
 * views through DataUpdate or DataUpdateWithParam with the UPDATE_ codes. A match result also
 * moves the screens along: the matching screen closes, the match-found screen opens, and
 * AutoMatchNext is set. On the next return to the city, OnEnterCity can then queue a new team
 * match one second later, as long as the duel is still started.
 */
using com.game.module.test;
using Proto;
using com.game.vo;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.TeamCopy;
using com.game.module.Experience;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelMode : BaseMode<CrossTeamDuelMode>
    {
        /// <summary>
        /// These are event codes sent to listeners; state, info and match-result updates also pass
        /// their message as the parameter.
        /// </summary>
        public const byte UPDATE_DUEL_STATE = 1;
        public const byte UPDATE_DUEL_INFO = 2;
        public const byte UPDATE_DUEL_MATCHRESULT = 3;
        public const byte UPDATE_MATCH_MULTI = 4;
		public const byte UPDATE_CTDCOIN = 5;
		public const byte UPDATE_RANK = 6;
		public MultiDuelStateMsg_93_3 duelState;
		public MultiDuelInfoMsg_93_1 duelInfo;
		public MultiDuelMatchResultMsg_93_6 matchResult;
		public MultiDuelStatResultMsg_93_9 statResult;
		public MultiDuelRankInfoMsg_93_10 CrossTeamDuelRank;
		
        /// <summary>
        /// Stays false until the first state message arrives.
        /// </summary>
        public bool IsStart
        {
            get { 
                if (duelState == null)
                {
                    return false;
                }
				return duelState.state == (byte)Status.STARTED;
            }
        }
		
		public bool AutoMatchNext;

        
        public void UpdateCrossTeamRank(MultiDuelRankInfoMsg_93_10 msg)
        {
            this.CrossTeamDuelRank = msg;
            DataUpdate(UPDATE_RANK);
        }

        public void UpdateDuelState(MultiDuelStateMsg_93_3 msg)
        {
            this.duelState = msg;
            // The activity button with id 219 is updated to the new started flag before listeners
            // are told.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(219, IsStart);
            // An invalid state closes any open matching screen.
            if (msg.state == (byte)Status.INVALID)
            {
                Singleton<MatchingView>.Instance.CloseView();
            }
            DataUpdateWithParam(UPDATE_DUEL_STATE, msg);
        }
		public void UpdateCTDCoin(uint coin)
		{
			MeVo.instance.ctdCoin = coin;
			DataUpdate(UPDATE_CTDCOIN);
		}
        public void UpdateDuelInfo(MultiDuelInfoMsg_93_1 msg)
        {
            this.duelInfo = msg;
            DataUpdateWithParam(UPDATE_DUEL_INFO, msg);
        }

        public void UpdateMatchResult(MultiDuelMatchResultMsg_93_6 msg)
        {
            this.matchResult = msg;
            Singleton<MatchingView>.Instance.CloseView();
            Singleton<CrossTeamDuelMatchOkView>.Instance.OpenView(msg);
            DataUpdateWithParam(UPDATE_DUEL_MATCHRESULT, msg);
            this.AutoMatchNext = true;

        }

        public void UpdateMatchOK(byte matchType)
        {
            // A team match shows the matching screen, whose cancel callback cancels the team match
            // and closes it; any other type only raises UPDATE_MATCH_MULTI.
            if (matchType == (byte)MatchType.Team)
            {
                Singleton<MatchingView>.Instance.OpenView(delegate()
                {
                    Singleton<TeamCopyMode>.Instance.CancelMatch();
                    Singleton<MatchingView>.Instance.CloseView();
                });
            }
            else
            {

                DataUpdate(UPDATE_MATCH_MULTI);
            }
        }

        public void OnMultiDuelStatResult(MultiDuelStatResultMsg_93_9 msg)
        {
            this.statResult = msg;
            Singleton<CrossTeamDuelStatResultView>.Instance.OpenView();
        }

        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // Auto-match goes ahead only when the player has no team info, a team for another
                // map, or team id 0.
                if (Singleton<TeamCopyMode>.Instance.TeamInfo == null ||
                    Singleton<TeamCopyMode>.Instance.TeamInfo.mapId != 96203 ||
                    Singleton<TeamCopyMode>.Instance.TeamInfo.teamId == 0)
                {
					
                    // After one second the match is requested only if the duel is still started,
                    // and AutoMatchNext is cleared either way; if the team check above fails, the
                    // flag stays set.
                    vp_Timer.In(1f, () =>
                    {
                        if (Singleton<CrossTeamDuelMode>.Instance.IsStart)
                        {
                            Singleton<CrossTeamDuelView>.Instance.OpenView();
                            Singleton<TeamCopyMode>.Instance.Match(1, 96203);
                        }
                        AutoMatchNext = false;
                    });
                }
            }
        }
    }
}
