/*
 * Runs the sell tab of the stall screen, with a grid of bag items the player can list and a row of
 * the player's current stall entries. Init binds the controls once, and opening the view asks the
 * server for stall info, fills the bag grid at once and starts a one-second countdown tick.
 * DataUpdated, fed by both the auction and role models, sends each update code to updateMyStall or
 * updateMyGoods. Clicks lead into AuctionSellView: On to list a bag item, Off to withdraw a stall
 * entry, and OnAgain to act again on a sold one.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.utils;
using PCustomDataType;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;

/**   
* 文件名称:     SubSellView.cs
* 简      述:    摆摊的出售界面。
*/
namespace Assets.Scripts.com.game.module.Auction
{
    internal class SubSellView : BaseView<SubSellView>
    {
        /**数量文本*/
        UILabel labelCount;
        /**装备*/
        UIGrid gridEquip;
        /**最大栏位数 */
        const byte ITEM_COUNT_MAX = 8;
        /**摊位commodity*/
        List<AuctionItemView> listItemStall = new List<AuctionItemView>();

        // 无摊位项时的提示栏。
        GameObject goNoItem;

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return global::com.game.module.test.ViewLayer.NoneLayer;
            }
        }
        /// <summary>
        /// Must run before any update, since updateMyGoods and updateMyStall look up children by
        /// the index names bound here.
        /// </summary>
        protected override void Init()
        {
            // 控件事件绑定。
            labelCount = FindInChild<UILabel>("count");
            gridEquip = FindInChild<UIGrid>("itemsMy");
            goNoItem = FindChild("noItem");
            FindInChild<Button>("btnRecord").onClick
                = delegate(GameObject o)
                {
                    Singleton<AuctionRecordView>.Instance.OpenView();
                };

            //摆摊装备容器
            int count = gridEquip.transform.childCount;
            // Grid cells are named "0", "1" and so on, which is how updateMyGoods and setInfo find
            // cell i again by i.ToString().
            for (int i = 0; i < count; i++)
            {
                NGUITools.AddMissingComponent<ItemContainer>(
                    NGUITools.FindChild(gridEquip.gameObject, i.ToString())).initContainer();
            }
            //我的摊位列表
            listItemStall.Clear();
            GameObject itemStallContainer = FindChild("itemsStall");
            for (int i = 0; i < itemStallContainer.transform.childCount; i++)
            {
                GameObject goAuctionItem = FindChild("itemsStall/" + i);
                AuctionItemView item = NGUITools.AddMissingComponent<AuctionItemView>(goAuctionItem);
                item.initItem();
                listItemStall.Add(item);
                // The click comes from the inner "item" widget, so onStall reaches its entry view
                // through the parent transform.
                NGUITools.FindInChild<UIWidgetContainer>(goAuctionItem, "item").onClick = onStall;
            }
        }
        public override void RegisterUpdateHandler()
        {
            // Both models raise dataUpdated into the same handler, so DataUpdated tells them apart
            // by sender.
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            // The stall list arrives later as UPDATE_MY_STALL, while the bag grid can be filled at
            // once from local data.
            Singleton<AuctionControl>.Instance.GetStallInfo();
            updateMyGoods();
            // First fires after one second and repeats for a very large iteration count, so the
            // stall countdowns tick once a second while the view is open.
            vp_Timer.In(1.0f,subSellTimeChange,1000000000);
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancels timers by the name of the tick method that HandleAfterOpenView scheduled.
            vp_Timer.CancelAll("subSellTimeChange");
        }

        private void subSellTimeChange()
        {
            foreach(AuctionItemView item in listItemStall)
            {
                item.UpdateLeftTime();
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                if (code == AuctionMode.UPDATE_MY_STALL)
                {
                    updateMyStall();
                }
                //摆摊成功
                else if (code == AuctionMode.UPDATE_SELL_ID)
                {
                    updateMyGoods();
                }
                else if (code == AuctionMode.UPDATE_SELL_SUCCESS)
                {
                    Singleton<AuctionControl>.Instance.GetStallInfo();
                    updateMyGoods();
                }
                else if (code == AuctionMode.UPDATE_OFF_STALL)
                {
                    Singleton<AuctionControl>.Instance.GetStallInfo();
                    updateMyGoods();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                // Equipment changes alter what the bag can sell.
                if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
                {
                    updateMyGoods();
                }
            }
        }
        /**更新我的摆摊数据*/
        private void updateMyStall()
        {
            List<PAuctionHouse> myStalls = Singleton<AuctionMode>.Instance.listMyStall;
            int count = myStalls.Count;
            // 更新摆摊次数
            labelCount.text = string.Format(LanguageManager.GetWord("SubSellView_100"), count);
            // 无摆摊时提示信息
            if (count == 0)
                goNoItem.SetActive(true);
            else
                goNoItem.SetActive(false);

            // Example: with 3 stall entries and 8 slot views, slots 0 to 2 show data and slots 3
            // to 7 are hidden.
            for (int i = 0; i < listItemStall.Count; i++)
            {
                if (count > i )
                {
                    listItemStall[i].Data = myStalls[i];
                    listItemStall[i].gameObject.SetActive(true);
                    listItemStall[i].NeedAutoGray = true;
                    // Sold entries are shown grayed.
                    listItemStall[i].setIconGray(myStalls[i].status == (int)AuctionMode.StallState.AuctionSuccess);
                }
                else
                {
                    listItemStall[i].gameObject.SetActive(false);
                }
            }
        }
        void onStall(GameObject go)
        {
            AuctionItemView item = go.transform.parent.GetComponent<AuctionItemView>();
            // A sold entry opens the sell view with OnAgain and any other entry with Off, both at
            // the entry's current price.
            if (item.Data.status == (int)AuctionMode.StallState.AuctionSuccess)
            {
                Singleton<AuctionSellView>.Instance.Open(item.Data.goodsId, item.Data.id,
                        AuctionMode.Opr.OnAgain, item.Data.price);
            }
            else
            {
                Singleton<AuctionSellView>.Instance.Open(item.Data.goodsId, item.Data.id,
                        AuctionMode.Opr.Off, item.Data.price);
            }
        }
        /**更新我的可出售物品*/
        private void updateMyGoods()
        {
            // Cells up to this count always stay in the grid as empty slots, even when fewer items
            // can be sold.
            byte equipLimit = 15;// 可出售装备数量。
            int containerCount = gridEquip.transform.childCount;
            List<PGoods> listEquip = Singleton<AuctionMode>.Instance.GetEquipsSellFromBag();
            int equip_count = listEquip.Count;
            // Example: with 20 cells and 3 items, maxCount is 20, cells 0 to 2 get items, 3 to 14
            // are cleared and 15 to 19 are hidden. With 15 cells and 18 items, maxCount is 18 and
            // cells 15 to 17 are cloned from cell "0".
            int maxCount = System.Math.Max(System.Math.Max(containerCount, equip_count), equipLimit);

            // Taken before the loop, so every added cell copies the first cell's prefab state.
            GameObject goTemp = NGUITools.FindChild(gridEquip.gameObject, "0");
            for (int i = 0; i < maxCount; i++)
            {
                if (i + 1 > equip_count && i + 1 <= equipLimit)//大于装备数量；上限内
                    setInfo(NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, i.ToString()), null);
                else if (i + 1 > equip_count && i + 1 > equipLimit)// 大于上限
                {
                    NGUITools.FindChild(gridEquip.gameObject, i.ToString()).SetActive(false);
                }
                else if (i + 1 <= equip_count && i + 1 <= containerCount)
                {
                    setInfo(NGUITools.FindInChild<ItemContainer>(gridEquip.gameObject, i.ToString()), listEquip[i]);
                }
                else
                {
                    GameObject goNewItem = NGUITools.AddChild(gridEquip.gameObject, goTemp);	// 添加格子
                    // Named by index so later refreshes find it like the original cells.
                    goNewItem.name = i.ToString();
                    goNewItem.transform.localScale = goTemp.transform.localScale;
                    setInfo(goNewItem.GetComponent<ItemContainer>(), listEquip[i]);
                }
            }

            // Lays the grid out again after cells were added or hidden.
            gridEquip.Reposition();
        }

        /**设置装备信息*/
        void setInfo(ItemContainer itemContainer, PGoods pGoods)
        {
            GameObject goMark = NGUITools.FindChild(itemContainer.gameObject, "mask");
            // A cleared cell keeps its active state and loses its click handler and mask.
            if (pGoods == null)// 处理数据为空的情况。
            {
                itemContainer.Clear();
                itemContainer.onClick = null;
                goMark.SetActive(false);
            }
            else
            {
                // Reactivates cells that an earlier refresh hid as over the limit.
                itemContainer.gameObject.SetActive(true);
                itemContainer.setGoods(pGoods.goodsId, pGoods.id, true);
                itemContainer.updateGoodsSprite();

                itemContainer.onClick = delegate(GameObject o)
                {
                    // Equipment gets a sell button inside the equipment tip, and other goods get
                    // one inside the goods tip. Both close the tip and open the sell view with On
                    // and a price of 0.
                    if (GoodsConst.IsEquip(pGoods.goodsId))
                    {
                        Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("SubSellView_200"),
                            delegate(GameObject go)
                            {
                                Singleton<EquiptTipsView>.Instance.CloseView();
                                Singleton<AuctionSellView>.Instance.Open(pGoods.goodsId, pGoods.id, AuctionMode.Opr.On, 0);
                            });
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, o);
                    }
                    else
                    {
                        Singleton<GoodsTipsView>.Instance.openViewByGoodsId(pGoods.goodsId, PopupRule.B_ManualRule, 0, 0,
                            delegate(GameObject go2)
                            {
                                Singleton<GoodsTipsView>.Instance.CloseView();
                                Singleton<AuctionSellView>.Instance.Open(pGoods.goodsId, pGoods.id, AuctionMode.Opr.On, 0);
                            },LanguageManager.GetWord("SubSellView_300"));
                    }
                };
                // Remaining lock time, computed as 1296000 minus the current server timestamp plus
                // the item's auctionTime. Example: auctionTime 1000 at timestamp 1297000 gives 0,
                // so the item is not locked.
                int lastMilliseconds = (int)(1296000L -
                    ServerTime.Instance.Timestamp + pGoods.auctionTime);

                // While the value is positive the item gets a clickable mask and a gray icon.
                if (lastMilliseconds > 0)
                {
                    goMark.SetActive(true);
                    goMark.GetComponent<UIWidgetContainer>().onClick = delegate(GameObject o)
                    {
                        uint expirethis = o.transform.parent.GetComponent<ItemContainer>().GoodsInfo.auctionTime;
                        // Computed again at click time, so the message shows the current remaining
                        // time and not the time at refresh.
                        int timeDuring = (int)(1296000L -
                            ServerTime.Instance.Timestamp + pGoods.auctionTime);
                        MessageManager.Show(LanguageManager.GetWord("SubSellView_400") + TimeUtil.GetTimeDdHhmmss(timeDuring) +
                            LanguageManager.GetWord("SubSellView_500"), MessageManager.ShowType.NORMAL);
                    };
                    NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON).IsGray = true;
                }
                else
                {
                    goMark.SetActive(false);
                    NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON).IsGray = false;
                }
            }
        }
    }
}
