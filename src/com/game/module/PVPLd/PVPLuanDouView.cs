/*
 * Drives the brawl lobby window. Opening it, or a map update outside the brawl map, resets rank
 * paging and asks PVPLuanDouControl for the rank list and the player's own info. The answers come
 * back as PVPLuanDouMode updates that fill the pooled rank rows, the player's own row, the goal
 * reward items and two progress bars. Dragging the rank list near its end fetches the next page,
 * and Update refreshes the countdown and the start button once a second. Clicking a reward claims
 * every claimable reward of that row in one request.
 */
using com.game.cmd;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.module.PVPLd;
using com.game.module.PVPLd.view;
using com.game.vo;
using com.game.module.SystemData;
using com.game.module.Experience;
using com.game.Public.UICommon;
using System.Collections.Generic;
using com.game.module.map;
using com.u3d.bases.display.character;
using Com.Game.Module.Waiting;
using com.game;
using PCustomDataType;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouView : BaseView<PVPLuanDouView>
    {
        public override string url
        {
            get { return "UI/PVPLuanDou/PVPLDView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return (int)ExperiencePanelType.PVPLuanDou; }
        }

        private ItemAsynCreater rankList;
        private ItemAsynCreater rewardList;

        private PVPLuanDouRankItem MyRankItem;

        private Button btn_rankReward;
        private Button btn_startFight;
        private Button btn_log;

        private UIProgressBar bar_count;
        private UIProgressBar bar_count2;

        private UILabel bar_lab_num;
        private UILabel bar_lab_num2;

        private GameObject RankNone;
        private UILabel lab_time;


        UIScrollView scrollView;

        public override void CloseView()
        {
            base.CloseView();
        }

        private UIPanel rankPanel;
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            // The rules window opens on press and on release alike, as the state argument is
            // ignored.
            FindInChild<Button>("rule").onPress = (GameObject go, bool state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID);
            };

            btn_rankReward = FindInChild<Button>("btn_rankReward");
            btn_startFight = FindInChild<Button>("btn_startFight");
            btn_log = FindInChild<Button>("btn_log");

            bar_count = FindInChild<UIProgressBar>("bar_count");
            bar_lab_num = FindInChild<UILabel>("bar_count/lab_num");
            // Score labels on both bars start hidden; UpdateSelfInfo shows the one on the bar in
            // progress.
            NGUITools.SetActive(bar_lab_num, false);
            bar_count2 = FindInChild<UIProgressBar>("bar_count2");
            bar_lab_num2 = FindInChild<UILabel>("bar_count2/lab_num");
            NGUITools.SetActive(bar_lab_num2, false);
            rankList = FindChild("panel/rankGrid").AddMissingComponent<ItemAsynCreater>();
            rankList.parent = rankList.gameObject;
            rankList.itemTemplete = FindChild("panel/rankGrid/rankItem");
            rankList.itemTemplete.SetActive(false);

            rankPanel = FindInChild<UIPanel>("panel");

            scrollView = FindInChild<UIScrollView>("panel");
            scrollView.onDragFinished = delegate()
            {
                // Asks for more only while pages remain and the list is scrolled near its end:
                // with 20 rows of 60-pixel cells the threshold is -(20 - 6) × 60 = -840, so a
                // request goes out once clipOffset.y is -967 or lower.
                if (Singleton<PVPLuanDouMode>.Instance.RankCurrPage < Singleton<PVPLuanDouMode>.Instance.RankPageMax)
                {
                    if (rankPanel.clipOffset.y + 127 <= -(Singleton<PVPLuanDouMode>.Instance.rankList.Count - 6) * rankList.grid.cellHeight)
                        Singleton<PVPLuanDouControl>.Instance.RequestRankList();
                }
            };
            
            MyRankItem = FindChild("MyRankItem").AddMissingComponent<PVPLuanDouRankItem>();

            rewardList = FindChild("rewardGrid").AddMissingComponent<ItemAsynCreater>();
            rewardList.parent = rewardList.gameObject;
            rewardList.itemTemplete = FindChild("rewardGrid/reward");
            rewardList.itemTemplete.SetActive(false);

            RankNone = FindChild("RankNone");

            btn_rankReward.onClick = OnOpenRankReward;
            btn_startFight.onClick = OnStartFight;
            btn_log.onClick = OnOpenLogView;

            lab_time = FindInChild<UILabel>("lab_time");

            // Reward items are built once per view instance, in table order.
            InitRewardList();
        }


        protected override void HandleAfterOpenView()
        {
            RefreshView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PVPLuanDouMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PVPLuanDouMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Only the rank-list and self-info codes of PVPLuanDouMode are handled here; a MapMode
        /// update with code 40010 refreshes the view only outside the brawl map.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PVPLuanDouMode>.Instance)
            {
                switch (code)
                {
                    case PVPLuanDouMode.UPDATE_RANK_LIST:
                        UpdateRankList();
                        break;
                    case PVPLuanDouMode.UPDATE_SELF_INFO:
                        UpdateSelfInfo();
                        break;
                }
            }
            else if (code == 40010 && !com.game.MapParser.Instance.IsLuanDou)
            {
                RefreshView();
            }
        }

        private void RefreshView()
        {
            // Resets the page counter before the first page is requested.
            Singleton<PVPLuanDouMode>.Instance.RankCurrPage = 0;
            Singleton<PVPLuanDouControl>.Instance.RequestRankList();
            Singleton<PVPLuanDouControl>.Instance.RequestSelfInfo();
        }

        void InitRewardList()
        {
            List<SysLuandouGoalRewardVo> rewardVoList = BaseDataMgr.instance.GetDataListByType<SysLuandouGoalRewardVo>();

            for (int i = 0; i < rewardVoList.Count; i++)
            {
                var item = rewardList.Add<PVPLuanDouRewardItem>();
                item.SetInfo(rewardVoList[i]);
                item.OnRewardGetHander = this.OnRewardGetHandler;
            }
            rewardList.Reposition();
        }

        /// <summary>
        /// Reward ids claimable right now, one list per row; rebuilt on every self-info update.
        /// </summary>
        private List<ushort> RewardLine1 = new List<ushort>();
        private List<ushort> RewardLine2 = new List<ushort>();
        
        void OnRewardGetHandler(int id)
        {
            // The clicked id selects its row and that row's whole claimable list is sent; an id
            // found in neither list sends the second row's list.
            if (RewardLine1.IndexOf((ushort)id) != -1)
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine1);
            }
            else
            {
                Singleton<PVPLuanDouControl>.Instance.GetRewardTos(RewardLine2);
            }
        }

        /// <summary>
        /// Starts at -1 so the very first Update already passes the one-second check.
        /// </summary>
        private float lastTimeUpdate = -1;
        public override void Update()
        {
            if (Time.time - lastTimeUpdate >= 1)
            {
                lastTimeUpdate = Time.time;
                if (Singleton<PVPLuanDouMode>.Instance.IsActivityTime)
                {
                    lab_time.text = LanguageManager.GetWord("PVPLuanDouView_100") + Singleton<PVPLuanDouMode>.Instance.GetActTimeRemaining();
                    btn_startFight.isEnabled = true;
                }
                else
                {
                    lab_time.text = LanguageManager.GetWord("PVPLuanDouView_200");
                    btn_startFight.isEnabled = false;
                }
            }
        }

        private void UpdateSelfInfo()
        {
            PPvpLdRank selfRankInfo = Singleton<PVPLuanDouMode>.Instance.GetSelfRankInfo();
            MyRankItem.SetInfo(selfRankInfo);

            float maxScore = 0f;
            RewardLine1.Clear();
            RewardLine2.Clear();

            // Items split into two rows: the first half (count / 2) forms row 1 and the rest row
            // 2; each steps array has one extra slot for its bar's end value.
            int lineLen = rewardList.itemList.Count / 2;
            int[] steps = new int[lineLen + 1];
            int[] steps2 = new int[lineLen + 1];
            for (int i = 0; i < rewardList.itemList.Count; i++)
            {
                var item = rewardList.itemList[i].GetComponent<PVPLuanDouRewardItem>();
                // An item's id doubles as its score threshold: an id in rewardState is claimed,
                // otherwise a score of at least the id makes it claimable.
                if (Singleton<PVPLuanDouMode>.Instance.selfInfo.rewardState.IndexOf((byte)item.vo.id) != -1)
                {// 已经领取
                    item.status = StatusReward.hadGet;
                }
                else if (selfRankInfo.score >= item.vo.id)
                {//可领取
                    item.status = StatusReward.Get;
                }
                else
                {
                    item.status = StatusReward.canNotGet;
                }

                if (item.vo.id > maxScore)
                {
                    maxScore = item.vo.id;
                }

                if (i < lineLen)
                {
                    steps[i] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine1.Add((ushort)item.vo.id);
                    }
                }
                else
                {
                    steps2[i - lineLen] = item.vo.id;
                    if (item.status == StatusReward.Get)
                    {
                        RewardLine2.Add((ushort)item.vo.id);
                    }
                }
            }

            // Row 1's bar ends at row 2's first threshold, so the first bar fills exactly when row
            // 2 begins.
            steps[steps.Length - 1] = steps2[0];
            steps2[steps2.Length - 1] = 2800;// 2800 是策划要求每行显示5个，这里随便从7个变成5个而已，把第7个数据干掉

            bar_lab_num.text = selfRankInfo.score.ToString();
            NGUITools.SetActive(bar_lab_num, false);
            bar_lab_num2.text = selfRankInfo.score.ToString();
            NGUITools.SetActive(bar_lab_num2, false);

            // Example: row 1 ids 100 to 500 and row 2 starting at 600 give steps
            // {100,...,500,600}; a score of 250 yields about 0.32 on the first bar and 0 on the
            // second.
            float rate = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(steps, (int)selfRankInfo.score, 0);
            if (rate < 1)
            {
                bar_count.value = rate;
                bar_count2.value = 0;
                NGUITools.SetActive(bar_lab_num, true);
            }
            else
            {
                // Reached once the first bar is full; the second bar starts from row 2's first
                // threshold, the same value that ended row 1.
                float rate2 = Singleton<PVPLuanDouMode>.Instance.GetSBBarRate(steps2, (int)selfRankInfo.score, steps[steps.Length - 1]);
                bar_count.value = 1;
                bar_count2.value = rate2;
                NGUITools.SetActive(bar_lab_num2, true);
            }
        }

        private void UpdateRankList()
        {
            List<PPvpLdRank> rankVoList = Singleton<PVPLuanDouMode>.Instance.rankList;

            RankNone.SetActive(rankVoList.Count == 0);

            // Every pooled row is hidden and renamed "9999" first; rows needed again are
            // reactivated and renamed, and extra rows stay hidden.
            foreach (var item in rankList.itemList)
            {
                item.name = "9999";
                item.SetActive(false);
            }

            for (int i = 0; i < rankVoList.Count; i++)
            {
                PVPLuanDouRankItem item = null;
                // Existing pooled rows are reused; new rows are added only past the pool's size.
                if (rankList.itemList.Count > i)
                {
                    item = rankList.itemList[i].GetComponent<PVPLuanDouRankItem>();
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item = rankList.Add<PVPLuanDouRankItem>();
                }

                // The zero-padded index name ("03", "12") and the "9999" of unused rows keep name
                // order in step with list order.
                item.name = (i < 10 ? "0" + i : i.ToString());
                item.SetInfo(rankVoList[i]);
            }

            rankList.Reposition();
        }

        private void OnOpenRankReward(GameObject go)
        {
            Singleton<PVPLuanDouRankRewardView>.Instance.OpenView();
        }

        private void OnStartFight(GameObject go)
        {
            Singleton<PVPLuanDouControl>.Instance.StartMatchTos();
        }

        private void OnOpenLogView(GameObject go)
        {
            Singleton<PVPLuanDouControl>.Instance.RequestTodayLog();
            // A waiting indicator is opened, delayed, on the log button while the log request is
            // out.
            Singleton<WaitingView>.Instance.DelayOpenView(btn_log);
        }
    }
}
