/*
 * Lets the player choose a purchase quantity and confirm a quick buy. The caller fills a
 * QuickBuyVo and passes it, with a callback, to OpenView(vo, callback). The window edits that same
 * object in place: plus and minus step num by addQuantity within 0..maxNum, and UpdateCost
 * recomputes priceTotal and colors it red when the money of priceType falls short. Money updates
 * from RoleMode refresh the cost while the view is registered. Buying calls the callback with the
 * edited vo, then closes.
 */
using Com.Game.Module.Role;
using UnityEngine;
using System;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;

namespace com.game.module.SkillViewNew
{
    /// <summary>
    /// Shared with the caller and mutated by the window, so num and priceTotal hold the final
    /// choice when the callback runs.
    /// </summary>
    public class QuickBuyVo
    {
        public string title = string.Empty;
        public int price;
        public int num;

        //跟10的商品， 赋值为10就好
        public int addQuantity = 1;
        /// <summary>
        /// Set by UpdateCost as num * price, not by the constructor.
        /// </summary>
        public int priceTotal;
        /// <summary>
        /// A value of -1 means no upper limit on num.
        /// </summary>
        public int maxNum;
        public StoreShopConst.MoneyType priceType = StoreShopConst.MoneyType.Gold;
        public string desc;
        public QuickBuyVo(string title, int price, int num, int addQuantity = 1,int maxNum = -1, StoreShopConst.MoneyType type = StoreShopConst.MoneyType.Gold, string desc = "")
        {
            this.title = title;
            this.price = price;
            this.num = num;
            this.addQuantity = addQuantity;
            this.maxNum = maxNum;
            this.priceType = type;
            this.desc = desc;
        }
    }

    public class QuickBuyWindow : BaseView<QuickBuyWindow>
    {
        private Button btn_buy;
        private UILabel lab_value;
        private Button btn_close;

        private Button btn_a;
        private UILabel lab_num;
        private Button btn_d;
        private UILabel lab_title;
        private UILabel lab_desc;
        private UISprite sp_priceIcon;

        private QuickBuyVo vo;
        private Action<QuickBuyVo> OnBuyFunc;

        public override string url
        {
            get { return "UI/Role/QuickBuyWindow.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }

        protected override void Init()
        {
            btn_buy = this.FindInChild<Button>("btn_buy");
            lab_value = this.FindInChild<UILabel>("need/value");
            btn_close = this.FindInChild<Button>("btn_close");

            btn_a = this.FindInChild<Button>("num/btn_a");
            lab_num = this.FindInChild<UILabel>("num/lab_num");
            btn_d = this.FindInChild<Button>("num/btn_d");
            lab_title =  this.FindInChild<UILabel>("title/label");
            lab_desc = this.FindInChild<UILabel>("desc");
            sp_priceIcon = this.FindInChild<UISprite>("need/icon");

            btn_a.onClick = OnAddBtn;
            btn_d.onClick = OnDelBtn;
            btn_buy.onClick = OnBuyClick;
            btn_close.onClick = (e) => { this.CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            lab_title.text = vo.title;
            lab_desc.text = vo.desc;
            // Bound-first diamonds use one icon, and all other money types use the other.
            sp_priceIcon.spriteName = (vo.priceType == StoreShopConst.MoneyType.Diam_Bind_First) ? "icon_bz_1" : "icon_yb_1";
            
            UpdateCost();
        }

        /// <summary>
        /// Hides the base method, so calls made through a QuickBuyWindow reference only log an
        /// error and open nothing.
        /// </summary>
        public new void OpenView()
        {
            Debug.LogError("OpenView必须传入QuickBuyVo");
        }

        public void OpenView(QuickBuyVo vo, Action<QuickBuyVo> callback)
        {
            OnBuyFunc = callback;
            this.vo = vo;
            // vo must be stored before base.OpenView, because HandleAfterOpenView reads it.
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so OnMoneyUpdate is not left attached to RoleMode.
            Singleton<RoleMode>.Instance.dataUpdated += OnMoneyUpdate;
        }

        public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= OnMoneyUpdate;
        }

        private void OnMoneyUpdate(object sender, int code)
        {
            // Only fortune changes recolor the cost.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                UpdateCost();
            }
        }

        void OnAddBtn(GameObject go)
        {
            // With addQuantity 10, num 15 and maxNum 20, num becomes 25 and is then capped at 20.
            vo.num += vo.addQuantity;
            if (vo.num > vo.maxNum && vo.maxNum != -1)
            {
                vo.num = vo.maxNum;
            }
            UpdateCost();
        }

        void OnDelBtn(GameObject go)
        {
            // Steps down by addQuantity until num is at or below it, then by 1. With a step of 10:
            // 25 becomes 15, 10 becomes 9, and 0 becomes -1, which is then reset to 0.
            int step = vo.addQuantity;
            if (vo.num <= vo.addQuantity)
            {
                step = 1;
            }
            vo.num -= step;
            if (vo.num < 0)
            {
                vo.num = 0;
            }
            UpdateCost();
        }

        void UpdateCost()
        {
            lab_num.text = vo.num.ToString();
            vo.priceTotal = vo.num * vo.price;
            lab_value.text = vo.priceTotal.ToString();
            ulong hasMoney = MeVo.instance.GetMoneyByType(vo.priceType);
            // priceTotal is an int product and is converted to ulong for the comparison with the
            // player's money.
            if (hasMoney < (ulong)vo.priceTotal)
            {
                lab_value.color = ColorConst.red;
            }
            else
            {
                lab_value.color = ColorConst.WHITE_COLOR;
            }
        }

        void OnBuyClick(GameObject go)
        {

            // For every price type except Diamond, gold is compared with priceTotal. When gold is
            // short, panel 140 opens and the purchase stops.
            if (vo.priceType != StoreShopConst.MoneyType.Diamond)
            {
                if (MeVo.instance.gold < (ulong)vo.priceTotal)
                {
                    Singleton<CommonMode>.Instance.OpenPanel(140);
                    return;
                }
            }

            // The callback receives the edited vo, then the window closes.
            OnBuyFunc(vo);
            CloseView();

        }
    }
}
