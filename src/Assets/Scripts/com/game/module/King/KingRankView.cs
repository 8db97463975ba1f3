/*
 * Shows the King vote ranking as a scrolling list inside another view's panel, rebuilding its rows
 * from KingMode.VoteRanks. OpenView(parent, mode) reparents and places the view and sets its
 * render layer, then runs the base OpenView. After opening, it asks KingMode for the ranking and
 * draws whatever is already cached. Rows are made by cloning a hidden template and are never
 * removed; rows beyond the data are hidden. A redraw follows KingMode data code 3. Update asks for
 * the ranking again every 8 seconds while KingView is open in the vote state.
 */
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.sound;
using com.game.utils;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.King
{
    public class KingRankView : BaseView<KingRankView>
    {

        public enum OpenMode
        {
            InfoViewMode,
            VoteViewMode
        }

        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject itemObj;
        /// <summary>
        /// Row objects in display order; index 0 is the template row itself, so the template also
        /// serves as the first visible row.
        /// </summary>
        private List<GameObject> rankItems;
        private GameObject none;
        OpenMode _openMode;
        protected override void Init()
        {
            rankItems = new List<GameObject>();
            none = FindChild("rank/none");
            itemObj = FindChild("rank/ScrollView/Grid/001");
            // The template starts hidden so an empty ranking shows no stale row; SetRankItem
            // reactivates it when it is used.
            itemObj.SetActive(false);
            rankItems = new List<GameObject>();
            rankItems.Add(itemObj);
            grid = this.FindInChild<UIGrid>("rank/ScrollView/Grid");
            scrollView = this.FindInChild<UIScrollView>("rank/ScrollView");
            // Each grid reposition also resets the scroll view, so the list goes back to its start
            // whenever rows are rebuilt.
            grid.onReposition=scrollView.ResetPosition;
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// The mode sets the offset and the layer: InfoViewMode uses (-6, -30) on "TopUI",
        /// VoteViewMode uses (0, -51.5) on "NGUI". The parent is set before the base OpenView runs,
        /// so the view opens inside its host.
        /// </summary>
        public void OpenView(GameObject parent,OpenMode openMode)
        {
            _openMode = openMode;
            gameObject.transform.parent = parent.transform;

            if (_openMode == OpenMode.InfoViewMode)
            {
                this.gameObject.transform.localPosition = new Vector3(-6f, -30f, 0f);
                NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
            }
            else
            {
                this.gameObject.transform.localPosition = new Vector3(0f, -51.5f, 0f);
                NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("NGUI"));
            }
            OpenView();
        }

        private void AddMoreOnClick(GameObject go)
        {
        }

        protected override void HandleAfterOpenView()
        {
            // The request is asynchronous, so ShowVoteRank first draws the cached list and
            // DataUpdated redraws when the reply arrives. lastTime is set here so that Update's
            // 8-second timer counts from opening.
            Singleton<KingMode>.Instance.requestVoteRank();

            lastTime = UnityEngine.Time.time;
            ShowVoteRank();
        }

        protected override void HandleBeforeCloseView()
        {
           
        }

        public override void RegisterUpdateHandler()
        {
           Singleton<KingMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only code 3 from KingMode triggers a redraw; this view ignores every other code.
            if (sender == Singleton<KingMode>.Instance && code == 3)
            {
                ShowVoteRank();
            }   
        }

        private void ShowVoteRank()
        {
            // On a null or empty list the placeholder is shown and the method returns early, so
            // rows drawn earlier keep their state.
            if (Singleton<KingMode>.Instance.VoteRanks == null || Singleton<KingMode>.Instance.VoteRanks.Count == 0)
            {
                none.SetActive(true);
                return;
            }
            none.SetActive(false);
            int count = Singleton<KingMode>.Instance.VoteRanks.Count;
            int curCount = rankItems.Count;
            // Only the shortfall is cloned. Example: 5 ranks and 2 existing rows give 3 clones; 2
            // ranks and 4 rows give none, and rows 2 and 3 are hidden by the loop below.
            for (int i = 0; i < (count - curCount); i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(itemObj) as GameObject;
                go.gameObject.name = itemObj.gameObject.name;
                go.transform.parent = itemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                // Clones take the layer the view was opened with.
                NGUITools.SetLayer(go, this.gameObject.layer);
                rankItems.Add(go);
            }
            for (int i = 0; i < rankItems.Count; i++)
            {
                if (i < count)
                {
                    SetRankItem(rankItems[i], Singleton<KingMode>.Instance.VoteRanks[i]);
                }
                else
                {
                    rankItems[i].SetActive(false);
                }
            }
            grid.Reposition();
        }

        private void SetRankItem(GameObject rankItem, PKingVoteRank rankInfo)
        {
            rankItem.SetActive(true);           
            // The name is padded to four digits (pos 7 becomes "0007", pos 12 becomes "0012"), so
            // ordering the rows by name as text matches ordering by position.
            rankItem.name = string.Format("{0:d4}", rankInfo.pos);
            
            UILabel topLabel = NGUITools.FindInChild<UILabel>(rankItem, "top");
            UISprite iconSp = NGUITools.FindInChild<UISprite>(rankItem, "icon");
            // Positions 1 to 3 show a rank sprite and hide the number label; every other position
            // shows its number as text.
            switch (rankInfo.pos)
            {
                case 1:
                case 2:
                case 3:
                    iconSp.spriteName = UIUtils.GetRankSpriteName(rankInfo.pos);
                    NGUITools.SetActive(iconSp, true);
                    NGUITools.SetActive(topLabel, false);
                    break;
                default:
                    topLabel.text = rankInfo.pos.ToString();
                    NGUITools.SetActive(topLabel, true);
                    NGUITools.SetActive(iconSp, false);
                    break;
            }

            UISprite bkSp = NGUITools.FindInChild<UISprite>(rankItem, "Sprite");
            // The row background alternates by parity: even positions get the first sprite, odd
            // positions the second.
            bkSp.spriteName = (rankInfo.pos % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
            NGUITools.FindInChild<UILabel>(rankItem, "name").text = rankInfo.name;
            NGUITools.FindInChild<UILabel>(rankItem, "txt1").text = rankInfo.repu.ToString();
            NGUITools.FindInChild<UILabel>(rankItem, "txt2").text = rankInfo.voteNum.ToString();
            // The third column is reputation plus votes, for example repu 120 and voteNum 30 show
            // "150".
            NGUITools.FindInChild<UILabel>(rankItem, "txt3").text = (rankInfo.repu + rankInfo.voteNum).ToString();

            // The reward is looked up by position in the Culture category. goods[0] is used as the
            // item id and goods[1] as the count, so the entry needs at least two values.
            SysKingRankRewardVo rewardVo = Singleton<KingMode>.Instance.GetKingRankVo(rankInfo.pos, KingRank.Culture);

            GameObject itemObj = NGUITools.FindChild(rankItem, "item");
            ItemContainer ic = itemObj.GetComponent<ItemContainer>();
            // The ItemContainer is added and initialised only the first time a row is filled;
            // later redraws reuse it.
            if (ic == null)
            {
                ic = NGUITools.AddMissingComponent<ItemContainer>(itemObj).initContainer();
            }
            ic.setTipsActive(true);
            ic.setGoods((uint)rewardVo.goods[0], 0, true);
            ic.setItemCount((uint)rewardVo.goods[1], true, false);
            ic.updateGoodsSprite();
        }

        float lastTime;
        public override void Update()
        {
            // Requests are spaced at least 8 seconds apart. lastTime only moves when a request is
            // sent, so once 8 seconds have passed, the request fires on the first frame in which
            // KingView is open and the state is vote.
            if (UnityEngine.Time.time - lastTime >= 8f)
            {
                if (Singleton<KingView>.Instance.IsOpened && Singleton<KingMode>.Instance.CurKingState == KingState.vote)
                {
                    lastTime = UnityEngine.Time.time;
                    Debug.LogWarning("requestVoteRank");
                    Singleton<KingMode>.Instance.requestVoteRank();
                }
            }
        }
    }
}
