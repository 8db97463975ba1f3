/*
 * Holds the client-side state of a guild battle and tells listening views when it changes. Handler
 * methods take server messages or flags, write them into properties, then raise dataUpdated with
 * one of the UPDATE_* codes, or dataUpdatedWithParam with the received list or value as the
 * payload. Whether the player is in a guild battle, the preliminary battle, the promotion battle,
 * or is ready lives in static properties. Scores, ranks and the live record are instance
 * properties on the singleton. Start and end messages set the flags and timestamps that
 * GuildBattlePromotionView reads to show its countdown and turn text.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Copy;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.manager;
using com.game.vo;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.data;
using com.game.module.map;
using com.game.Public.UICommon;

namespace com.game.module.GuildBattle
{
    /// <summary>
    /// Views reach this through Singleton&lt;GuildBattleMode&gt;.Instance and subscribe to its
    /// dataUpdated and dataUpdatedWithParam events.
    /// </summary>
    public class GuildBattleMode : BaseMode<GuildBattleMode>
    {

        /// <summary>
        /// Codes 1 to 5 go out through DataUpdate with no payload; listeners read the changed
        /// property from this object.
        /// </summary>
        public const byte UPDATE_SELF_SCORE = 1;
        public const byte UPDATE_RANK_INFO = 2;
        public const byte UPDATE_REAL_RECORD = 3;
        public const byte UPDATE_PRE_BATTLE_END = 4;
        public const byte UPDATE_PRE_BATTLE_TITLE = 5;

        /// <summary>
        /// Codes 6 to 10 carry their data in the event parameter and are not stored here; codes 11
        /// to 14 signal a change to Round, the promotion start, CanJoin or IsReady.
        /// </summary>
        public const int UPDATE_WARROLERANK = 6;
        public const int UPDATE_WARTOTEMRANK = 7;
        public const int UPDATE_ENTERNUM = 8;
        public const int UPDATE_WARRANK = 9;
        public const int UPDATE_MESSAGE = 10;
        public const int UPDATE_ROUND = 11;
        public const int UPDATE_PROMOTION_START = 12;
        public const int UPDATE_CAN_JOIN = 13;
        public const int UPDATE_IS_READY = 14;

        /// <summary>
        /// Each UpdateRankInfo call appends one page of rows, so the list grows across pages and
        /// nothing in this class clears it.
        /// </summary>
        public List<PGuildWarScoreRank> ListRankInfo = new List<PGuildWarScoreRank>();
        /// <summary>
        /// Ids of the rewards the server reports in its reward state; it stays null until
        /// UpdateSelfInfo or UpdateReward sets it.
        /// </summary>
        List<ushort> listRewardGet;
        public byte PageCur;

        /// <summary>
        /// Maps the raw byte type in start and end messages; any other value matches no case and is
        /// ignored.
        /// </summary>
        public enum BattleType
        {
            Pre = 1,
            Final = 2,
        }

        /// <summary>
        /// Static, so callers can read it without the singleton instance.
        /// </summary>
        public static bool IsOnGuildBattle
        {
            get;
            private set;
        }

        public static bool IsPreBattleStart
        {
            get;
            private set;
        }

        public static bool IsPromotionStart
        {
            get;
            private set;
        }

        public static bool IsReady
        {
            get;
            private set;
        }

        public byte GuildPos
        {
            get;
            private set;
        }

        public uint GuildScore
        {
            get;
            private set;
        }

        public uint GuildKill
        {
            get;
            private set;
        }

        public uint Score
        {
            get;
            private set;
        }

        public int PreBattleTitle
        {
            get;
            private set;
        }

        public byte Round
        {
            get;
            private set;
        }

        public GuildWarRealRecordMsg_55_8 RealRecord
        {
            get;
            private set;
        }

        public byte PageSum
        {
            get;
            private set;
        }

        public int PreBattleEndTime
        {
            get;
            private set;
        }

        public int BattlePromotionEndTime
        {
            get;
            private set;
        }

        public bool CanJoin
        {
            get;
            private set;
        }

        /// <summary>
        /// Shows the activity tip only when the player may join, a guild battle is on, and
        /// open-level entry 75 is open.
        /// </summary>
        public override bool ShowTips { get { return CanJoin && IsOnGuildBattle && OpenLevelLimitManager.CheckOpenState(75, false); } }

        internal void UpdateSelfInfo(GuildWarSelfInfoMsg_55_7 msg)
        {
            Score = msg.score;
            listRewardGet = msg.rewardState;
            DataUpdate(UPDATE_SELF_SCORE);
        }

        public void UpdateCanJoin(bool canJoin)
        {
            CanJoin = canJoin;
            DataUpdate(UPDATE_CAN_JOIN);
        }

        /// <summary>
        /// Updates the guild's position, score and kills plus the page counters, then raises both
        /// SELF_SCORE and RANK_INFO so score and rank listeners both refresh.
        /// </summary>
        internal void UpdateRankInfo(GuildWarScoreRankMsg_55_6 msg)
        {
            GuildPos = msg.guildPos;
            GuildScore = msg.guildScore;
            GuildKill = msg.guildKill;
            PageCur = msg.page;
            PageSum = msg.sum;
            ListRankInfo.AddRange(msg.info);
            DataUpdate(UPDATE_SELF_SCORE);
            DataUpdate(UPDATE_RANK_INFO);
        }

        /// <summary>
        /// Before any reward state has arrived, every id counts as already claimed.
        /// </summary>
        internal bool IsGetReward(ushort id)
        {
            if (listRewardGet != null)
            {
                return listRewardGet.Contains(id);
            }
            else
            {
                return true;
            }
        }

        internal void UpdateReward(List<ushort> id)
        {
            listRewardGet = id;
            DataUpdate(UPDATE_SELF_SCORE);
        }

        internal void UpdateRealRecord(GuildWarRealRecordMsg_55_8 msg)
        {
            RealRecord = msg;
            DataUpdate(UPDATE_REAL_RECORD);
        }

        /// <summary>
        /// Ending the preliminary battle clears its flag and notifies listeners. Ending the final
        /// only clears IsPromotionStart and raises no event.
        /// </summary>
        internal void BattleEnd(byte type)
        {
            BattleType battleType = (BattleType)type;
            switch (battleType)
            {
                case BattleType.Pre:
                    IsPreBattleStart = false;
                    DataUpdate(UPDATE_PRE_BATTLE_END);
                    // When the player is still on the preliminary battle map, a callback is left
                    // on MapMode that opens GuildPreBattleView once the map changes.
                    if (MapParser.Instance.IsGuildPreBattleMap)
                    {
                        Singleton<MapMode>.Instance.changeMapFunc = () =>
                        {
                            Singleton<GuildPreBattleView>.Instance.OpenView();
                        };
                    }
                    break;
                case BattleType.Final:
                    IsPromotionStart = false;
                    break;
            }
        }

        /// <summary>
        /// Applies partial updates to the stored live record. If no full record has arrived yet,
        /// the whole batch is dropped.
        /// </summary>
        internal void UpdateRecord(List<PGuildWarRecordUpdate> updates)
        {
            if (RealRecord == null)
            {
                return;
            }
            foreach (var item in updates)
            {
                var val = item.val;
                // val is cast down to each field's width, so a value above 65535 wraps in the
                // ushort fields and above 255 in the byte fields.
                switch (item.type)
                {
                    case 1:
                        RealRecord.kill = (ushort)val;
                        break;
                    case 2:
                        RealRecord.assist = (ushort)val;
                        break;
                    case 3:
                        RealRecord.dead = (ushort)val;
                        break;
                    case 4:
                        RealRecord.roleNum = (byte)val;
                        break;
                    case 5:
                        // Type 5 goes to PreBattleTitle rather than the record and raises its own
                        // event before the shared UPDATE_REAL_RECORD below.
                        PreBattleTitle = (int)val;
                        DataUpdate(UPDATE_PRE_BATTLE_TITLE);
                        break;
                    case 6:
                        RealRecord.score = (ushort)val;
                        break;
                    case 7:
                        RealRecord.hurtAdd = (ushort)val;
                        break;
                    case 8:
                        RealRecord.guildRank = (byte)val;
                        break;
                    case 9:
                        RealRecord.guildScore = val;
                        break;
                }
            }
            DataUpdate(UPDATE_REAL_RECORD);
        }

        public void BattleReady(bool isReady = true)
        {
            IsReady = isReady;
            DataUpdate(UPDATE_IS_READY);
        }

        internal void BattleStart(byte type, ushort time)
        {
            BattleType battleType = (BattleType)type;
            switch (battleType)
            {
                case BattleType.Pre:
                    // time is a duration in the server's timestamp unit, turned into an absolute
                    // end, e.g. time 600 at timestamp 1000 gives 1600.
                    PreBattleEndTime = time + ServerTime.Instance.Timestamp;
                    IsPreBattleStart = true;
                    break;
                case BattleType.Final:
                    BattlePromotionEndTime = time + ServerTime.Instance.Timestamp;
                    IsPromotionStart = true;
                    DataUpdate(UPDATE_PROMOTION_START);
                    // If the preliminary view is open when the final starts, it is replaced by the
                    // promotion view.
                    if (Singleton<GuildPreBattleView>.Instance.IsOpened)
                    {
                        Singleton<GuildPreBattleView>.Instance.CloseView();
                        Singleton<GuildBattlePromotionView>.Instance.OpenView();
                    }

                    break;
            }
        }

        /// <summary>
        /// Pushes the recomputed ShowTips to the activity button with id 75, so it has to run after
        /// IsOnGuildBattle is set.
        /// </summary>
        public void OnGuildBattleChange(bool isOnBattle)
        {
            IsOnGuildBattle = isOnBattle;
            Singleton<Experience.ExperienceMode>.Instance.UpdateActBtn(75, ShowTips);
        }

        /// <summary>
        /// These forwarders store nothing; only views subscribed at the moment of the call receive
        /// the data.
        /// </summary>
        public void OnWarRoleRank(List<PGuildWarRoleRank> roleRanks)
        {
            DataUpdateWithParam(UPDATE_WARROLERANK, roleRanks);
        }

        public void OnWarTotemRank(List<PGuildWarTotemRank> totemRanks)
        {
            DataUpdateWithParam(UPDATE_WARTOTEMRANK, totemRanks);
        }

        public void OnEnterNum(byte num)
        {
            DataUpdateWithParam(UPDATE_ENTERNUM, num);
        }

        public void OnWarRank(List<PGuildWarRank> ranks)
        {
            DataUpdateWithParam(UPDATE_WARRANK, ranks);
        }

        public void OnShowMessage(string msg)
        {
            DataUpdateWithParam(UPDATE_MESSAGE, msg);
        }

        internal void UpdateRound(byte round)
        {
            Round = round;
            DataUpdate(UPDATE_ROUND);
        }

        /// <summary>
        /// turn must be 1 to 3. Turn 1 gives "21:35-21:50"; 0 or anything above 3 falls outside the
        /// array.
        /// </summary>
        public string GetTurnTime(byte turn)
        {
            string[] m_GuildBattleTimeArray = { "21:35-21:50", "22:00-22:10", "22:25-22:30" };
            return m_GuildBattleTimeArray[turn - 1];
        }
    }
}
