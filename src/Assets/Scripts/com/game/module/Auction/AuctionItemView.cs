/*
 * Shows one auction listing row. initItem looks up the icon container, the labels and the heart
 * panel under the child named "item". Assigning Data then fills them from a PAuctionHouse record.
 * The remaining time lives on the record itself, so each UpdateLeftTime call shows the current
 * value and counts it down by one. AttentionChange re-reads the attention count from the same
 * record. initItem must run before Data is set, because setItemInfo writes to the fields it finds.
 */
using System;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using Assets.Scripts.com.game.module.Role;
using PCustomDataType;
using com.game.utils;
using com.u3d.bases.display.controler;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionItemView : MonoBehaviour
    {
        //需要设置
        ItemContainer itemContainer;    //物品icon
        UILabel labelItemName;          //物品名称
        UILabel labelItemPrice;         //物品价格
        UILabel labelPosName;           //物品摆摊店名
        UILabel labelAttentionNum;      //物品关注数
        UILabel labelTime;              //物品剩余时间
        byte subType;
        public byte SubType
        {
            get { return subType; }
        }
        PCustomDataType.PAuctionHouse data;
        public PCustomDataType.PAuctionHouse Data
        {
            get { return data; }
            set
            {
                data = value;
                // Every assignment redraws the row, even when the same record is assigned again.
                setItemInfo(value);
            }
        }
        GameObject goItem;
        GameObject goPos;
        public UIToggle toggle;
        UIPanel xin;
        // Use this for initialization
        public void initItem()
        {
            goItem = NGUITools.FindChild(gameObject, "item");
            goItem.SetActive(true);
            itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(goItem, "icon")).initContainer();

            labelItemName = NGUITools.FindInChild<UILabel>(goItem, "name");
            labelItemPrice = NGUITools.FindInChild<UILabel>(goItem, "money");

            labelAttentionNum = NGUITools.FindInChild<UILabel>(goItem, "attentionNum");
            xin = NGUITools.FindInChild<UIPanel>(goItem, "iconAttention/xin");

            labelTime = NGUITools.FindInChild<UILabel>(goItem, "time");

            UISprite sprite_moneyIcon = NGUITools.FindInChild<UISprite>(goItem, "iconMoney");
            // The price icon is always the diamond currency sprite, whatever the record holds.
            sprite_moneyIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType(StoreShopConst.MoneyType.Diamond);
        }

        void setItemInfo(PAuctionHouse vo)
        {
            
            itemContainer.setGoods(vo.goodsId, 0u, true);   //设置物品,后面参数影响播不播特效

            // Equipment carries per-instance appraisal and transition values that the goods id
            // alone does not give. They are copied into the first equip entry before the sprite
            // refresh below, so the icon reflects them.
            if (GoodsConst.IsEquip(vo.goodsId))
            {
                itemContainer.GoodsInfo.equip[0].appraiseAttr = vo.appraiseAttr;
                itemContainer.GoodsInfo.equip[0].holyAppraiseAttr = vo.holyAppraiseAttr;
                itemContainer.GoodsInfo.equip[0].transLvl = vo.transLvl;
                itemContainer.GoodsInfo.equip[0].transExp = vo.transExp;
            }

            //静止状态的刷新
            itemContainer.updateGoodsSprite();

            //名称和颜色
            string name, color;
            GoodsConst.GetNameColor(vo.goodsId, out name, out color);
            labelItemName.text = ColorUtils.GetColorText(color, name);

            labelItemPrice.text = vo.price.ToString();

            AttentionChange();

            setTime((int)vo.remainTime);   //剩余时间
        }

        static Vector2 v2ClipPos = new Vector2();
        internal void AttentionChange()
        {
            // The number shown stops at 99, even when the real count is higher.
            labelAttentionNum.text = Math.Min((int)data.attentionNum, 99).ToString();
            // The heart fill is a clip offset that rises 2.2 per attention from -22 and is capped
            // at 0. So 5 attentions give -11, and 10 or more show it full.
            v2ClipPos.y = Math.Min(-22f + 2.2f * data.attentionNum, 0);
            xin.clipOffset = v2ClipPos;
            // With zero attentions the heart is hidden entirely.
            NGUITools.SetActive(xin, data.attentionNum != 0);
        }
        /// <summary>
        /// When set, a countdown reaching zero greys the icon; nothing here turns the grey off
        /// again.
        /// </summary>
        public bool NeedAutoGray;
        public void UpdateLeftTime()
        {
            if (data == null)
            {
                return;
            }
            // Post-decrement: the current value is shown, then the stored remaining time drops by
            // one, so each call counts off one unit.
            setTime((int)data.remainTime--);
        }

        void setTime(int leftTime)
        {
            // Zero or less clears the label rather than formatting a time.
            if (leftTime <= 0)
            {
                labelTime.text = string.Empty;
                if (NeedAutoGray)
                {
                    setIconGray();
                }
            }
            else
            {
                labelTime.text = TimeUtil.GetTimeHhmmss(leftTime);
            }
        }

        internal void setIconGray(bool isGray = true)
        {
            itemContainer.spriteIcon.IsGray = isGray;
        }
    }
}
