/*
 * Drives a purchase popup for one black-market slot. Init binds the NGUI widgets once.
 * setCurrentGoods then fills the popup from a PBlackMarket entry and shows it on the TopUI layer.
 * The buy button closes the popup and asks BlackMarketControl to buy by slot position. A quantity
 * stepper changes BuyNum, whose setter clamps the value and redraws the count and total-cost
 * labels. Init must run before setCurrentGoods, because every widget field used later is looked up
 * there.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.u3d.bases.display.character;
using System;
using UnityEngine;
using Proto;
using Com.Game.Module;
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.CommonNewItemsAlert;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    public class BlackMarketAlertView : Singleton<BlackMarketAlertView>
    {
        /// <summary>
        /// Root of the popup; Init hides it, setCurrentGoods shows it, and closeView or
        /// closeAlertAndInputView hide it again.
        /// </summary>
        private GameObject gameObject;
        private GameObject item;
        private Button btn_close;//关闭
        private Button btn_comfirm;//购买

        private UISprite currencryPriceIcon;//价格图标

        private UILabel nameLabel;//物品名字
        private UILabel countLabel;//持有数量
        private UILabel descriptionLabel;//物品描述
        private UILabel priceValueLabel;//价格数值

        private UILabel labInput;//输入框
        private UILabel labNeed;//花费
        /// <summary>
        /// Null when the slot's goodsId has no SysEquipVo entry; isEquip caches that check for
        /// setCurrentGoodsInfo.
        /// </summary>
        private SysEquipVo sysEquip;
        private bool isEquip; 
        private PCustomDataType.PBlackMarket shopItemVo;
        /// <summary>
        /// Coin balance read from BlackMarketMode when the popup opens; only setCurrentGoods sets
        /// it, so the price colour reflects the balance at that moment.
        /// </summary>
        private long myMoney;//钱
        private bool isOpen;
        private byte pos;

        public BlackMarketAlertView()
            : base()
        {
        }


        /// <summary>
        /// Hides the popup before wiring it, so it stays invisible until setCurrentGoods is called.
        /// </summary>
        public void Init(GameObject obj)
        {
            gameObject = obj;
            gameObject.SetActive(false);
            initView();
            initClick();
            initLanguage();
        }

        private void initView()
        {
            btn_close = (Button)(NGUITools.FindInChild<Button>(gameObject, "window/btn_close"));
            btn_comfirm = (Button)(NGUITools.FindInChild<Button>(gameObject, "window/btn_buy"));
            item=NGUITools.FindChild(gameObject,"window/item");
            // Gives the item slot an initialised ItemContainer before InitItem draws equipment
            // into it.
            ItemContainer tempItem = NGUITools.AddMissingComponent<ItemContainer>(item);
            tempItem.initContainer();
            nameLabel = (UILabel)(NGUITools.FindInChild<UILabel>(gameObject, "window/name"));
            countLabel = (UILabel)(NGUITools.FindInChild<UILabel>(gameObject, "window/hav"));
            descriptionLabel = (UILabel)(NGUITools.FindInChild<UILabel>(gameObject, "window/desc"));
            priceValueLabel = (UILabel)(NGUITools.FindInChild<UILabel>(gameObject, "window/price/value"));


            labInput = NGUITools.FindInChild<UILabel>(gameObject, "window/num/input");
            // labNeed holds the total cost. The stepper buttons wired next change BuyNum: btn_a
            // adds one, btn_d subtracts one, and btn_m adds ten.
            labNeed = NGUITools.FindInChild<UILabel>(gameObject, "window/need/value");
            ((UIWidgetContainer)NGUITools.FindInChild<Button>(gameObject, "window/num/btn_a")).onClick = reductionNum;
            ((UIWidgetContainer)NGUITools.FindInChild<Button>(gameObject, "window/num/btn_d")).onClick = addNum;
            ((UIWidgetContainer)NGUITools.FindInChild<Button>(gameObject, "window/num/btn_m")).onClick = ridNum;
            UISprite need = NGUITools.FindInChild<UISprite>(gameObject, "window/need/icon");
            // Both currency icons come from BlackMarketView, so the popup shows the same coin
            // sprite as the market grid.
            Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(need);
            UISprite price = NGUITools.FindInChild<UISprite>(gameObject, "window/price/icon");
            Singleton<BlackMarketView>.Instance.SetBlackCoinIcon(price);
        }

        private void initClick()
        {
            ((UIWidgetContainer)btn_close).onClick = closeOnClick;
            ((UIWidgetContainer)btn_comfirm).onClick = comfirmOnClick;
        }

        private void initLanguage()
        {
            btn_comfirm.label.text = (LanguageManager.GetWord("StoreShopAlertView.confirmBuy"));
        }

        private void closeOnClick(GameObject go)
        {
            closeView();
        }

        /// <summary>
        /// Closes before sending. The request carries only the slot position, and the result
        /// arrives through BlackMarketControl's reply handler.
        /// </summary>
        private void comfirmOnClick(GameObject go)
        {
            closeView();
            Singleton<BlackMarketControl>.Instance.request3(shopItemVo.pos);
        }

        private void closeView()
        {
            isOpen = false;
            gameObject.SetActive(false);
        }

        

        /// <summary>
        /// Only equipment slots redraw the icon, name, name colour and description. The unit price
        /// and owned count are written for every slot.
        /// </summary>
        private void setCurrentGoodsInfo()
        {
            if (isEquip)
            {
                Singleton<ItemManager>.Instance.InitItem(item, (uint)sysEquip.id, ItemType.Equip);
                nameLabel.text = (sysEquip.name);
                nameLabel.color = (GoodsConst.ConvertColor(sysEquip.color));
                descriptionLabel.text = (sysEquip.desc);
            }
            

            priceValueLabel.text=(String.Empty+shopItemVo.price);
            // Green when the captured balance covers one unit, red otherwise; for example, with a
            // balance of 80, a price of 100 shows red.
            priceValueLabel.color = (myMoney >= shopItemVo.price) ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

            Int64 count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(shopItemVo.goodsId);
            countLabel.text=(LanguageManager.GetWord("StoreShopAlertView.own") + count + LanguageManager.GetWord("StoreShopAlertView.piece"));
        }

        /// <summary>
        /// Order matters here. shopItemVo must be assigned before BuyNum, because the setter reads
        /// its num and price. myMoney must be read before setCurrentGoodsInfo, which uses it for
        /// the price colour.
        /// </summary>
        public void setCurrentGoods(PCustomDataType.PBlackMarket shopVo)
        {
            shopItemVo = shopVo;
            sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(shopItemVo.goodsId);
            isEquip = sysEquip != null;
            BuyNum = 1;
            myMoney = Singleton<BlackMarketMode>.Instance.coin;
            isOpen = true;
            gameObject.SetActive(true);
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
            setCurrentGoodsInfo();
        }

        private int _buyNum;
        /// <summary>
        /// The setter raises any value of zero or less to 1. When num is non-zero it caps the value
        /// at num and shows "n/num"; when num is 0 it shows the bare count. It then writes count ×
        /// price to labNeed. Example with num 5 and price 20: setting 12 gives 5, "5/5" and 100;
        /// setting 0 gives 1, "1/5" and 20.
        /// </summary>
        Int32 BuyNum
        {
            get
            {
                return _buyNum;
            }
            set
            {
                _buyNum = value;
                if (_buyNum <= 0)
                    _buyNum = 1;

                if (shopItemVo.num == 0)
                {
                    labInput.text=_buyNum.ToString();
                }
                else
                {
                    if (_buyNum > shopItemVo.num)
                        _buyNum =shopItemVo.num;
                    labInput.text=_buyNum + "/" + shopItemVo.num;
                }


                labNeed.text=(_buyNum * shopItemVo.price).ToString();
            }
        }

        private void addNum(GameObject obj)
        {
            this.BuyNum--;
        }

        private void reductionNum(GameObject obj)
        {
            this.BuyNum++;
        }

        private void ridNum(GameObject obj)
        {
            // Adds ten in one step; the setter still caps the result at the slot's num when num is
            // non-zero.
            this.BuyNum = this.BuyNum + 10;
        }
        
        /// <summary>
        /// Hides the popup without clearing isOpen, unlike closeView.
        /// </summary>
        public void closeAlertAndInputView()
        {
            gameObject.SetActive(false);
        }



    }
}
