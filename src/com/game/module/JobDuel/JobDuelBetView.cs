/*
 * Runs a betting panel over duel matchups. Choosing a job tab and a section tab requests a matchup
 * table through JobDuelControl.GetVsTable. JobDuelMode answers by raising dataUpdatedWithParam,
 * whose handler fills JobDuelBetItem slots keyed by type*10+index and then lays the player's bet
 * counts over them. Turning on a slot's toggle stores it as curJobDuelVs, shows its diamond cost,
 * asks the server for its total bets, and enables betting only when the matchup state is 1 and the
 * mode is in finalsBet. The arrow buttons step through a fixed multiplier list, and OnBet confirms
 * the cost before sending the bet; a tab change requests a table only once both a job and a
 * section are set.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Proto;
using UnityEngine;

namespace com.game.module.JobDuel
{
    class JobDuelBetView : BaseView<JobDuelBetView>
    {
        #region 界面
        private UILabel labAllDiam;
        private UILabel labCurDiam;
        private UILabel labBetCount;
        private UILabel labCountdown;
        private Button btn_bet;
        private Button btn_left;
        private Button btn_right;
        #endregion

        public override string url
        {
            get { return "UI/JobDuel/JobDuelBetView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// panelID also picks which rules text the "rule" widget opens.
        /// </summary>
        public override int panelID
        {
            get { return 249; }
        }

        /// <summary>
        /// Slots keyed by their child transform's name. UpdateVsTabe and UpdateVsBet look them up
        /// as type*10+index, so every pair the server sends needs a child with that name, e.g. type
        /// 2 index 3 needs a child named "23".
        /// </summary>
        Dictionary<uint, JobDuelBetItem> items = new Dictionary<uint, JobDuelBetItem>();

        /// <summary>
        /// Bet multipliers; betCountIndex starts at 0, so the default multiplier is 1.
        /// </summary>
        ushort[] betCounts = new ushort[] { 1, 2, 5, 10 };
        int betCountIndex;

        protected override void Init()
        {
            // Empties the mode's cached tables before any tab callback can ask for one.
            Singleton<JobDuelMode>.Instance.VsTable.Clear();

            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate { RulesView.instance.ShowWindow(panelID); };

            UITable table = FindInChild<UITable>("job");
            Singleton<JobDuelMode>.Instance.InitHeadTab(table, OnSelectJob);

            Transform list = FindInChild<Transform>("list");
            foreach (Transform t in list)
            {
                // Child names must parse as unsigned numbers, or uint.Parse throws during Init.
                items[uint.Parse(t.name)] = new JobDuelBetItem(t.gameObject, OnVsItemSelect);
            }

            labAllDiam = FindInChild<UILabel>("allDiam");
            labCurDiam = FindInChild<UILabel>("diam");
            labBetCount = FindInChild<UILabel>("betCount");

            btn_bet = FindInChild<Button>("btn_bet");
            btn_bet.onClick = OnBet;
            // Bet and arrow buttons stay disabled until OnVsItemSelect gets a slot with data.
            btn_bet.isEnabled = false;

            labCountdown = FindInChild<UILabel>("countdown");

            NGUITools.SetActive(labCountdown, false);

            btn_left = FindInChild<Button>("betCount/btnLeft");
            btn_left.onClick = OnLeft;
            btn_left.isEnabled = false;

            btn_right = FindInChild<Button>("betCount/btnRight");
            btn_right.onClick = OnRight;
            btn_right.isEnabled = false;

            Singleton<JobDuelMode>.Instance.InitJobDuelTab(FindInChild<UIGrid>("function"), OnSectionChange);
        }

        void OnRight(GameObject go)
        {
            // Clamps instead of wrapping: at index 3 (x10), another press stays at 10.
            betCountIndex++;
            if (betCountIndex >= betCounts.Length)
            {
                betCountIndex = betCounts.Length - 1;
            }
            labBetCount.text = betCounts[betCountIndex].ToString();

            if (curJobDuelVs != null && curJobDuelVs.type > 0)
            {
                // Cost per bet comes from diam at index 3 - type, so type 1 reads diam[2] and type
                // 3 reads diam[0]. The shown total is price times multiplier, e.g. price 50 at x5
                // gives 250.
                uint price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805u).diam[3 - curJobDuelVs.type];
                labCurDiam.text = (price * betCounts[betCountIndex]).ToString();
            }
        }

        void OnLeft(GameObject go)
        {
            // Clamps at the lowest multiplier instead of wrapping.
            betCountIndex--;
            if (betCountIndex < 0)
            {
                betCountIndex = 0;
            }
            labBetCount.text = betCounts[betCountIndex].ToString();

            if (curJobDuelVs != null && curJobDuelVs.type > 0)
            {
                uint price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805u).diam[3 - curJobDuelVs.type];
                labCurDiam.text = (price * betCounts[betCountIndex]).ToString();
            }
        }

        /// <summary>
        /// Zero means no tab chosen yet. OnSectionChange and OnSelectJob each check the other field
        /// before requesting a table.
        /// </summary>
        byte curSection;
        byte curJob;
        PCustomDataType.PJobDuelVs curJobDuelVs;
        void OnBet(GameObject go)
        {
            // Ignores clicks with no selected matchup or a type-0 matchup, which has no price.
            if (curJobDuelVs == null || curJobDuelVs.type == 0)
            {
                return;
            }
            uint price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805u).diam[3 - curJobDuelVs.type];
            // The confirmation colours the cost and the matchup name with inline tags. The OK
            // delegate reads curJobDuelVs and betCountIndex when it runs, so a change made while
            // the dialog is open changes what is sent.
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("JobDuelBetView_100"), 
                string.Format("[FED600]{0}[-]", price*betCounts[betCountIndex]), 
                string.Format("[279800]{0}[-]", curJobDuelVs.name)), 
                "JOB_DUEL_BET", 
                delegate
            {
                Singleton<JobDuelControl>.Instance.Bet(curJob, curSection, curJobDuelVs.type, curJobDuelVs.index, betCounts[betCountIndex]);
            });
        }

        void OnVsItemSelect(JobDuelBetItem it)
        {
            curJobDuelVs = it.data;
            // Reset until the SeeTotalBet reply arrives as UPDATE_TOTAL_BET_TIMES.
            labAllDiam.text = "0";

            bool isOn = curJobDuelVs != null && curJobDuelVs.state == 1 
                && Singleton<JobDuelMode>.Instance.state == JobDuelState.finalsBet;

            btn_bet.isEnabled = isOn;
            NGUITools.SetActive(labCountdown, isOn);

            if (curJobDuelVs != null && curJobDuelVs.type > 0)
            {
                uint price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4805u).diam[3 - curJobDuelVs.type];
                labCurDiam.text = (price * betCounts[betCountIndex]).ToString();
                                
                // Asks for this matchup's total bets; the answer comes back through
                // dataUpdatedWithParam.
                Singleton<JobDuelControl>.Instance.SeeTotalBet(curJob, curSection, curJobDuelVs.type, curJobDuelVs.index);
            }

            // The arrows work for any slot with data, even when betting is closed, so the cost
            // preview can still change.
            btn_left.isEnabled = btn_right.isEnabled = curJobDuelVs != null;
        }

        void OnSectionChange(byte section)
        {
            curSection = section;
            // Paging restarts whenever the section or the job changes.
            Singleton<JobDuelMode>.Instance.Page = 0;
            if (curJob > 0)
            {
                Singleton<JobDuelControl>.Instance.GetVsTable(curJob, curSection);
            }
        }

        void OnSelectJob(byte job)
        {
            curJob = job;
            labAllDiam.text = "0";
            Singleton<JobDuelMode>.Instance.Page = 0;
            if (curSection > 0)
            {
                Singleton<JobDuelControl>.Instance.GetVsTable(curJob, curSection);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == JobDuelMode.UPDATE_STATE)
            {
                // On a state change the cached tables are dropped and the current job and section
                // are fetched again.
                Singleton<JobDuelMode>.Instance.VsTable.Clear();
                Singleton<JobDuelControl>.Instance.GetVsTable(curJob, curSection);
            }
            else if (code == JobDuelMode.UPDATE_VSTABE)
            {
                var VsTable = (Dictionary<int, List<PCustomDataType.PJobDuelVs>>)param;
                // A table refresh clears every slot's bet label, so the bets are applied again
                // right after.
                UpdateVsTabe(VsTable);
                UpdateVsBet(Singleton<JobDuelMode>.Instance.VsBet);
            }
            else if (code == JobDuelMode.UPDATE_VSBET)
            {
                UpdateVsBet(Singleton<JobDuelMode>.Instance.VsBet);
            }
            else if (code == JobDuelMode.UPDATE_TOTAL_BET_TIMES)
            {
                // Totals that arrive with no matchup selected are dropped.
                if (curJobDuelVs == null || 3 - curJobDuelVs.type < 0)
                {
                    return;
                }
                labAllDiam.text = param.ToString();
            }
        }

        public void UpdateVsTabe(Dictionary<int, List<PCustomDataType.PJobDuelVs>> VsTable)
        {
            int vsTableIndex = Singleton<JobDuelMode>.Instance.GetVsTableIndex(curJob, curSection);
            // With no entry for this job/section, the slots keep what they showed before.
            if (!VsTable.ContainsKey(vsTableIndex))
            {
                return;
            }
            // Every slot is cleared first, so positions missing from the new list show empty.
            foreach (JobDuelBetItem it in items.Values)
            {
                it.Clear();
            }
            var matchups = VsTable[vsTableIndex];
            foreach (var vs in matchups)
            {
                items[vs.type * 10u + vs.index].SetData(vs);
            }
        }

        public void UpdateVsBet(Dictionary<int, List<PCustomDataType.PJobDuelBet>> VsBet)
        {
            int vsTableIndex = Singleton<JobDuelMode>.Instance.GetVsTableIndex(curJob, curSection);
            if (!VsBet.ContainsKey(vsTableIndex))
            {
                return;
            }
            var bets = VsBet[vsTableIndex];
            foreach (var bet in bets)
            {
                // SetBet only shows the label for a positive count. A zero count leaves it hidden,
                // because SetData or Clear hid it beforehand.
                items[bet.type * 10u + bet.index].SetBet(bet);
            }
        }

        public override void Update()
        {
            // Whole seconds left in the mode's current state. At zero or below, the label keeps
            // its last text.
            int leftTime = (int)(Singleton<JobDuelMode>.Instance.stateEndTime - Time.realtimeSinceStartup);
            if (leftTime > 0)
            {
                labCountdown.text = TimeUtil.GetCountdown(leftTime);
            }
        }
    }

    /// <summary>
    /// One selectable slot. Its toggle reports selection to the view, and it holds the matchup
    /// shown in it.
    /// </summary>
    class JobDuelBetItem
    {
        System.Action<JobDuelBetItem> onClick;
        UILabel labName, labServer, labBet;
        UIToggle toggle;
        public PCustomDataType.PJobDuelVs data;

        public JobDuelBetItem(GameObject itemObj, System.Action<JobDuelBetItem> onClick)
        {
            this.onClick = onClick;
            labName = NGUITools.FindInChild<UILabel>(itemObj, "name");
            labServer = NGUITools.FindInChild<UILabel>(itemObj, "server");
            labBet = NGUITools.FindInChild<UILabel>(itemObj, "bet");
            NGUITools.SetActive(labBet, false);
            toggle = itemObj.GetComponent<UIToggle>();
            // Reports only the switch to on, so turning off the previous toggle does not trigger a
            // selection.
            toggle.onStateChange = delegate(bool s)
            {
                if (s)
                {
                    onClick(this);
                }
            };
            Clear();
        }

        public void SetData(PCustomDataType.PJobDuelVs data)
        {
            this.data = data;
            labName.text = data.name;
            labServer.text = "S" + data.serverId;
            // When new data lands in a slot that is already selected, it reports itself again so
            // the view recomputes cost and button state.
            if (toggle.value)
            {
                onClick(this);
            }
            NGUITools.SetActive(labBet, false);
        }

        public void SetBet(PCustomDataType.PJobDuelBet bet)
        {
            if (bet.betTimes > 0)
            {
                labBet.text = bet.betTimes.ToString();
                NGUITools.SetActive(labBet, true);
            }
        }

        public void Clear()
        {
            // Leaves the toggle as it is. A selected slot cleared here is only reported again when
            // SetData fills it.
            labName.text = labServer.text = null;
            NGUITools.SetActive(labBet, false);
            data = null;
        }
    }
}
