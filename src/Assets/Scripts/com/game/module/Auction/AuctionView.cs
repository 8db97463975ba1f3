/*
 * Main auction window with buy, sell and publicity tabs: buy and publicity share one buy sub-view,
 * and sell has its own. On opening it sends the screening, sell id, attention and buy limit
 * requests, hides itself and shows a waiting view. DataUpdated sets one flag per reply, and once
 * all five are set it reveals the window, closes the waiting view and starts a one-time guide. A
 * separate event with a parameter passes search results to the buy sub-view and selects the
 * matching tab. Clear resets the flags so the next opening waits again.
 */
using System;
using Assets.Scripts.com.game.module.Auction;
using com.game;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionView : BaseView<AuctionView>
    {
        public override string url
        {
            get { return "UI/Auction/AuctionView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        #region 数据
        /// <summary>
        /// Passed to SubBuyView.GetDefaultInfo when the player follows no items; set by
        /// OpenView(byte), which defaults it to 1.
        /// </summary>
        private byte typeIndex = 1;
        private UIToggle toggleBuy;
        private UIToggle togglePublicity;

        #endregion

        #region 数据大厅
        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (go) => CloseView();
            FindInChild<Button>("psw").onClick = setPsw;

            toggleBuy = FindInChild<UIToggle>("toggles/buy");
            toggleBuy.onStateChange = onToggleBuy;
            FindInChild<UIToggle>("toggles/sell").onStateChange = onToggleSell;
            togglePublicity = FindInChild<UIToggle>("toggles/publicity");
            togglePublicity.onStateChange = onTogglePublicity;

            // The sub-views are bound to child objects of this window here, so Init must run
            // before the tabs open them.
            Singleton<SubBuyView>.Instance.gameObject = FindChild("buyView");
            Singleton<SubSellView>.Instance.gameObject = FindChild("sellView");
        }

        #region 交易密码

        private void setPsw(GameObject go)
        {
            Singleton<AuctionControl>.Instance.requestPswInfo(requestPswInfoCallBack);
        }

        /// <summary>
        /// Runs once the password state is known: it opens the change-password view if a password
        /// is set, and the setting view otherwise.
        /// </summary>
        private void requestPswInfoCallBack()
        {
            if (Singleton<AuctionMode>.Instance.isSetPsw)
            {
                Singleton<AuctionPswChange>.Instance.OpenView();
            }
            else
            {
                Singleton<AuctionPasswordSetting>.Instance.OpenView();
            }
        }

        #endregion

        #endregion

        #region 服务器事件

        /// <summary>
        /// 注册刷新事件
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 取消注册刷新事件
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<SubBuyView>.Instance.CloseView();
            Singleton<SubSellView>.Instance.CloseView();
        }

        /// <summary>
        /// One flag per initial reply, and all five must be true before the window is shown. Only
        /// Clear resets them.
        /// </summary>
        private bool isGetScreening;
        private bool isGetSellId;
        private bool isGetAttention;
        private bool isGetAuctionInfo;
        private bool isGetBuyLimit;

        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="code">请求码</param>
        /// <param name="sender">数据大厅对象</param>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == AuctionMode.UPDATE_SELL_ID)
                {
                    isGetSellId = true;
                }
                else if (code == AuctionMode.UPDATE_SCREENING_INFO)
                {
                    isGetScreening = true;
                }
                else if (code == AuctionMode.UPDATE_ATTENTION_INFO)
                {
                    isGetAttention = true;
                    // With no followed items, default listings for typeIndex are requested and
                    // isGetAuctionInfo waits for UPDATE_AUCTION_INFO. With any followed items that
                    // reply is not waited for, and the flag is set at once.
                    if (Singleton<AuctionMode>.Instance.listAttention.Count <= 0)
                    {
                        Singleton<SubBuyView>.Instance.GetDefaultInfo(typeIndex);
                    }
                    else
                    {
                        isGetAuctionInfo = true;
                    }
                }
                else if (code == AuctionMode.UPDATE_AUCTION_INFO)
                {
                    isGetAuctionInfo = true;
                }
                else if (code == AuctionMode.UPDATE_BUY_LIMIT)
                {
                    isGetBuyLimit = true;
                }
            }


            // Checked after every event, so the window shows as soon as the last of the five
            // replies arrives, whatever their order.
            if (isGetScreening && isGetSellId && isGetAttention && isGetAuctionInfo && isGetBuyLimit)
            {
                gameObject.SetActive(true);
                Singleton<WaitingView>.Instance.CloseView();
                // Unsubscribing stops later dataUpdated events from running this check again.
                // CancelUpdateHandler removing the handler a second time does no harm, because
                // removing an absent delegate has no effect.
                Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
                // The guide starts only while the local flag is false, and the flag is set first
                // so later openings skip the guide.
                if (!LocalVarManager.GetBool("GUIDE_AUTION")){
                    LocalVarManager.SetBool("GUIDE_AUTION", true);
                    GuideManager.Instance.CurrentGuideType = 182;
                    GuideBase guideLogic = GuideManager.Instance.GetGuideLogic(182);
                    guideLogic.BeginGuide();
                }
            }
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == AuctionMode.UPDATE_SEARCH)
                {
                    // The param is expected to be a SearchVo; it goes to the buy sub-view first
                    // and then selects the tab.
                    var searchVO = param as SearchVo;
                    Singleton<SubBuyView>.Instance.updateSearch(searchVO);
                    updateTag(searchVO);
                }
            }
        }

        private void updateTag(SearchVo searchVo)
        {
            // Only the Buy and Publicity tags select a tab. Any other tag leaves the tabs as they
            // are, but the buy sub-view is still put into Search mode.
            AuctionMode.Tag tag = (AuctionMode.Tag)searchVo.tag;
            if (AuctionMode.Tag.Buy == tag)
            {
                toggleBuy.value = true;
            }
            else if (AuctionMode.Tag.Publicity == tag)
            {
                togglePublicity.value = true;
            }
            Singleton<SubBuyView>.Instance.opr = SubBuyView.Opr.Search;
        }

        #endregion

        protected override void HandleAfterOpenView()
        {
            toggleBuy.value = true;
            Singleton<AuctionControl>.Instance.GetScreening();
            Singleton<AuctionControl>.Instance.GetSellIds();
            Singleton<AuctionControl>.Instance.GetAttentionInfo();
            Singleton<AuctionControl>.Instance.GetBuyLimit();
            // On a first opening no replies have arrived yet, so the window stays hidden until
            // DataUpdated reveals it, and the waiting view covers the gap.
            if (!isGetSellId && !isGetScreening) gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();

            var position = gameObject.transform.localPosition;
            // Moves the window to a fixed vertical offset of -20.
            position.y = -20;
            gameObject.transform.localPosition = position;

            // Requests the password state with no callback, unlike the password button, which
            // passes one.
            Singleton<AuctionControl>.Instance.requestPswInfo(null);
        }

        private void onToggleBuy(bool state)
        {
            if (state)
            {
                Singleton<SubBuyView>.Instance.SetTag(AuctionMode.Tag.Buy);
                Singleton<SubBuyView>.Instance.OpenView();
            }
            else
            {
                // Buy and publicity share SubBuyView, so turning one of them off closes it only
                // when the other is not on.
                if(!togglePublicity.value)
                    Singleton<SubBuyView>.Instance.CloseView();
            }
        }

        private void onToggleSell(bool state)
        {
            if (state)
            {
                Singleton<SubSellView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubSellView>.Instance.CloseView();
            }
        }

        private void onTogglePublicity(bool state)
        {
            if (state)
            {
                Singleton<SubBuyView>.Instance.SetTag(AuctionMode.Tag.Publicity);
                Singleton<SubBuyView>.Instance.OpenView();
            }
            else
            {
                if(!toggleBuy.value)
                    Singleton<SubBuyView>.Instance.CloseView();
            }
        }

        public override void Clear()
        {
            base.Clear();
            Singleton<SubBuyView>.Instance.Clear();
            // Resetting all five flags makes the next opening wait for a fresh set of replies.
            isGetScreening = isGetSellId = isGetAttention = isGetAuctionInfo = isGetBuyLimit = false;
        }

        public void OpenView(byte typeIndex = 1)
        {
            // typeIndex is set before base.OpenView because the attention reply may pass it to
            // GetDefaultInfo.
            this.typeIndex = typeIndex;
            base.OpenView();
        }
    }
}
