/*
 * Popup for putting an auction item on sale, taking it off sale, or relisting it, chosen by the
 * operation passed to Open. Open stores the item ids, the operation and the previous price, then
 * opens the view. Once open, the view requests sale statistics for the goods id, and the
 * UPDATE_SELL_INFO event fills the labels and the price input. Typing a price recomputes the stall
 * fee label. OK checks the price, sends the matching request and closes the view.
 */
using System;
using Assets.Scripts.com.game.module.Auction;
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionSellView : BaseView<AuctionSellView>
    {
        #region 数据

        private UILabel labelCount;
        private UILabel labelPMin;
        private UILabel labelPMax;
        private UILabel labelPAverage;
        private UILabel labelPStall;
        private UILabel labelPSell;
        private UIInput inputPSell;

        /// <summary>
        /// Set only by Open, before the view opens. goodsId selects which statistics are requested,
        /// id is sent with the sell, off-stall and relist requests, and price is the earlier
        /// listing price shown for Off and OnAgain.
        /// </summary>
        private uint goodsId;
        private uint id;
        private uint price;
        private AuctionMode.Opr opr;

        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region 重载
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override string url
        {
            get { return "UI/Auction/AuctionSellView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (go) => CloseView();
            labelCount = FindInChild<UILabel>("count");
            labelPMin = FindInChild<UILabel>("priceMin");
            labelPMax = FindInChild<UILabel>("priceMax");
            labelPAverage = FindInChild<UILabel>("priceAverage");
            labelPStall = FindInChild<UILabel>("priceStall");
            inputPSell = FindInChild<UIInput>("priceSell");
            // Every change to the price text runs onInput, so the stall fee label follows the
            // typed value.
            EventDelegate.Add(inputPSell.onChange, new EventDelegate.Callback(onInput));

            btnCancel = FindInChild<Button>("btnCancel");
            btnCancel.onClick = onBtnCancel;
            btnOK = FindInChild<Button>("btnOK");
            btnOK.onClick = onBtnOK;

            // The rule widget shows a localized text in an OK-only alert.
            FindInChild<UIWidgetContainer>("rule").onClick = go =>
            {
                ConfirmMgr.Instance.ShowOkAlert(LanguageManager.GetWord("AuctionSellView_100"), "OK", null, string.Empty);
            };
        }
        #endregion

        private void onBtnCancel(GameObject go)
        {
            // For OnAgain, Cancel also takes the listing off the stall before closing; for On and
            // Off it only closes.
            if (opr == AuctionMode.Opr.OnAgain)
                Singleton<AuctionControl>.Instance.OffStall(id);
            CloseView();
        }

        private void updatePriceStall()
        {
            // Parses the current input as an unsigned integer; onInput checks for empty text
            // before calling this, and update calls it right after filling the input.
            uint sellPrise = Convert.ToUInt32(inputPSell.value);
            // Fee is 990 plus ten per price unit, capped at 100000. A price of 50 gives 990 + 500
            // = 1490, and any price of 9901 or more gives 100000.
            uint stall = Math.Min(990 + sellPrise * 10, 100000u);
            labelPStall.text = stall.ToString();
        }

        private void onInput()
        {
            // Empty input shows a fee of 0 without parsing anything.
            if(string.IsNullOrEmpty(inputPSell.value))
            {
                labelPStall.text = "0";
            }
            else
            {
                int price = Convert.ToInt32(inputPSell.value);
                updatePriceStall();
            }
            
        }

        #region 服务器事件

        /// <summary>
        /// 注册刷新事件
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        /// <summary>
        /// 取消注册刷新事件
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Reacts only to AuctionMode's UPDATE_SELL_INFO, whose param is expected to be a SellVo.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == AuctionMode.UPDATE_SELL_INFO)
                {
                    update(param as SellVo);
                }
            }
        }

        private void update(SellVo vo)
        {
            labelCount.text = vo.num.ToString();
            labelPMin.text = vo.minPrice.ToString();
            labelPMax.text = vo.maxPrice.ToString();
            labelPAverage.text = vo.avePrice.ToString();

            // On pre-fills the average market price and lets it be edited, Off shows the stored
            // price read-only, and OnAgain shows the stored price as editable.
            if (AuctionMode.Opr.On == opr)
            {
                inputPSell.value = labelPAverage.text;
                inputPSell.enabled = true;
            }
            else if (AuctionMode.Opr.Off == opr)
            {
                inputPSell.value = price.ToString();
                inputPSell.enabled = false;
            }
            else if (AuctionMode.Opr.OnAgain == opr)
            {
                inputPSell.value = price.ToString();
                inputPSell.enabled = true;
            }

            // Recomputes the fee from the value just put into the input.
            updatePriceStall();
        }
        #endregion

        protected override void HandleAfterOpenView()
        {
            // The reply to this request arrives through DataUpdatedWithParam and fills the view.
            Singleton<AuctionControl>.Instance.GetSellItemInfo(goodsId);
            setBtnLabel(opr);
        }

        private void setBtnLabel(AuctionMode.Opr opr)
        {
            if (AuctionMode.Opr.On == opr)
            {
                btnOK.label.text = LanguageManager.GetWord("AuctionSellView_200");
                btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_300");
            }
            else if (AuctionMode.Opr.Off == opr)
            {
                btnOK.label.text = LanguageManager.GetWord("AuctionSellView_400");
                btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_500");
            }
            else if (AuctionMode.Opr.OnAgain == opr)
            {
                btnOK.label.text = LanguageManager.GetWord("AuctionSellView_600");
                btnCancel.label.text = LanguageManager.GetWord("AuctionSellView_700");
            }
        }



        //确认
        private void onBtnOK(GameObject go)
        {
            if (AuctionMode.Opr.On == opr)
            {
                // Listing and relisting need a price of at least 10. Empty or smaller input shows
                // a message and returns, so the view stays open.
                if(string.IsNullOrEmpty(inputPSell.value)
                    || Convert.ToUInt32(inputPSell.value) < 10)
                {
                    MessageManager.Show(LanguageManager.GetWord("AuctionSellView_800"), MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<AuctionControl>.Instance.Sell(id, Convert.ToUInt32(inputPSell.value));
            }
            else if (AuctionMode.Opr.Off == opr)
            {
                Singleton<AuctionControl>.Instance.OffStall(id);
            }
            else if (AuctionMode.Opr.OnAgain == opr)
            {
                if (string.IsNullOrEmpty(inputPSell.value)
                    || Convert.ToUInt32(inputPSell.value) < 10)
                {
                    MessageManager.Show(LanguageManager.GetWord("AuctionSellView_900"), MessageManager.ShowType.NORMAL);
                    return;
                }
                Singleton<AuctionControl>.Instance.OnAgain(id, Convert.ToUInt32(inputPSell.value));
            }

            // Reached only after a request has been sent, because failed checks return earlier.
            CloseView();
        }

        /// <summary>
        /// The entry point for this view. The fields must be set before base.OpenView so that
        /// HandleAfterOpenView and update read the right values.
        /// </summary>
        public void Open(uint goodsId, uint id, AuctionMode.Opr opr, uint price = 0)
        {
            this.goodsId = goodsId;
            this.id = id;
            this.opr = opr;
            this.price = price;
            base.OpenView();
        }

        /// <summary>
        /// Left empty so that the parameterless OpenView does nothing; the view opens only through
        /// Open.
        /// </summary>
        public override void OpenView()
        {
        }
    }
}
