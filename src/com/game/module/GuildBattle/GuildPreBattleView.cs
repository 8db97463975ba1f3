/*
 * Drives the guild battle pre-battle screen. It shows a paged list of guild rankings, the player's
 * own guild row, a countdown label, a start-fight button, and a two-segment score bar with goal
 * rewards. On open it requests self info and rank page 1, and builds reward items from the
 * SysGuildGoalReward config. GuildBattleMode raises dataUpdated with a Score or Ranking code;
 * Score refreshes the bars and reward states, and Ranking refreshes the rank rows. Dragging near
 * the end of the loaded rows requests the next page, and isGetRank blocks further requests until
 * the ranking update arrives. Clear resets the mode's page counter and rank list, so a reopened
 * view starts again from page one.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.PVPLd;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.GuildBattle
{
    class GuildPreBattleView : BaseView<GuildPreBattleView> 
    {
        
        public override string url
        {
            get { return "UI/GuildBattle/GuildPreBattleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 75; }
        }



        /// <summary>
        /// Row wrappers reused across updates. Index 0 is the template row from the prefab, and
        /// rows beyond the current data are hidden rather than destroyed.
        /// </summary>
        private List<RankVo> listRanks = new List<RankVo>();
        /// <summary>
        /// Reward item components. Index 0 sits on the template object, and further items are
        /// clones added by updateReward.
        /// </summary>
        private List<PVPLuanDouRewardItem> listReward = new List<PVPLuanDouRewardItem>();

        GameObject goNoRank;
        GameObject goRewardTemplate;
        RankVo myRank, rankTemplate;
        UILabel labelTime;
        UILabel labelBar1;
        UILabel labelBar2;
        UIGrid gridRank;
        UIGrid gridReward;
        UIProgressBar bar1;
        UIProgressBar bar2;
        Button startFight;
        protected override void Init()
        {
            // Both lists are cleared first so that wrappers from an earlier Init are not kept
            // alongside the new ones.
            listRanks.Clear();
            listReward.Clear();
            labelTime = FindInChild<UILabel>("lab_time");
            goNoRank = FindChild("RankNone");
            myRank = new RankVo();
            myRank.Init(FindChild("MyRankItem"));

            rankTemplate = new RankVo();
            rankTemplate.Init(FindChild("panel/rankGrid/rankItem"));
            // The template stays hidden until data fills it. It remains in listRanks as the first
            // row, and SetInfo reactivates it.
            rankTemplate.Go.SetActive(false);
            listRanks.Add(rankTemplate);

            startFight = FindInChild<Button>("btn_startFight");
            startFight.onClick = onFight;

            goRewardTemplate = FindChild("rewardGrid/reward");
            listReward.Add(goRewardTemplate.AddMissingComponent<PVPLuanDouRewardItem>());
            gridReward = FindInChild<UIGrid>("rewardGrid");

            gridRank = FindInChild<UIGrid>("panel/rankGrid");
            // Row height, used with svRankY to detect when scrolling has reached the last few
            // rows.
            itemH = gridRank.cellHeight;

            FindInChild<Button>("rule").onClick = delegate(GameObject o) { RulesView.instance.ShowWindow(panelID, null); };

            svRank = FindInChild<UIScrollView>("panel");
            svRank.onDragProcess = onDragProcess;
            // The scroll view's starting local y, which serves as the baseline for the drag
            // threshold.
            svRankY = svRank.gameObject.transform.localPosition.y;

            bar1 = FindInChild<UIProgressBar>("bar_count");
            bar2 = FindInChild<UIProgressBar>("bar_count2");
            labelBar1 = FindInChild<UILabel>("bar_count/lab_num");
            labelBar2 = FindInChild<UILabel>("bar_count2/lab_num");

            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
        }

        bool isGetRank;
        private float svRankY;
        private float itemH;
        private UIScrollView svRank;
        /// <summary>
        /// Requests the next page once the panel has moved up by (childCount − 5) row heights from
        /// its start. For example, with 20 child rows and a row height of 60, it fires when the
        /// panel's local y reaches svRankY + 900. Hidden rows are still children, so they count
        /// toward childCount.
        /// </summary>
        private void onDragProcess(Vector3 delta)
        {
            // A page request is already pending; updateRankInfo clears this flag when the data
            // arrives.
            if (isGetRank)return;
            int count = gridRank.transform.childCount;
            if (svRankY + (count - 5) * itemH <=this.svRank.transform.localPosition.y)
            {
                getNextRank();
            }
        }

        private void getNextRank()
        {
            // Requests a page only while pages remain. The page sent is PageCur + 1, cast to byte.
            if (Singleton<GuildBattleMode>.Instance.PageCur < Singleton<GuildBattleMode>.Instance.PageSum)
            {
                isGetRank = true;
                Singleton<GuildBattleControl>.Instance.GetRankInfo((byte)(Singleton<GuildBattleMode>.Instance.PageCur + 1));
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Resets paging state held in the mode, so the next open starts again from page 1 with
            // an empty list.
            Singleton<GuildBattleMode>.Instance.PageCur = 0;
            Singleton<GuildBattleMode>.Instance.ListRankInfo.Clear();
        }

        void onFight(GameObject go)
        {
            Singleton<GuildBattleControl>.Instance.StartMatch();
        }

        protected override void HandleAfterOpenView()
        {
            // The button's enabled state is read from the static flag only when the view opens.
            startFight.isEnabled = GuildBattleMode.IsPreBattleStart;
            Singleton<GuildBattleControl>.Instance.GetSelfInfo();
            Singleton<GuildBattleControl>.Instance.GetRankInfo(1);
            updateReward();
        }

        /// <summary>
        /// Creates one reward item per config row, cloning the template when listReward is too
        /// short. If there are more items than config rows, the extra items are left untouched.
        /// Every item gets the same claim handler.
        /// </summary>
        private void updateReward()
        {
            List<SysGuildGoalReward> listGoalReward = BaseDataMgr.instance.GetDataListByType<SysGuildGoalReward>();
            for (int i = 0; i < listGoalReward.Count; i++)
            {
                if (i >= listReward.Count)
                {
                    GameObject o = NGUITools.AddChild(gridReward.gameObject, goRewardTemplate);
                    listReward.Add(o.AddMissingComponent<PVPLuanDouRewardItem>());
                }
                listReward[i].SetInfo(listGoalReward[i]);
                listReward[i].OnRewardGetHander = onGetReward;
            }
            gridReward.Reposition();
        }

        /// <summary>
        /// Ignores the clicked id. It gathers every item whose status is Get and claims them all in
        /// one request; if there are none, nothing is sent.
        /// </summary>
        private void onGetReward(int id)
        {
            List<ushort> ids = new List<ushort>();
            foreach (var item in listReward)
            {
                if (item.status== StatusReward.Get)
                {
                    ids.Add((ushort)(item.Data as SysGuildGoalReward).id);
                }
            }
            if (ids.Count == 0) return;
            Singleton<GuildBattleControl>.Instance.GetReward(ids);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Reacts only to notifications from the GuildBattleMode singleton and ignores any other
        /// code.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GuildBattleMode>.Instance)
            {
                switch (code)
                {
                    case (int)NotifyType.Score:
                        updateSelfScore();
                        break;
                    case (int)NotifyType.Ranking:
                        updateRankInfo();
                        break;
                }
            }
        }

        /// <summary>
        /// Each reward's config id serves as its score threshold. A reward whose id is at or below
        /// the score is claimable, or marked claimed if the mode records it as taken; a reward
        /// above the score cannot be claimed yet. The thresholds then drive the two progress bars.
        /// </summary>
        private void updateSelfScore()
        {
            uint score = Singleton<GuildBattleMode>.Instance.Score;
            int count = listReward.Count;
            for (int i = 0; i < count; i++)
            {
                PVPLuanDouRewardItem item = listReward[i];
                SysGuildGoalReward sysReward = item.Data as SysGuildGoalReward;
                if (sysReward.id <= score)
                {
                    if (Singleton<GuildBattleMode>.Instance.IsGetReward((ushort)sysReward.id))
                    {
                        item.status = StatusReward.hadGet;
                    }
                    else
                    {
                        item.status = StatusReward.Get;
                    }
                }
                else
                {
                    item.status = StatusReward.canNotGet;
                }

            }
            // Splits the thresholds between the two bars. With 6 rewards at ids 100 to 600 in
            // steps of 100, middle is 3, conAward becomes [100,200,300,400] and conBward becomes
            // [400,500,600,800]. In that case barA2Score is 400.
            int middle = listReward.Count >> 1;
            int[] conAward = new int[middle + 1];
            int[] conBward = new int[middle + 1];
            for (int i = 0; i < listReward.Count; i++)
            {
                if (i < middle)
                {
                    conAward[i] = (listReward[i].Data as SysGuildGoalReward).id;
                }
                else
                {
                    conBward[i - middle] = (listReward[i].Data as SysGuildGoalReward).id;
                }
            }
            // The first bar's last point equals the second bar's first threshold, so the two bars
            // join.
            conAward[middle] = conBward[0];
            // The second bar ends 200 above its last real threshold.
            conBward[middle] = conBward[middle - 1] + 200;
            int barA2Score = (listReward[middle].Data as SysGuildGoalReward).id;
            // At or past the second bar's first threshold, the first bar is full and only the
            // second bar moves; below that, only the first bar moves.
            if (score >= barA2Score)
            {
                bar1.value = 1;
                // The second bar passes the first bar's final point as the third argument, where
                // the first bar passes 0.
                bar2.value = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(conBward, (int)score, conAward[conAward.Length - 1]);
                bar1.thumb.gameObject.SetActive(false);
                bar2.thumb.gameObject.SetActive(true);
            }
            else
            {
                bar1.value = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(conAward, (int)score, 0);
                bar2.value = 0;
                bar1.thumb.gameObject.SetActive(true);
                bar2.thumb.gameObject.SetActive(false);
            }
            // Both bar labels show the same raw score.
            labelBar1.text = labelBar2.text = score.ToString();
        }

        /// <summary>
        /// Matches rows to entries by index. For example, with 3 rows and 5 entries, rows 3 and 4
        /// are cloned from the template; with 3 rows and 2 entries, row 2 is hidden. Clearing
        /// isGetRank here allows the next page to be requested.
        /// </summary>
        private void updateRankInfo()
        {
            isGetRank = false;
            List<PCustomDataType.PGuildWarScoreRank> listRank = Singleton<GuildBattleMode>.Instance.ListRankInfo;
            goNoRank.SetActive(listRank.Count==0);
            int count2 = listRank.Count;
            int count1 = listRanks.Count;
            int max = Math.Max(count2, count1);
            for (int i = 0; i < max; i++)
            {
                if (i >= count1)
                {
                    // The clone comes from the template object, which may be hidden; SetInfo
                    // activates it.
                    GameObject o = NGUITools.AddChild(gridRank.gameObject, rankTemplate.Go);
                    RankVo vo=new RankVo();
                    vo.Init(o);
                    listRanks.Add(vo);
                    vo.SetInfo(listRank[i]);
                    continue;
                }
                if (i >= count2)
                {
                    listRanks[i].Go.SetActive(false);
                    continue;
                }

                listRanks[i].SetInfo(listRank[i]);
            }
            gridRank.Reposition();
            updateSelfRank();
        }

        private float lastTime;
        /// <summary>
        /// Refreshes the countdown label at most about once per second, measured with Time.time.
        /// </summary>
        public override void Update()
        {
            base.Update();
            float nowTime = Time.time;
            if (nowTime - lastTime > 1f)
            {
                lastTime = nowTime;
                updateTime();
            }
        }

        private void updateTime()
        {
            if (GuildBattleMode.IsPreBattleStart)
            {
                // The remaining time is the pre-battle end time minus the server timestamp,
                // formatted as mm:ss.
                labelTime.text = LanguageManager.GetWord("GuildPreBattleView_100") +
                                    TimeUtil.GetTimeMmss(Singleton<GuildBattleMode>.Instance.PreBattleEndTime -
                                                         SystemData.ServerTime.Instance.Timestamp);
            }
            else
            {
                labelTime.text = LanguageManager.GetWord("GuildPreBattleView_200");
            }
        }

        private void updateSelfRank()
        {
            // A GuildPos of 0 shows a localized placeholder instead of a number. The same position
            // also sets the color of all four cells.
            myRank.labelRank.text = ColorUtils.BuildRankColorContent(
                Singleton<GuildBattleMode>.Instance.GuildPos == 0 ? LanguageManager.GetWord("PVPLuanDouRankItem_100") : Singleton<GuildBattleMode>.Instance.GuildPos.ToString(),
                Singleton<GuildBattleMode>.Instance.GuildPos);
            myRank.labelGuildName.text = ColorUtils.BuildRankColorContent(MeVo.instance.guildName,
                Singleton<GuildBattleMode>.Instance.GuildPos);
            myRank.labelScore.text = ColorUtils.BuildRankColorContent(Singleton<GuildBattleMode>.Instance.GuildScore.ToString(),
                Singleton<GuildBattleMode>.Instance.GuildPos);
            myRank.labelKill.text = ColorUtils.BuildRankColorContent(Singleton<GuildBattleMode>.Instance.GuildKill.ToString(),
                Singleton<GuildBattleMode>.Instance.GuildPos);
        }
    }

    /// <summary>
    /// Wraps one ranking row instance and caches its four labels and its optional background
    /// sprite.
    /// </summary>
    class RankVo
    {
        public GameObject Go { get; private set; }
        public UILabel labelRank;
        public UILabel labelGuildName;
        public UILabel labelScore;
        public UILabel labelKill;
        private UISprite bg;
        public void Init(GameObject go)
        {
            Go = go;
            labelRank = NGUITools.FindInChild<UILabel>(go, "lab_rank");
            labelGuildName = NGUITools.FindInChild<UILabel>(go, "lab_name");
            labelScore = NGUITools.FindInChild<UILabel>(go, "lab_count");
            labelKill = NGUITools.FindInChild<UILabel>(go, "lab_kill");
            bg = NGUITools.FindInChild<UISprite>(go, "bg");
        }

        internal void SetInfo(PCustomDataType.PGuildWarScoreRank vo)
        {
            Go.SetActive(true);
            // A rank of 0 shows the localized placeholder; the rank also sets the color of each
            // cell.
            labelRank.text = ColorUtils.BuildRankColorContent(vo.rank==0?LanguageManager.GetWord("PVPLuanDouRankItem_100"):vo.rank.ToString(), vo.rank);
            labelGuildName.text = ColorUtils.BuildRankColorContent(vo.name,vo.rank);
            labelScore.text = ColorUtils.BuildRankColorContent(vo.score.ToString(), vo.rank);
            labelKill.text = ColorUtils.BuildRankColorContent(vo.kill.ToString(), vo.rank);
            // The background alternates by rank parity: even ranks use one sprite and odd ranks
            // the other. Rows without a bg child skip this step.
            if (bg != null)
            {
                bg.spriteName = vo.rank % 2 == 0 ? "liebiaodi1" : "liebiaodi2";
            }
        }
    }
}
