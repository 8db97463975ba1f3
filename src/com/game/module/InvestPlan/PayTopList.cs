/*
 * Shows one pay-ranking activity, chosen by an index into InvestPlanMode.ListPayRank. Opening the
 * view both requests fresh ranking data through InvestPlanControl and draws whatever the list
 * already holds; UPDATE_PAYTOPLIST redraws it. UpdateView sets the go-to button by activity type,
 * the time range, the player's own amount and rank. It fills grid rows named "0", "1" and so on,
 * reusing existing rows, cloning template row "0" for new entries and hiding extra rows. initItem
 * fills each row's labels and reward slots.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.consts;
using Proto;
using System;
using System.Linq;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.module.Mall;
using com.game.vo;
using com.game.cmd;
using Com.Game.Module.Manager;

namespace com.game.module.InvestPlan
{
    /// <summary>
    /// 充值排行
    /// </summary>
    class PayTopList : BaseView<PayTopList>
    {

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        private UILabel labDesc;
        private UILabel labTime;
        private UILabel labCount;
        private UILabel labRanking;
        private Button btnGoTo;
        private UIGrid grid;
        private GameObject itemMode;

        /// <summary>
        /// Position in ListPayRank; UpdateView does nothing while the list has no entry at this
        /// index.
        /// </summary>
        private int index;
        protected override void Init()
        {
            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            labCount = FindInChild<UILabel>("count");
            labRanking = FindInChild<UILabel>("ranking");
            btnGoTo = FindInChild<Button>("btn_go");
            grid = FindInChild<UIGrid>("items/grid");
            itemMode = FindChild("items/grid/0");
            UIScrollView scroll = FindInChild<UIScrollView>("items");
            grid.onReposition += scroll.ResetPosition;

        }

        protected override void HandleAfterOpenView()
        {
            InvestPlanControl.Instance.GetPayTopListInfo();
            // This draw uses the cached list; the UPDATE_PAYTOPLIST handler draws again once
            // InvestPlanMode raises new data.
            UpdateView();
        }

        private void UpdateView()
        {
            if (InvestPlanMode.Instance.ListPayRank.Count <= index)
            {
                return;
            }
            PCustomDataType.PPayRankActivity data = InvestPlanMode.Instance.ListPayRank[index];
            // Type 1 opens the mall's pay page and type 2 the HeavenTreasuerStore shop. For other
            // types the button keeps its previous handler and label.
            if (data.type == 1)
            {
                btnGoTo.onClick = delegate(GameObject o) { MallMainView.Instance.OpenView(MallMainView.OpenType.Pay); };
                btnGoTo.label.text = LanguageManager.GetWord("PayTopList_400");
            }
            else if (data.type == 2)
            {
                btnGoTo.onClick = delegate(GameObject obj) { MallShopView.Instance.OpenView(MallShopView.OpenType.Item, StoreShopConst.StoreType.HeavenTreasuerStore); };
                btnGoTo.label.text = LanguageManager.GetWord("PayTopList_700");
            }
            labDesc.text = data.desc;
            
            // Start and end both 0 select a fixed label instead of a date range.
            if (data.startTime == 0 && data.endTime == 0)
                labTime.text = LanguageManager.GetWord("PayTopList_600");
            else
                labTime.text = String.Format(LanguageManager.GetWord("PayTopList_100"), TimeUtil.GetTimemmddHhmm(data.startTime), TimeUtil.GetTimemmddHhmm(data.endTime));
            string myDiamText = StringUtils.GetUlongToString(data.myDiam);
            labCount.text = myDiamText;
            int myRanking = 0;
            int dataCount = data.list.Count;
            int childCount = grid.transform.childCount;
            // Runs to the larger of the entry count and the child count, and rows are found by
            // name, so children must be named by index. Example: 3 entries and 5 children fill
            // rows 0–2 and hide 3–4; 6 entries and 5 children fill 0–4 and clone row 5.
            for (int i = 0, maxLen = Mathf.Max(dataCount, childCount); i < maxLen; i++)
            {
                if (dataCount <= i)
                {
                    grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                else
                {
                    PCustomDataType.PPayRankRole ppr = data.list[i];
                    Transform tranItem = grid.transform.Find(i.ToString());
                    if (tranItem == null)
                    {
                        // AddChild clones the template row under the grid; the clone is renamed to
                        // its index just below.
                        tranItem = NGUITools.AddChild(grid.gameObject, itemMode).transform;
                    }
                    tranItem.name = i.ToString();
                    tranItem.gameObject.SetActive(true);
                    initItem(tranItem.gameObject, ppr);
                    // The player's rank comes from the entry whose id matches MeVo.instance.Id,
                    // and stays 0 if none does.
                    if (ppr.id == MeVo.instance.Id)
                        myRanking = ppr.rank;
                }
            }

            grid.Reposition();
            // A player not in the list sees the list size with a plus, e.g. "20+" for 20 entries.
            labRanking.text = myRanking > 0 ? myRanking.ToString() : (data.list.Count + "+");
        }

        private void initItem(GameObject rowObj, PCustomDataType.PPayRankRole prr)
        {
            NGUITools.FindInChild<UILabel>(rowObj, "ranking").text = string.Format(LanguageManager.GetWord("PayTopList_200"), prr.rank);
            UILabel labServer = NGUITools.FindInChild<UILabel>(rowObj, "server");
            UILabel name = NGUITools.FindInChild<UILabel>(rowObj, "name");
            UILabel count = NGUITools.FindInChild<UILabel>(rowObj, "count");
            // An entry with an empty name is a placeholder row: server and amount are hidden, and
            // the name becomes a fixed text.
            if (string.IsNullOrEmpty(prr.name))
            {
                NGUITools.SetActive(labServer, false);
                name.text = LanguageManager.GetWord("PayTopList_300");
                NGUITools.SetActive(count, false);
            }
            else
            {
                labServer.text = RoleMode.Instance.GetServerName(prr.serverId);
                name.text = prr.name;
                string payDiamText = StringUtils.GetUlongToString(prr.payDiam);
                count.text = payDiamText;
                NGUITools.SetActive(labServer, true);
                NGUITools.SetActive(count, true);
            }
            NGUITools.FindInChild<UILabel>(rowObj,"full").text = string.Format(LanguageManager.GetWord("PayTopList_500"), StringUtils.GetUlongToString(prr.addMin));

            // Fixed slots item0–item2 show the first three regular rewards; slots past the reward
            // count are hidden, e.g. 2 rewards hide item2.
            for (int i = 0; i < 3; i++)
            {//常规奖励
                ItemContainer itemObj = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(rowObj,"item"+i)).initContainer();
                if (i < prr.reward.Count)
                {
                    itemObj.setGoods(prr.reward[i].key);
                    itemObj.updateGoodsSprite();
                    itemObj.setItemCount(prr.reward[i].val,true,false);
                }
                itemObj.SetActive(i < prr.reward.Count);
            }
            // Slot item3 shows only the first addReward entry and is left untouched when addReward
            // is empty.
            if (prr.addReward.Count > 0)
            {//进入全服奖励
                ItemContainer itemObj = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(rowObj, "item3")).initContainer();
                itemObj.setGoods(prr.addReward[0].key);
                itemObj.updateGoodsSprite();
                itemObj.setItemCount(prr.addReward[0].val,true,false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            InvestPlanMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == InvestPlanMode.Instance.UPDATE_PAYTOPLIST)
            {
                UpdateView();
            }
        }

        public void OpenView(int index)
        {
            this.index = index;
            OpenView();
        }

    }
}
