/*
 * Shows a quick-purchase window for one goods id: the caller passes the id, stock limit, unit
 * price, currency and a callback, and the player picks a quantity between 1 and the limit. Open
 * stores these values and shows the view, and setInfo fills the labels once the prefab's widgets
 * exist. When an auto-buy count is given, Update counts down five seconds and then buys by itself.
 * Any quantity button or the buy button stops the countdown. Buying closes the window and hands
 * the chosen quantity to the callback.
 */
using System;
using System.Linq;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.FastBuy
{
    class FastBuyView : BaseView<FastBuyView>
    {
        public delegate void BuyCallBack(ushort num);

        public ItemContainer item;

        private UILabel labelName;
        private UILabel labelHave;
        private UILabel labelDesc;
        private UILabel labelNeed;
        private UILabel labelPrice;
        private UILabel labelInput;
        private UILabel labelAutoBuy;

        private UInt32 goodsId;
        private UInt32 price;
        private UInt16 _buyNum;
        private UInt16 count;
        private Boolean _isAutoBuy;

        private BuyCallBack buyCallBack;
        private StoreShopConst.MoneyType priceType;


        public override string url
        {
            get { return "UI/FastBuy/FastBuyView.assetbundle"; }
        }

        public override ViewLayer layerType 
        { 
            get { return ViewLayer.TopUILabyer; } 
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override Int32 panelID
        {
            get { return 140; }
        }
        

        /// <summary>
        /// Every assignment, even of the same value, restarts the countdown at five seconds from
        /// now and shows or hides the countdown label.
        /// </summary>
        private Boolean IsAutoBuy
        {
            get { return _isAutoBuy; }

            set
            {
                _isAutoBuy = value;

                autoBuyTime = Time.time + 5;
                if (labelAutoBuy != null)
                {
                    NGUITools.SetActive(labelAutoBuy, _isAutoBuy);
                }
            }
        }

        private UISprite iconPrice;
        private UISprite iconNeed;

        /// <summary>
        /// Clamps every assigned value into 1..count and refreshes the quantity and total-cost
        /// labels. With count 5, setting 12 stores 5 and shows "5/5", and with price 20 the total
        /// reads 100. If count is 0, any value ends as 0.
        /// </summary>
        private UInt16 buyNum
        {
            get
            {
                return _buyNum;
            }
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                {
                    _buyNum = 1;
                }
                if (_buyNum > count)
                {
                    _buyNum = count;
                }
                // Labels are null until Init has run, so values set by Open before the prefab
                // loads are only stored here and are shown later by setInfo.
                if (labelInput != null)
                {
                    labelInput.text = _buyNum + "/" + count;
                    labelNeed.text = (_buyNum * price).ToString();
                }
            }
        }


        protected override void Init()
        {
			item = NGUITools.FindChild(gameObject, "window/item").AddComponent<ItemContainer>().initContainer();
            labelName = FindInChild<UILabel>("window/name");
            labelHave = FindInChild<UILabel>("window/hav");
            labelDesc = FindInChild<UILabel>("window/desc");
            labelNeed = FindInChild<UILabel>("window/need/value");
            labelPrice = FindInChild<UILabel>("window/price/value");
            labelInput = FindInChild<UILabel>("window/num/input");
            labelAutoBuy = FindInChild<UILabel>("window/autoBuy");
            iconPrice = FindInChild<UISprite>("window/price/icon");
            iconNeed = FindInChild<UISprite>("window/need/icon");

            FindInChild<Button>("window/btn_close").onClick = delegate { CloseView(); };
            FindInChild<Button>("window/btn_buy").onClick = onBuy;


            FindInChild<Button>("window/num/btn_d").onClick = onReduce;
            FindInChild<Button>("window/num/btn_a").onClick = onAdd;
            FindInChild<Button>("window/num/btn_m").onClick = onAddTen;
        }

        public void Open(uint goodsId, uint count, uint price, StoreShopConst.MoneyType type, BuyCallBack buyCallBack, byte autoBuyCount = 0)
        {
            this.goodsId = goodsId;
            // count is set before buyNum so the clamp uses the new limit. An autoBuyCount of 0
            // becomes a quantity of 1, when count is at least 1, with auto-buy off.
            this.count = (ushort)count;
            this.price = price;
            this.priceType = type;
            this.buyCallBack = buyCallBack;
            this.buyNum = autoBuyCount;
            this.IsAutoBuy = autoBuyCount > 0;
            // This calls the base OpenView directly because this class overrides OpenView to do
            // nothing, so Open is the only way to show this view.
            base.OpenView();
        }

        public override void OpenView()
        {
        }

        private void setInfo() 
        {
            // Reassigning the stored values reruns both setters now that the labels exist. This
            // also restarts the five-second auto-buy countdown at the moment the window is filled.
            buyNum = _buyNum;
            IsAutoBuy = _isAutoBuy;

            item.setGoods(goodsId, 0, false);

            item.setItemCount(1, true, false);
            item.updateGoodsSprite();

            string name;
            string desc;
            // Equipment and ordinary items come from different config tables, so the goods id
            // decides which lookup supplies the name and description.
            if (GoodsConst.IsEquip(goodsId))
            {
                SysEquipVo vo = BaseDataMgr.instance.getEquipVo(goodsId);
                name = vo.name;
                desc = vo.desc;
            }
            else
            {
                
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                name = vo.name;
                desc = vo.desc;
            }

            labelName.text = name;

            labelPrice.text = price.ToString();

            string name2 = StoreShopConst.getMoneyIconByMoneyType(priceType);
            iconPrice.spriteName = name2;
            iconNeed.spriteName = name2;

            // Wraps the bag count in an NGUI colour tag between the two localized fragments.
            labelHave.text = LanguageManager.GetWord("MallPuyView_100") + string.Concat(new object[]
			{
				string.Format("[279800]{0}[-]",Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId).ToString())
			}) + LanguageManager.GetWord("MallPuyView_200");
            labelDesc.text = desc;
        }

        protected override void HandleAfterOpenView()
        {
            setInfo();
        }

        private void onBuy(GameObject go)
        {
            // Clearing auto-buy first stops Update from calling onBuy again on the next frame.
            IsAutoBuy = false;

			CloseView();
			// A zero quantity, possible only when count is 0, closes the window without calling
			// back.
			if(buyCallBack != null && _buyNum != 0)
			{
				buyCallBack(_buyNum);
			}
        }

        private void onAdd(GameObject go)
        {
            buyNum++;
            // Each manual quantity change cancels the auto-buy countdown.
            IsAutoBuy = false;
        }

        private void onReduce(GameObject go)
        {
            // Decrementing from 1 stores 0, which the setter raises back to 1.
            buyNum--;
            IsAutoBuy = false;
        }

        private void onAddTen(GameObject go)
        {
            buyNum += 10;
            IsAutoBuy = false;
        }

        private Single autoBuyTime;
        /// <summary>
        /// While auto-buy is on, this shows the whole seconds left, rounded up: 4.3 seconds shows 5
        /// and 0.2 shows 1. Once the time runs out, it buys.
        /// </summary>
        public override void Update()
        {
            if (IsAutoBuy)
            {
                Single time = autoBuyTime - Time.time;
                if (time > 0)
                {
                    labelAutoBuy.text = ((Int32)(time + 1)).ToString();
                }
                else
                {
                    onBuy(null);
                }
            }
        }
    }
}
