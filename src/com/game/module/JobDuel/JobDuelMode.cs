/*
 * Holds the client-side state of the job duel event and turns server messages into events for
 * views. Each handler stores what its message carries (rank pages, event state and deadline,
 * qualify info, mop-up state, section, own match, vs tables, bets) and then raises
 * DataUpdateWithParam with one of the UPDATE_ codes and a payload, which views such as the fight
 * view filter by code. Server countdowns become local deadlines measured against
 * Time.realtimeSinceStartup. The class also builds the section and job tab strips for views, and
 * after a match result it arms an automatic re-match that runs on the next city entry.
 */
using com.game;
using com.game.module.test;
using Proto;
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using System;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.login.rolecreate;
using PCustomDataType;
using com.game.module.fight.vo;
using com.game.vo;
using com.u3d.bases.display.vo;
using com.u3d.bases.display.character;
using com.game.module.Experience;

namespace com.game.module.JobDuel
{
    class JobDuelMode : BaseMode<JobDuelMode>
    {
        /// <summary>
        /// Set by OnResult and cleared only once OnEnterCity manages to apply for a match in an
        /// open JobDuelView.
        /// </summary>
        public bool AutoMatchNext;
        public float MyVsTime;
        /// <summary>
        /// Event codes passed to DataUpdateWithParam; listeners compare the code to decide how to
        /// cast the payload.
        /// </summary>
        public const byte UPDATE_STATE = 1;
        public const byte UPDATE_QUALIFYINFO = 2;
        public const byte UPDATE_RANK = 3;
        public const byte UPDATE_MATCH_OK = 4;
        public const byte UPDATE_MOPUP = 5;
        public const byte UPDATE_MYSECTION = 6;
        public const byte UPDATE_VSTABE = 7;
        public const byte UPDATE_VSBET = 8;
        public const byte UPDATE_TOTAL_BET_TIMES = 9;
        public const byte UPDATE_VS_SCORE = 10;
        public const byte UPDATE_VS_RESULT = 11;
        public byte Page { get; set; }
        public byte PageSum { get; private set; }
        public List<PJobDuelRank> rankList = new List<PJobDuelRank>();
        /// <summary>
        /// Index in rankList where the latest page begins; 0 after a first page.
        /// </summary>
        public int flashIndex { get; private set; }
        public JobDuelState state { get; private set; }
        public float stateEndTime { get; private set; }
        public byte mopUpState { get; private set; }
        public byte MySection { get; private set; }
        public bool IsStartJD
        {
            get { return state == JobDuelState.ranking; }
        }

        public bool IsShowBet
        {
            get { return state > JobDuelState.rest && state < JobDuelState.end; }
        }

        public bool IsMopup
        {
            get { return mopUpState == 1; }
        }

        public bool isCanMopuo
        {
            get { return mopUpState == 0; }
        }
        public bool isOpenMyVs
        {
            get { return MyVsData != null; }
        }

        public void OnRank(JobDuelQualifyRankMsg_102_3 msg)
        {
            Page = msg.page;
            PageSum = msg.sum;

            // Taken before appending, so it points at the first new entry: with 20 entries held,
            // page 2 bringing 20 more gives flashIndex 20 and 40 entries.
            flashIndex = rankList.Count;

            // Page 0 or 1 starts over and adopts the message's own list object instead of copying
            // it.
            if (Page <= 1)
            {
                flashIndex = 0;
                this.rankList = msg.list;
            }
            else
            {
                this.rankList.AddRange(msg.list);
            }
            DataUpdateWithParam(UPDATE_RANK, null);
        }

        public void OnState(byte state, uint countdown)
        {
            this.state = (JobDuelState)state;
            // Local deadline: a countdown of 30 received at 100 seconds since startup gives 130.
            stateEndTime = countdown + Time.realtimeSinceStartup;
            // The apply entry shows only in the ranking state; the bet entry only for states
            // strictly between rest and end in enum order.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(ExperienceEntranceType.JobDuelApply, IsStartJD);
            Singleton<ExperienceMode>.Instance.UpdateActBtn(ExperienceEntranceType.JobDuelBet, IsShowBet);
            // Here state names the byte parameter, which shadows the property, so listeners
            // receive the raw byte.
            DataUpdateWithParam(UPDATE_STATE, state);
        }

        public JobDuelQualifyInfoMsg_102_2 MyInfo { get; private set; }

        public void OnQualifyInfo(JobDuelQualifyInfoMsg_102_2 msg)
        {
            this.MyInfo = msg;
            // Kept so IsMopup and isCanMopuo reflect this message until OnMopUp changes it; only 1
            // and 0 satisfy either property.
            this.mopUpState = msg.mopUpState;

            DataUpdateWithParam(UPDATE_QUALIFYINFO, msg);
        }

        public void OnMopUp(byte mopUpState)
        {
            this.mopUpState = mopUpState;
            DataUpdateWithParam(UPDATE_MOPUP, mopUpState);
        }

        public void UpdateMathOk(JobDuelMatchResultMsg_102_6 msg)
        {
            if (string.IsNullOrEmpty(msg.name))
            {
                // The message itself is changed, so listeners and any later reader see the
                // generated name.
                msg.name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0);
            }
            DataUpdateWithParam(UPDATE_MATCH_OK, msg);
        }

        public void UpdateRobot(List<PRobot> robots)
        {
            // SetRobotAi is handed over as the callback that receives each robot display.
            Singleton<PlayerRobotMgr>.Instance.SetRobot(robots, SetRobotAi);
        }

        public void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                // Synchronization is switched off and the robot is driven by local AI instead.
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);

                //阵营处理
                PlayerVo enemyVo = enemyDisplay.GetMeVoByType<PlayerVo>();
                // Puts the robot in the other camp: own camp 1 gives 2, any other value gives 1.
                enemyVo.fightCamp = (byte)(MeVo.instance.fightCamp == 1 ? 2 : 1);
            }
        }

        public void UpdateMySection(byte section)
        {
            this.MySection = section;
            DataUpdateWithParam(UPDATE_MYSECTION, MySection);
        }

        public JobDuelMyVsMsg_102_15 MyVsData;
        public void OnMyVs(JobDuelMyVsMsg_102_15 msg)
        {
            MyVsData = msg;
            // The entrance shows exactly while match data is held; passing null both hides it and
            // closes the finals view.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(ExperienceEntranceType.JobDuelMyVs, isOpenMyVs);
            if (MyVsData == null)
            {
                Singleton<JobDueFinalsView>.Instance.CloseView();
            }
            else
            {
                // Local deadline computed the same way as stateEndTime.
                MyVsTime = msg.countdown + Time.realtimeSinceStartup;
                // State 2 asks the player to confirm before entering the match through
                // JobDuelControl.
                if (MyVsData.state == 2)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("JobDuelMode_100"), "OK", () => { Singleton<JobDuelControl>.Instance.IntoMyVs(); });
                }
            }
        }

        public void OnVsBattleResult(byte type, byte result)
        {
            // The finished match is dropped first, which closes the finals view and hides the
            // entrance.
            OnMyVs(null);
            string content = null;
            if (result == 1)
            {
                if (type == 1)
                {
                    content = LanguageManager.GetWord("JobDuelMode_200");
                }
                else
                {
                    // Type 2 fills the placeholder with an empty string and every other type with
                    // a fixed one-character qualifier.
                    content = string.Format(LanguageManager.GetWord("JobDuelMode_300"), type == 2 ? string.Empty : "半");
                }
            }
            else
            {
                if (type == 1)
                {
                    content = LanguageManager.GetWord("JobDuelMode_400");
                }
                else
                {
                    // A loss picks between two localized words: one for type 2, another for every
                    // other type.
                    content = string.Format(LanguageManager.GetWord("JobDuelMode_500"), type == 2 ? LanguageManager.GetWord("JobDuelMode_600") : LanguageManager.GetWord("JobDuelMode_700"));
                }
            }
            Singleton<JobDuelResultView>.Instance.OpenView(result, content);
        }

        public int GetVsTableIndex(byte job, byte section)
        {
            // Combines job and section into one key, so job 2 and section 3 give 203; keys stay
            // distinct while section is below 100.
            return job * 100 + section;
        }

        public Dictionary<int, List<PJobDuelVs>> VsTable = new Dictionary<int, List<PJobDuelVs>>();
        public void OnVsTable(JobDuelVsTableMsg_102_12 msg)
        {
            // The newest list for a key replaces the earlier one.
            VsTable[GetVsTableIndex(msg.job, msg.section)] = msg.list;
            DataUpdateWithParam(UPDATE_VSTABE, VsTable);
        }

        public Dictionary<int, List<PJobDuelBet>> VsBet = new Dictionary<int, List<PJobDuelBet>>();

        public void UpdateBet(JobDuelBetMsg_102_13 msg)
        {
            int index = GetVsTableIndex(msg.job, msg.section);
            // An update merges into an existing list, treating type plus index as the identity:
            // any old entry with both is removed and the new one appended. If no list exists yet
            // for the key, the update is dropped but listeners are still notified.
            if (msg.isUpdate)
            {
                if (VsBet.ContainsKey(index))
                {
                    foreach (var nBet in msg.list)
                    {
                        VsBet[index].RemoveAll((oldBet) => {
                            return oldBet.type == nBet.type && oldBet.index == nBet.index;
                        });
                        VsBet[index].Add(nBet);
                    }
                }
            }
            else
                VsBet[index] = msg.list;
            DataUpdateWithParam(UPDATE_VSBET, VsBet);
        }

        public void UpdateTotalBet(JobDuelSeeTotalBetTimesMsg_102_14 msg)
        {
            DataUpdateWithParam(UPDATE_TOTAL_BET_TIMES, msg.diam);
        }


        /// <summary>
        /// 返回值，是否刚好有相应数据可供显示
        /// </summary>
        public bool TryUpdateVsTable(byte job, byte section)
        {
            // Rebroadcasts the cached tables only when this job and section were already received;
            // false tells the caller to wait for the server.
            if (VsTable.ContainsKey(GetVsTableIndex(job, section)))
            {
                DataUpdateWithParam(UPDATE_VSTABE, Singleton<JobDuelMode>.Instance.VsTable);
                return true;
            }
            return false;
        }

        public void OnResult(JobDuelBattleResultMsg_102_7 msg)
        {
            // Stops the pre-fight countdown effect and turns off every player's and pet's AI
            // behind the result view; players lacking a controller or AI controller are skipped.
            PkStartCountdownControl.ClearTimeEffect();
            foreach (var player in AppMap.Instance.playerList)
            {
                if (player == null ||
                    player.Controller == null || player.Controller.AiController == null)
                {
                    continue;
                }

                player.Controller.AiController.SetAi(false);
                player.SetPetAIEnabled(false);
            }

            Singleton<JobDuelResultView>.Instance.OpenView(msg);

            // Arms the automatic re-match handled in OnEnterCity.
            AutoMatchNext = true;
        }

        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // Refreshes qualify info, then a second later applies for a match only if
                // JobDuelView is open; otherwise the flag stays set and the next city entry tries
                // again.
                Singleton<JobDuelControl>.Instance.GetQualifyInfo();
                vp_Timer.In(1f, () =>
                {
                    if (Singleton<JobDuelView>.Instance.IsOpened)
                    {
                        Singleton<JobDuelView>.Instance.ApplyMatch();
                        AutoMatchNext = false;
                    }
                });
            }
        }


        public void InitJobDuelTab(UIGrid grid, Action<byte> onSectionChange)
        {
            List<SysJobDuelRankVo> vos = BaseDataMgr.instance.GetDataListByType<SysJobDuelRankVo>();
            Dictionary<uint, SysJobDuelRankVo> dicSection = new Dictionary<uint, SysJobDuelRankVo>();
            // Collapses config rows to one per section; a later row with the same section wins.
            foreach (var item in vos)
            {
                dicSection[item.section] = item;
            }

            UIToggle firstToggle = null;
            // One toggle per section: the first reuses the child named 0 and each later one is
            // cloned from the previous toggle.
            for (uint i = 0; i < dicSection.Count; i++)
            {
                if (i == 0)
                    firstToggle = grid.gameObject.FindInChild<UIToggle>("0");
                else
                    firstToggle = NGUITools.AddChild(grid.gameObject, firstToggle.gameObject).GetComponent<UIToggle>();
                // Names run backwards, so with 3 sections the toggles for sections 1, 2 and 3 are
                // named 3, 2 and 1.
                firstToggle.name = (dicSection.Count - i).ToString();
                // Copied into a per-iteration local so each handler keeps its own section;
                // capturing i directly would give every handler the loop's final value.
                uint section = i + 1;
                firstToggle.onStateChange = (s) => {
                    if (s)
                        onSectionChange((byte)section);
                };
                var labs = firstToggle.gameObject.GetComponentsInChildren<UILabel>(true);
                var lab = labs[0];
                // numName has six entries, so this expects at most six sections.
                var sectionName = string.Format(LanguageManager.GetWord("JobDuelMode_1400"), numName[i]);
                // The first two labels under the toggle get the same text.
                labs[1].text = sectionName;
                lab.text = sectionName;
                // The player's own section starts selected.
                if(section ==this.MySection)
                {
                    firstToggle.startsActive = true;
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Filled once when the type is initialized, so the words come from whatever language data
        /// is loaded at that moment.
        /// </summary>
        static string[] numName = { LanguageManager.GetWord("JobDuelMode_800"), LanguageManager.GetWord("JobDuelMode_900"), LanguageManager.GetWord("JobDuelMode_1000"), LanguageManager.GetWord("JobDuelMode_1100"), LanguageManager.GetWord("JobDuelMode_1200"), LanguageManager.GetWord("JobDuelMode_1300") };
        public void InitHeadTab(UITable table, Action<byte> onSectionChange)
        {
            //头像显示根据模板
            for (int i = 0; i < 3; i++)
            {
                // Jobs run 1 to 3 over children 0 to 2, and the icon id is job * 10 + 1, giving
                // 11, 21 and 31; this callback receives the job rather than a section.
                byte job = (byte)(i + 1);
                var sprite = table.gameObject.FindInChild<UISprite>(i + "/head");
                sprite.SetItemIcon((i + 1) * 10 + 1);
                var toggle = sprite.transform.parent.gameObject.GetComponent<UIToggle>();
                // The selected head grows to full size and the table is repositioned; a deselected
                // one shrinks to 0.6.
                toggle.onStateChange = s =>
                {
                    if (s)
                    {
                        onSectionChange(job);
                        toggle.transform.localScale = Vector3.one;
                        table.Reposition();
                    }
                    else
                    {
                        toggle.transform.localScale = Vector3.one * 0.6f;
                    }
                };
                // The player's own job starts selected.
                if(i +1 == MeVo.instance.job)
                {
                    toggle.startsActive = true;
                }
            }
        }

        public void UpdateVsScore(JobDuelVsBattleScoreMsg_102_20 msg)
        {
            DataUpdateWithParam(UPDATE_VS_SCORE, msg);
        }

        public void UpdateVsResult(JobDuelVsSingleResultMsg_102_19 msg)
        {
            // Only round types up to 3 forward the result, the same limit the fight view uses for
            // showing a score.
            if (msg.type <= 3)
            {
                var result = msg.result;
                DataUpdateWithParam(UPDATE_VS_RESULT, result);
            }
        }
    }
}
