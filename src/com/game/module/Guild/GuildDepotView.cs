/*
 * Runs the guild depot auction screen. A grid of 150 cells on the left holds the depot items from
 * GuildMode. A right panel shows the selected item's name, description, bid count and base price,
 * the player's devotion and a bid input. Opening resets batch mode and calls ShowDepotItem, which
 * requests the depot and waits when GuildMode has none, and otherwise rebuilds every cell through
 * ItemAsynCreater. itemDic maps each item id to its cell as cells finish creating, and selectId
 * picks what the right panel shows; GuildMode events then rebuild the grid, mark a bid, update
 * devotion or clear a deleted item.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildDepotView : com.game.module.test.BaseView<GuildDepotView>
    {
        public Button btnClose;

        private UILabel labName;
        private UILabel labTip;
        private UILabel labNum;
        private UILabel labBaseValue;
        private UIInput inpBidValue;
        private UILabel labHave;

        private Button btnBid;
        private Button btnBatchDel;

        private UIWidgetContainer btnHelp;

        /// <summary>
        /// Builds cells from itemTemplete under the grid and keeps them in its itemList;
        /// ShowDepotItem destroys and rebuilds them.
        /// </summary>
        public ItemAsynCreater itemCreater;

        public GameObject itemTemplete;

        private UIScrollView scrollView;

        /// <summary>
        /// Id of the selected depot item, where 0 means none. It is not reset on rebuild, so a
        /// reshown depot keeps the same selection while that id exists.
        /// </summary>
        private uint selectId;

        /// <summary>
        /// Maps item id to cell, only for cells that hold an item; entries are added as cells
        /// finish creating.
        /// </summary>
        public Dictionary<uint, GuildDepotItem> itemDic = new Dictionary<uint, GuildDepotItem>();

        private GameObject noneObj;

        /// <summary>
        /// Set by the batch delete toggle and reset to false on open.
        /// </summary>
        public bool IsBatchMode;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Guild/GuildDepotView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                return 132;
            }
        }

        public GuildDepotView()
        {
        }
        protected override void Init()
        {
            this.itemDic = new Dictionary<uint, GuildDepotItem>();
            this.labName = base.FindInChild<UILabel>("right/name");
            this.labTip = base.FindInChild<UILabel>("right/tip");
            this.labNum = base.FindInChild<UILabel>("right/bidnum");
            this.labBaseValue = base.FindInChild<UILabel>("right/baseprice/value");
            this.inpBidValue = base.FindInChild<UIInput>("right/bidprice");
            this.labHave = base.FindInChild<UILabel>("right/havemoney/value");
            // All three money icons share one sprite from the CommonIcon atlas.
            base.FindInChild<UISprite>("right/baseprice/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            base.FindInChild<UISprite>("right/baseprice/icon").spriteName = 900013u.ToString();
            base.FindInChild<UISprite>("right/bidprice/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            base.FindInChild<UISprite>("right/bidprice/icon").spriteName = 900013u.ToString();
            base.FindInChild<UISprite>("right/havemoney/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            base.FindInChild<UISprite>("right/havemoney/icon").spriteName = 900013u.ToString();
            this.btnBid = base.FindInChild<Button>("right/btn_bid");
            this.btnBid.onClick = new UIWidgetContainer.VoidDelegate(this.BidOnClick);
            // The edit hint on the bid input stays hidden until a selected item can still be bid
            // on.
            NGUITools.FindChild(this.inpBidValue.gameObject, "edit").SetActive(false);
            this.btnBatchDel = base.FindInChild<Button>("right/btn_batch_del");
            this.btnBatchDel.onClick = new UIWidgetContainer.VoidDelegate(this.BatchDelOnClick);
            this.btnHelp = base.FindInChild<UIWidgetContainer>("right/help");
            this.btnHelp.onClick = delegate (GameObject obj)
            {
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildDepotView_BidHelp"), PopupRule.AboutFrom_BOTTOM, this.btnHelp.transform.position.x, this.btnHelp.transform.position.y);
            };
            this.btnClose = base.FindInChild<Button>("btn_close");
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
            // The template cell is hidden and handed to the creator as the template for every
            // cell.
            this.itemTemplete = base.FindChild("left/content/grid/item");
            this.itemTemplete.SetActive(false);
            GameObject gridObj = base.FindChild("left/content/grid");
            this.itemCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(gridObj);
            this.itemCreater.parent = gridObj;
            this.itemCreater.itemTemplete = this.itemTemplete;
            this.scrollView = base.FindInChild<UIScrollView>("left/content");
            gridObj.GetComponent<UIGrid>().onReposition = new UIGrid.OnReposition(this.scrollView.ResetPosition);
            this.noneObj = base.FindChild("none");
            this.noneObj.SetActive(false);
        }

        private void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        private void BidValueChange()
        {
            // Keeps a bid within what the player holds: a non-numeric bid resets to the base
            // price, and a bid of 800 with 500 held becomes 500. Both labels must hold numbers,
            // since uint.Parse throws otherwise.
            uint basePrice = uint.Parse(this.labBaseValue.text);
            uint devotionHeld = uint.Parse(this.labHave.text);
            uint bid;
            if (!uint.TryParse(this.inpBidValue.value, out bid))
            {
                this.inpBidValue.value = this.labBaseValue.text;
                return;
            }
            if (bid > devotionHeld)
            {
                this.inpBidValue.value = this.labHave.text;
            }
        }

        private void BidOnClick(GameObject go)
        {
            // Does nothing while no existing item is selected.
            if (this.itemDic.ContainsKey(this.selectId))
            {
                PCustomDataType.PGuildItem pItem = this.itemDic[this.selectId].pItem;
                // An empty or non-numeric bid is not sent: the input falls back to the base price,
                // as in BidValueChange, before the waiting view opens.
                uint bid;
                if (!uint.TryParse(this.inpBidValue.value, out bid))
                {
                    this.inpBidValue.value = this.labBaseValue.text;
                    return;
                }
                // The waiting view is opened with btnBid passed to it, and then the auction
                // request goes out with the selected item's id and the bid.
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[]
                {
                    this.btnBid
                });
                Singleton<GuildMode>.Instance.DepotAuctionItem(pItem.id, bid);
            }
        }

        private void BatchDelOnClick(GameObject go)
        {
            // The mode is read from the button's own label: only the GuildDepotView_100 text turns
            // batch mode on, and any other text turns it off. Every cell then gets ShowDelTag.
            if (this.btnBatchDel.label.text == LanguageManager.GetWord("GuildDepotView_100"))
            {
                this.IsBatchMode = true;
                this.btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_200");
            }
            else
            {
                this.IsBatchMode = false;
                this.btnBatchDel.label.text = LanguageManager.GetWord("GuildDepotView_300");
            }
            foreach (GuildDepotItem depotItem in this.itemDic.Values)
            {
                depotItem.ShowDelTag();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same method.
            Singleton<GuildMode>.Instance.dataUpdated += new com.game.module.test.DataUpateHandler(this.UpdateDepotInfoHander);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= new com.game.module.test.DataUpateHandler(this.UpdateDepotInfoHander);
        }

        private void UpdateDepotInfoHander(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_ITEM)
            {
                this.ShowDepotItem();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_AUCTION)
            {
                // Assumes DepotAuctionId has a cell in itemDic, since the indexer throws
                // otherwise. The price is read back from the bid input, so the input must still
                // hold the bid that was sent; the bid count is raised locally by one.
                GuildDepotItem guildDepotItem = this.itemDic[Singleton<GuildMode>.Instance.DepotAuctionId];
                guildDepotItem.SetMark();
                guildDepotItem.pItem.auctionPrice = uint.Parse(this.inpBidValue.value);
                guildDepotItem.pItem.auctionNum += 1;
                // If this item is the selected one, its nonzero price now makes SetSelectItem
                // disable the bid button.
                this.SetSelectItem();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)
            {
                this.labHave.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)
            {
                GuildDepotItem deletedItem;
                // An id missing from itemDic leaves TryGetValue with null, so nothing happens.
                this.itemDic.TryGetValue(Singleton<GuildMode>.Instance.DelDepotItemId, out deletedItem);
                if (deletedItem != null)
                {
                    // A deleted item's cell is cleared and leaves itemDic, which holds only cells with an item.
                    deletedItem.SetInfo(null);
                    this.itemDic.Remove(Singleton<GuildMode>.Instance.DelDepotItemId);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.IsBatchMode = false;
            // The batch delete button is shown only when checkDepotRight returns true.
            this.btnBatchDel.SetActive(Singleton<GuildMode>.Instance.checkDepotRight());
            this.ShowDepotItem();
        }

        private void ShowDepotItem()
        {
            // The right panel is blanked first, so it stays empty while depot data is requested.
            this.labName.text = string.Empty;
            this.labTip.text = string.Empty;
            this.labNum.text = string.Empty;
            this.labBaseValue.text = "0";
            this.inpBidValue.value = "0";
            this.labHave.text = Singleton<GuildMode>.Instance.Devotion.ToString();
            List<PCustomDataType.PGuildItem> depotItems = Singleton<GuildMode>.Instance.DepotItems;
            if (depotItems == null)
            {
                Singleton<GuildMode>.Instance.GetDepotInfo();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                return;
            }
            // A depot shown again replaces the cells of the last showing and their entries.
            this.itemDic.Clear();
            foreach (GameObject cell in this.itemCreater.itemList)
            {
                UnityEngine.Object.Destroy(cell);
            }
            this.itemCreater.itemList.Clear();
            // There are always 150 cells, and cells past the item count get null and stay empty.
            // With 20 items, cells 0 to 19 hold items; cells 0 to 14 are added with Add and cells
            // 15 to 149 with AddAsyn.
            for (int i = 0; i < 150; i++)
            {
                PCustomDataType.PGuildItem data = null;
                if (i < depotItems.Count)
                {
                    data = depotItems[i];
                }
                if (i < 15)
                {
                    this.itemCreater.Add<GuildDepotItem>(new Action<GuildDepotItem, object>(this.OnItemCreateComplete), data);
                }
                else
                {
                    this.itemCreater.AddAsyn<GuildDepotItem>(new Action<GuildDepotItem, object>(this.OnItemCreateComplete), data);
                }
            }
            // The first item is selected only when nothing is selected. An old selectId that no
            // longer exists is kept, and SetSelectItem then shows nothing.
            if (this.selectId == 0u && depotItems.Count > 0)
            {
                this.selectId =depotItems[0].id;
            }
            // If the selected item's cell has not been created yet, this returns without filling
            // the panel.
            this.SetSelectItem();
        }

        private void OnItemCreateComplete(GuildDepotItem item, object data)
        {
            PCustomDataType.PGuildItem pGuildItem = data as PCustomDataType.PGuildItem;
            // Empty cells still get null so they show as empty; only cells with an item get a
            // dictionary entry and a click handler. Dictionary.Add throws on a repeated id, so ids
            // in DepotItems must be unique.
            item.SetInfo(pGuildItem);
            if (pGuildItem != null)
            {
                this.itemDic.Add(pGuildItem.id, item);
                item.OnClickHandler = new Action<GuildDepotItem>(this.ShowSelectItem);
            }
            // Repositions after every created cell, so the grid stays laid out while the remaining
            // cells are still arriving.
            this.itemCreater.Reposition();
        }

        private void ShowSelectItem(GuildDepotItem cell)
        {
            this.selectId = cell.pItem.id;
            this.SetSelectItem();
        }

        private void SetSelectItem()
        {
            if (this.selectId == 0u || !this.itemDic.ContainsKey(this.selectId))
            {
                return;
            }
            PCustomDataType.PGuildItem pGuildItem = this.itemDic[this.selectId].pItem;
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(pGuildItem.goodsId);
            UnityEngine.Debug.LogWarning("haha:" + dataById.color);
            // color is 1-based, so color 1 uses ColorStrings[0]; the trailing [-] ends NGUI's
            // colour tag after the name.
            string nameFormat = ColorUtils.ColorStrings[(int)dataById.color - 1] + "{0}[-]";
            this.labName.text = string.Format(nameFormat, dataById.name);
            this.labTip.text = dataById.desc;
            this.labNum.text = string.Format(LanguageManager.GetWord("GuildDepotView_400"), pGuildItem.auctionNum);
            this.labBaseValue.text = dataById.min_price.ToString();
            // The input shows the recorded auctionPrice, which is 0 when no bid is recorded.
            this.inpBidValue.value = pGuildItem.auctionPrice.ToString();
            // A nonzero auctionPrice means a bid is already recorded: the button shows
            // GuildDepotView_500 and is disabled, and the edit hint hides. Otherwise the button
            // shows GuildDepotView_600 and bidding is open.
            if (pGuildItem.auctionPrice > 0u)
            {
                this.btnBid.label.text = LanguageManager.GetWord("GuildDepotView_500");
                this.btnBid.isEnabled = false;
                NGUITools.FindChild(this.inpBidValue.gameObject, "edit").SetActive(false);
            }
            else
            {
                this.btnBid.label.text = LanguageManager.GetWord("GuildDepotView_600");
                this.btnBid.isEnabled = true;
                NGUITools.FindChild(this.inpBidValue.gameObject, "edit").SetActive(true);
            }
        }
    }

}
