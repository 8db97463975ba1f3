/*
 * Shows a buy confirmation for one shop slot and sends the purchase. The shop view calls Init once
 * with the popup's object, which hides it, finds its widgets and wires the buttons.
 * setCurrentGoods then stores the slot position, shop entry, item or equipment record and the
 * player's balance. It shows the popup on the TopUI layer and fills its labels and currency icon.
 * Confirming hides the popup, asks StoreControl to buy for StoreMode's current shop type, and
 * flags the shop view so its list keeps its scroll position.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.data;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Guild;
using Com.Game.Module.PvpDuel;
using com.game.module.Experience;
using com.game.module.CrossTeamDuel;

namespace com.game.module.Store
{
    /// <summary>
    /// Confirmation popup for one shop slot. It has one shared instance; the shop view binds it to
    /// its "alertView" child once a window, and setCurrentGoods fills and shows it for the clicked
    /// slot.
    /// </summary>
    public class StoreShopAlertView : Singleton<StoreShopAlertView>
    {
        private GameObject alertViewGameObject;
        private GameObject item;
        private Button btn_close;
        private Button btn_comfirm;
        private Transform currencryPriceIcon;

        private UILabel nameLabel;
        private UILabel countLabel;
        private UILabel descriptionLabel;
        private UILabel priceValueLabel;
        private UILabel priceLabel;

        private SysItemVo currentItemVo;
        private SysEquipVo currentEquipVo;
        private bool isEquip;
        private PCustomDataType.PShopItem shopItemVo;
        /// <summary>
        /// Balance in the shop's currency as passed in by the caller; it is used only to colour the
        /// price.
        /// </summary>
        private long myMoney;

        private bool isOpen;
        /// <summary>
        /// 1-based slot number from the shop view, sent back unchanged to BuyGoods.
        /// </summary>
        private byte pos;

        /// <summary>
        /// Must run before setCurrentGoods, because that method and both click handlers use the
        /// widgets looked up here.
        /// </summary>
        public void Init(GameObject alertObject)
        {
            this.alertViewGameObject = alertObject;
            alertViewGameObject.SetActive(false);
            initView();
            initClick();
            initLanguage();
        }

        private void initView()
        {
            btn_close = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_close");
            btn_comfirm = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_buy");

            item = NGUITools.FindChild(alertViewGameObject, "topleft");
            // Adds the item display container to the icon area if it is missing and initialises
            // it, so ItemManager.InitItem has a container to fill.
            NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();

            currencryPriceIcon = NGUITools.FindInChild<Transform>(alertViewGameObject, "jb");
            nameLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "name");
            countLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "count");
            descriptionLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "des");
            priceLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "priceLabel");
            priceValueLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "price");
        }

        private void initClick()
        {
            btn_close.onClick = closeOnClick;
            btn_comfirm.onClick = comfirmOnClick;
        }
        private void initLanguage()
        {
            btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
        }
        private void closeOnClick(GameObject go)
        {
            closeView();
        }

        private void comfirmOnClick(GameObject go)
        {

            // A price type of 2 is checked with GoodsConst.isGoldEnough first; if that fails, the
            // popup stays open and nothing is sent. Other price types go straight to the buy
            // request.
            if (shopItemVo.priceType == 2)
            {
                if (!GoodsConst.isGoldEnough((int)shopItemVo.price))
                {
                    return;
                }
            }

            // The popup closes before the buy request. Setting isClickBuy afterwards makes the
            // next showRightGoods skip the grid reposition, so the list stays scrolled where the
            // player clicked.
            closeView();
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            Singleton<StoreControl>.Instance.BuyGoods((byte)shopType, pos, shopItemVo.goodsId);
            Singleton<StoreShopView>.Instance.isClickBuy = true;
        }

        private void closeView()
        {
            isOpen = false;
            alertViewGameObject.SetActive(false);
        }

        private void setCurrentGoodsInfo()
        {
            string name = string.Empty;
            // isEquip picks which record supplies the icon, name, colour and description; the
            // other record is null.
            if (isEquip)
            {
                Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(item, (uint)currentEquipVo.id, ItemType.Equip);
                nameLabel.text = currentEquipVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentEquipVo.color);
                descriptionLabel.text = currentEquipVo.desc;
            }
            else
            {
                Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(item, (uint)currentItemVo.id, ItemType.BaseGoods);
                nameLabel.text = currentItemVo.name;
                nameLabel.color = GoodsConst.ConvertColor(currentItemVo.color);
                descriptionLabel.text = currentItemVo.desc;
            }

            priceValueLabel.text = string.Empty + shopItemVo.price;
            // White when the balance covers the price, red otherwise: a balance of 500 against a
            // price of 600 shows red.
            priceValueLabel.color = myMoney >= shopItemVo.price ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
            priceLabel.text = ColorConst.Color2Text(LanguageManager.GetWord("StoreShopAlertView.buy"))
                              + ColorConst.GreenText(shopItemVo.num.ToString())
                              + ColorConst.Color2Text(LanguageManager.GetWord("StoreShopAlertView.piece") + ": ");

            // The owned count is looked up by the id of whichever record is being shown.
            int ownedCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)(isEquip ? currentEquipVo.id : currentItemVo.id));
            countLabel.text = LanguageManager.GetWord("StoreShopAlertView.own") + ownedCount + LanguageManager.GetWord("StoreShopAlertView.piece");
        }

        private void setCurretnCostIcon()
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            UISprite icon = currencryPriceIcon.GetComponent<UISprite>();
            icon.atlas = atlas;
            icon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopItemVo.priceType);
        }

        public void setCurrentGoods(byte pos, PCustomDataType.PShopItem shopVo, SysItemVo itemVo, SysEquipVo equipVo, long ownMoney)
        {
            // A non-null equipVo marks the goods as equipment; otherwise itemVo is used.
            isEquip = (equipVo == null) ? false : true;
            this.pos = pos;
            currentItemVo = itemVo;
            currentEquipVo = equipVo;
            shopItemVo = shopVo;
            myMoney = ownMoney;

            isOpen = true;
            alertViewGameObject.SetActive(true);
            // Moves the popup onto the TopUI layer each time it opens.
            NGUITools.SetLayer(alertViewGameObject, LayerMask.NameToLayer("TopUI"));

            setCurrentGoodsInfo();
            setCurretnCostIcon();
        }

        public void closeAlertAndInputView()
        {
            alertViewGameObject.SetActive(false);
        }
    }
}
