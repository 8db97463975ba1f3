/*
 * Shows a scrollable list of teammates who can fill one slot of the guard lineup, and hands the
 * chosen one back to GuardMainView. OpenView(int) records the slot, and HandleAfterOpenView fills
 * the list from GuardMode.GetCanFights. GuardMode's UPDATE_GUARD_TEAMMATE_INFO event refills the
 * list when more teammates arrive. Dragging far enough down while the "more" row is visible asks
 * GuardMode for the next page, after saving the scroll state so the refill can restore it. Rows
 * are cloned from a hidden template and kept across refills; spare rows are cleared rather than
 * removed.
 */
using System;
using com.game.module.map;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardSelectView : BaseView<GuardSelectView>
    {
        private const string PART_PATH = "UI/GuardShengZong/GuardSelectView.assetbundle";

        /// <summary>
        /// Lineup slot this list fills. OpenView(int) sets it before the view opens, and
        /// UpdatePlayerInfo, SelectRole and CheckFighting all read it.
        /// </summary>
        private int index;
        private Button btnClose;
        private UIGrid playerListGrid;
        private UIPanel scollPanel;
        private UIScrollView playerListScrollView;
        private List<GuardSelectItem> memberItemList;
        private GameObject playerItemObj;
        private GameObject noneObj;
        private GameObject moreObj;
        private UILabel moreText;
        /// <summary>
        /// Scroll state saved just before a next-page request. While pos is Vector2.zero,
        /// UpdatePlayerInfo restores nothing.
        /// </summary>
        private Vector2 pos = Vector2.zero;
        private Vector3 ScrollPos = Vector3.zero;

        public override string url
        {
            get { return PART_PATH; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        /// <summary>
        /// The view is kept alive while GuardMainView's object exists and is active in the
        /// hierarchy, and destroyed on close otherwise.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                if (Singleton<GuardMainView>.Instance.gameObject != null && Singleton<GuardMainView>.Instance.gameObject.activeInHierarchy)
                {
                    return false;
                }
                return true;
            }
        }

        protected override void Init()
        {
            this.btnClose = this.FindInChild<Button>("all/btn_close");
            this.btnClose.onClick = CloseOnClick;

            this.playerListGrid = this.FindInChild<UIGrid>("all/scrollView/grid");
            this.playerListScrollView = this.FindInChild<UIScrollView>("all/scrollView");
            this.scollPanel = playerListScrollView.GetComponent<UIPanel>();

            // Each grid reposition snaps the scroll view back to its start. UpdatePlayerInfo
            // therefore reapplies any saved clip offset after calling Reposition.
            this.playerListGrid.onReposition += playerListScrollView.ResetPosition;
            this.playerListScrollView.onDragProcess = InitClipOffset;
            this.playerListScrollView.onDragFinished = CheckRequest;

            this.memberItemList = new List<GuardSelectItem>();
            this.playerItemObj = NGUITools.FindChild(gameObject, "all/scrollView/part1");
            this.moreObj = NGUITools.FindChild(gameObject, "all/scrollView/grid/zmore");
            this.moreText = this.FindInChild<UILabel>("all/scrollView/grid/zmore/summoned");
            this.moreObj.SetActive(false);
            // The row prefab is only a template for Instantiate in UpdatePlayerInfo, so it stays
            // hidden.
            this.playerItemObj.SetActive(false);
            this.noneObj = NGUITools.FindChild(gameObject, "all/none");
            this.noneObj.SetActive(false);
        }

        /// <summary>
        /// The flag is set on the first drag and is never cleared, so initClipOffsetY stays the
        /// unscrolled baseline for the whole life of the view.
        /// </summary>
        bool isInitClip = false;
        float initClipOffsetY;
        private void InitClipOffset(Vector3 delta)
        {
            if (isInitClip == true)
            {
                return;
            }
            isInitClip = true;
            initClipOffsetY = this.scollPanel.clipOffset.y;
        }

        int targetCount = 0;
        float nextShowTime = 0f;
        int showIndex = 0;

        /// <summary>
        /// Runs when a drag ends. It does nothing when the list is empty or when no further page
        /// exists, which is shown by the "more" row being hidden.
        /// </summary>
        private void CheckRequest()
        {
            if (targetCount == 0 || !moreObj.activeSelf)
            {
                return;
            }
            // The list must be dragged past all but the last four rows. Example: a baseline of 0,
            // a cellHeight of 100 and 10 teammates need clipOffset.y <= -600.
            if (scollPanel.clipOffset.y <= initClipOffsetY - playerListGrid.cellHeight * (targetCount - 4))
            {
                // The offset and position are saved before the request, because the reply triggers
                // Reposition, which resets the scroll.
                pos = scollPanel.clipOffset;
                ScrollPos = this.playerListScrollView.gameObject.transform.position;
                Singleton<GuardMode>.Instance.ApplyTeammateInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Clears any scroll state left from an earlier opening, so a fresh list starts at the
            // top.
            pos = Vector2.zero;
            UpdatePlayerInfo();
            Singleton<GuardMainView>.Instance.ShowModel(false);
        }
        protected override void HandleBeforeCloseView()
        {
            Singleton<GuardMainView>.Instance.ShowModel(true);
            // Resets paging, so the next opening starts again from the first page.
            Singleton<GuardMode>.Instance.curPageShow = 1;
            for (int i = 0; i < memberItemList.Count; i++)
            {
                memberItemList[i].SetItemInfo(null);
            }
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        public override void Update()
        {
            // Animates the "more" label every 0.3 s. The dot count runs 0,1,2,3,4,5,6, then 1 to 6
            // again. When showIndex is 6 the post-increment test 6 > 5 passes and the count wraps
            // to 1.
            if (moreObj.activeSelf && Time.time > nextShowTime)
            {
                nextShowTime = Time.time + 0.3f;
                moreText.text = LanguageManager.GetWord("GuardSelectView_100");
                for (int i = 0; i < showIndex; i++)
                {
                    moreText.text += ".";
                }
                if (showIndex++ > 5)
                {
                    showIndex = 1;
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdatePlayerHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdatePlayerHandler;
        }

        private void UpdatePlayerHandler(object sender, int code)
        {
            if (code == Singleton<GuardMode>.Instance.UPDATE_GUARD_TEAMMATE_INFO)
            {
                UpdatePlayerInfo();
            }
        }

        /// <summary>
        /// Pads to three digits so row names have equal width up to 999. For example, 7 gives "007"
        /// and 42 gives "042", so text order matches numeric order.
        /// </summary>
        string GetName(int i)
        {
            if (i < 10)
            {
                return "00" + i;
            }
            else if (i < 100)
            {
                return "0" + i;
            }
            return i.ToString();
        }

        private void UpdatePlayerInfo()
        {
            // Existing rows are reused, and only the shortfall is cloned. Example: with 8 rows and
            // 12 teammates, four rows named item008 to item011 are added.
            int startIndex = memberItemList.Count;
            var teammates = Singleton<GuardMode>.Instance.GetCanFights(index);
            targetCount = teammates.Count;
            for (int i = 0; i < (targetCount - startIndex); i++)
            {
                GameObject itemGo = UnityEngine.Object.Instantiate<GameObject>(playerItemObj);
                itemGo.name = "item" + GetName(startIndex + i);
                itemGo.transform.parent = playerListGrid.transform;
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = Vector3.one;
                itemGo.SetActive(false);
                GuardSelectItem item = new GuardSelectItem();
                item.Init(itemGo);
                memberItemList.Add(item);
            }
            // Rows beyond the current teammate count get null, which clears them when the list
            // shrinks.
            for (int i = 0; i < memberItemList.Count; i++)
            {
                if (i < targetCount)
                {
                    memberItemList[i].SetItemInfo(teammates[i]);
                }
                else
                {
                    memberItemList[i].SetItemInfo(null);
                }
            }
            noneObj.SetActive(targetCount == 0);
            // The "more" row shows while pages remain, and it also gates CheckRequest and the dot
            // animation in Update.
            moreObj.SetActive(Singleton<GuardMode>.Instance.curPageShow < Singleton<GuardMode>.Instance.sumPage);
            playerListGrid.Reposition();
            // Restores the position saved by CheckRequest, so a paged refill does not jump back to
            // the top.
            if (pos != Vector2.zero)
            {
                scollPanel.clipOffset = pos;
                this.playerListScrollView.transform.position = ScrollPos;
            }
        }

        public void OpenView(int i)
        {
            // The slot must be stored before OpenView, because opening runs UpdatePlayerInfo,
            // which queries teammates for this slot.
            index = i;
            OpenView();
        }

        public void SelectRole(PDefendTeammate playerInfo)
        {
            CloseView();
            // The view closes first, and then GuardMainView receives the slot and the chosen
            // teammate.
            Singleton<GuardMainView>.Instance.SelectRole(index, playerInfo);
        }

        /// <summary>
        /// Reports whether the given role already fills this view's slot. An empty slot gives
        /// false.
        /// </summary>
        public bool CheckFighting(ulong roleId)
        {
            if (Singleton<GuardMode>.Instance.selectTeammates[index] == null)
            {
                return false;
            }
            return Singleton<GuardMode>.Instance.selectTeammates[index].roleId == roleId;
        }
        public override void Destroy()
        {
            base.Destroy();

            this.btnClose = null;
            this.playerListGrid = null;
            this.playerListScrollView = null;
            this.memberItemList = null;
            this.playerItemObj = null;
        }
    }
}
