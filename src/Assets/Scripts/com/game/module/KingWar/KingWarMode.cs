/*
 * Holds the client-side state of the king war event, filled from server messages. Each Update
 * method stores or merges one message, then raises DataUpdate with a numeric code; views such as
 * the final fight view and the tips view subscribe to dataUpdated and react to the codes they care
 * about. Paged rank lists are rebuilt from page 1 and extended only by the next page in sequence.
 * The event state also controls whether the activity entry is shown, through ShowTips.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.KingWar
{
    internal class KingWarMode : BaseMode<KingWarMode>
    {
        /// <summary>
        /// These are the codes passed to dataUpdated listeners. Each Update method below raises
        /// exactly one of them, except UpdateFinalResult, which can also cause code 21.
        /// </summary>
        public const int UPDATE_CODE_1 = 1;
        public const int UPDATE_CODE_2 = 2;
        public const int UPDATE_CODE_3 = 3;
        public const int UPDATE_CODE_4 = 4;
        public const int UPDATE_CODE_5 = 5;
        public const int UPDATE_CODE_6 = 6;
        public const int UPDATE_CODE_7 = 7;
        public const int UPDATE_CODE_11 = 11;//小段升级通知
        public const int UPDATE_CODE_12 = 12;//决斗赛信息
        public const int UPDATE_CODE_13 = 13;//决斗赛排名信息
        public const int UPDATE_CODE_14 = 14;//决斗赛当前界面人数初始化、更新
        public const int UPDATE_CODE_16 = 16;//排位赛自动匹配
        public const int UPDATE_CODE_17 = 17;//决斗赛助威排名
        public const int UPDATE_CODE_18 = 18;//决斗赛助威排名更新
        public const int UPDATE_CODE_19 = 19;//决斗赛结束结果
        public const int UPDATE_CODE_20 = 20;//决斗赛前名信息
        public const int UPDATE_CODE_21 = 21;
        public const int UPDATE_CODE_22 = 22;//活动地图UI轮的排行信息


        /// <summary>
        /// The message fields start as empty instances rather than null. PhaseChangeInfo and
        /// TopRole stay null until the server sends them, and PhaseChangeInfo is set back to null
        /// when the phase-up popup closes.
        /// </summary>
        public KingWarQualifyInfoMsg_65_2 MyPrimaryInfo = new KingWarQualifyInfoMsg_65_2();
        public KingWarQualifyRankMsg_65_3 PrimaryRankInfo = new KingWarQualifyRankMsg_65_3();
        public KingWarCrossQualifyRankMsg_65_4 CrossPrimaryRankInfo = new KingWarCrossQualifyRankMsg_65_4();

        public KingWarFinalInfoMsg_65_12 FinalsInfo = new KingWarFinalInfoMsg_65_12();
        public KingWarFinalRankMsg_65_13 FinalsRankInfo = new KingWarFinalRankMsg_65_13();

        public KingWarRealRecordMsg_65_14 FightInfo = new KingWarRealRecordMsg_65_14();

        public KingWarEncourageInfoMsg_65_17 CheerInfo = new KingWarEncourageInfoMsg_65_17();

        public KingWarFinalResultMsg_65_19 FinalsResult = new KingWarFinalResultMsg_65_19();
        public KingWarFinalTopMsg_65_20 FinalsTop3Info = new KingWarFinalTopMsg_65_20();

        public KingWarPhaseChangeMsg_65_11 PhaseChangeInfo;

        public PKwFinalRole TopRole;

        public override bool ShowTips
        {
            // ShowTips is true only during the ranking or finals state and only when open-level
            // check 122 passes. UpdateState sends this value to the activity button with the same
            // id.
            get { return (state == KingWarState.ranking || state == KingWarState.finals) && OpenLevelLimitManager.CheckOpenState(122,false); }
        }
        
        /// <summary>
        /// 活动状态
        /// </summary>
        public KingWarState state { get; private set; }
        /// <summary>
        /// 活动报名结果：敌人职业
        /// </summary>
        public byte EnemyJob { get; private set; }
        /// <summary>
        /// 活动报名结果：敌人名字
        /// </summary>
        public string EnemyName { get; private set; }


        private Dictionary<byte, string> _phaseNameDic;
        public Dictionary<byte, string> PhaseNameDic
        {
            get
            {
                // Built once, on first read, from the SysKingwarRank config table. Dictionary.Add
                // throws if two rows share a rank, and casting to byte truncates any rank above
                // 255.
                if (_phaseNameDic == null)
                {
                    _phaseNameDic = new Dictionary<byte, string>();
                    foreach (SysKingwarRank item in BaseDataMgr.instance.GetDicByType<SysKingwarRank>().Values)
                    {
                        _phaseNameDic.Add((byte)item.rank, item.name);
                    }
                }
                return _phaseNameDic;
            }
        }

        /// <summary>
        /// Set by UpdateMatch; nothing in this class clears it.
        /// </summary>
        public bool NeedWaiting { get; set; }

        public KingWarQualifyRankInMapMsg_65_22 KingTipsRank;
        /// <summary>
        /// Consumed by OnEnterCity, which clears it only after a match request is actually sent.
        /// </summary>
        public bool AutoMatchNext;

        internal void UpdateKingTipsRank(KingWarQualifyRankInMapMsg_65_22 msg)
        {
            KingTipsRank = msg;
            DataUpdate(UPDATE_CODE_22);
        }

        internal void UpdateState(byte p)
        {
            // The state is stored before notifying, because code-1 listeners such as
            // KingWarFinalFightView read state inside their handler.
            state = (KingWarState)p;
            DataUpdate(UPDATE_CODE_1);
            Singleton<global::com.game.module.Experience.ExperienceMode>.Instance.UpdateActBtn(122, ShowTips);
        }

        internal void UpdatePrimaryInfo(KingWarQualifyInfoMsg_65_2 msg)
        {
            MyPrimaryInfo = msg;
            DataUpdate(UPDATE_CODE_2);
        }

        internal void UpdateCrossRankInfo(KingWarQualifyRankMsg_65_3 msg)
        {
            // Page 1 replaces the stored list. Only the page directly after the stored one is
            // appended; its counters are copied and its rows added. For example, with page 2
            // stored, page 3 appends, while a repeated page 2 or a skipped page 4 is dropped. Code
            // 3 is raised in every case.
            if (msg.page == 1)
            {
                PrimaryRankInfo = msg;
            }
            else if (msg.page == PrimaryRankInfo.page + 1)
            {
                PrimaryRankInfo.page = msg.page;
                PrimaryRankInfo.myRank = msg.myRank;
                PrimaryRankInfo.pageSum = msg.pageSum;
                PrimaryRankInfo.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_3);
        }


        internal void UpdateCrossRankInfo(KingWarCrossQualifyRankMsg_65_4 msg)
        {
            // Uses the same paging rule as the local rank list, applied to the cross-server list
            // and raising code 4.
            if (msg.page == 1)
            {
                CrossPrimaryRankInfo = msg;
            }
            else if (msg.page == CrossPrimaryRankInfo.page + 1)
            {
                CrossPrimaryRankInfo.page = msg.page;
                CrossPrimaryRankInfo.myRank = msg.myRank;
                CrossPrimaryRankInfo.pageSum = msg.pageSum;
                CrossPrimaryRankInfo.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_4);
        }

        internal void UpdateMatch()
        {
            //通知用户等待匹配敌手
            NeedWaiting = true;
            DataUpdate(UPDATE_CODE_5);
        }

        internal void UpdateCancelMatch()
        {
            DataUpdate(UPDATE_CODE_6);
        }

        internal void UpdateMathOk(byte job, string name)
        {
            // Stores the opponent's job and name, then raises code 7.
            EnemyJob = job;
            EnemyName = name;
            DataUpdate(UPDATE_CODE_7);
        }

        internal void UpdateKingWarUpInfo(KingWarPhaseChangeMsg_65_11 msg)
        {
            PhaseChangeInfo = msg;
            DataUpdate(UPDATE_CODE_11);
        }

        internal void UpdateFinalsInfo(KingWarFinalInfoMsg_65_12 msg)
        {
            FinalsInfo = msg;
            DataUpdate(UPDATE_CODE_12);
        }

        internal void UpdateFinalsRankInfo(KingWarFinalRankMsg_65_13 msg)
        {
            FinalsRankInfo = msg;
            DataUpdate(UPDATE_CODE_13);
        }

        /// <summary>
        /// 实时信息更新
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdateFightInfo(KingWarRealRecordMsg_65_14 msg)
        {
            FightInfo = msg;
            DataUpdate(UPDATE_CODE_14);
        }

        internal void UpdateFightInfo(KingWarRecordUpdateMsg_65_15 msg)
        {
            // Applies a partial update to FightInfo. Type 1 is kills, 2 assists, 3 deaths, 4
            // player count and 6 score; any other type is ignored. Values are cast to ushort or
            // byte, which truncates larger numbers.
            foreach (var item in msg.info)
            {
                switch (item.type)
                {
                    case 1:
                        FightInfo.kill = (ushort)item.val;
                        break;
                    case 2:
                        FightInfo.assist = (ushort)item.val;
                        break;
                    case 3:
                        FightInfo.dead = (ushort)item.val;
                        break;
                    case 4:
                        FightInfo.roleNum = (byte)item.val;
                        break;
                    case 6:
                        // The gain is shown before the score is overwritten, because it is
                        // computed from the old value. For example, a stored score of 100 and an
                        // incoming 130 shows +30.
                        MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (item.val - FightInfo.score), MessageManager.ShowType.NORMAL);
                        FightInfo.score = item.val;
                        break;
                }
            }
            // Raised once after all entries are applied, not once per entry.
            DataUpdate(UPDATE_CODE_14);
        }

        /// <summary>
        /// 决斗赛助威信息初始化
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdataCheerInfo(KingWarEncourageInfoMsg_65_17 msg)
        {
            CheerInfo = msg;
            DataUpdate(UPDATE_CODE_17);
        }

        /// <summary>
        /// 决斗赛助威信息中单个玩家信息更新
        /// </summary>
        /// <param name="msg"></param>
        internal void UpdataCheerInfo(KingWarUpdateEncourageMsg_65_18 msg)
        {
            // Only the first entry with a matching role id is changed. If none matches, nothing
            // changes, but code 18 is still raised.
            foreach (var item in CheerInfo.list)
            {
                if (item.role.id == msg.rid)
                {
                    item.flower = msg.flower;
                    item.hurtAdd = msg.hurtAdd;
                    break;
                }
            }
            DataUpdate(UPDATE_CODE_18);
        }


        internal void UpdateFinalResult(KingWarFinalResultMsg_65_19 msg)
        {
            FinalsResult = msg;
            // Listeners get code 19 first. Then, if some entry has rank 1, UpdateTopRole stores it
            // and raises code 21.
            DataUpdate(UPDATE_CODE_19);
            foreach (var item in FinalsResult.list)
            {
                if (item.rank == 1)
                {
                    UpdateTopRole(item.role);
                    break;
                }
            }
        }

        internal void UpdateFinalsTop3(KingWarFinalTopMsg_65_20 msg)
        {
            FinalsTop3Info = msg;
            DataUpdate(UPDATE_CODE_20);
        }

        internal void UpdateTopRole(PKwFinalRole role)
        {
            TopRole = role;
            DataUpdate(UPDATE_CODE_21);
        }

        public bool isDoubleCharm(ulong roleId)
        {
            // True only in the rankingEnd state, and only for a role that appears in the cheer
            // list.
            if(state==KingWarState.rankingEnd)
            {
                foreach (PKwFinalActor mCheerData in CheerInfo.list)
			    {
				    if(mCheerData.role.id == roleId)
				    {
				        return true;
				    }
				}
            }
            return false;
        }

        public PKwWinner GetKingWarResultTipsRole()
        {
            // Treats serverRoles as a queue. The winner matching the first id is returned and that
            // id is removed. If no winner matches, the id stays and every later call returns null
            // until serverRoles changes.
            if (FinalsResult.serverRoles.Count > 0)
            {
                ulong roleId = FinalsResult.serverRoles[0];
                foreach (PKwWinner item in FinalsResult.list)
                {
                    if (roleId == item.role.id)
                    {
                        FinalsResult.serverRoles.RemoveAt(0);
                        return item;
                    }
                }
            }
            return null;
        }

        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // After one second the match request is sent only if KingWarView is open.
                // Otherwise AutoMatchNext stays set for the next entry into the city.
                vp_Timer.In(1f, () =>
                {
                    if (Singleton<KingWarView>.Instance.IsOpened)
                    {
                        Singleton<KingWarControl>.Instance.request5();
                        AutoMatchNext = false;
                    }
                });
            }
        }
    }
}
