/*
 * Shows the lucky-draw exchange shop as a grid with one row per entry in
 * LuckDrawMode.listExchangeInfo, plus the player's current draw score. Each row has an item icon,
 * a coloured name and a price. Opening the view asks LuckDrawMode for the shop list. The view then
 * follows LuckDrawMode's dataUpdated events: it rebuilds rows when the shop list arrives and
 * recolours prices when the score changes. Clicking a row reads its index back from the row's
 * GameObject name, asks for confirmation, then calls LuckDrawMode.exchange.
 */
namespace Assets.Scripts.com.game.module.LuckDraw
{
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.Public.Confirm;
    using global::com.game.utils;
    using Com.Game.Module.LuckDraw;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TreasureExchangeView : BaseView<TreasureExchangeView>
    {
        /// <summary>
        /// Cost labels in row order, refilled on every rebuild; updateScore pairs entry i with
        /// listExchangeInfo[i], so this order must match the list's.
        /// </summary>
        private List<UILabel> listLabelCost = new List<UILabel>();
        private UILabel labelMyScore;
        private UIGrid grid;
        private GameObject item;

        public override bool isDestroy =>
            true;

        public override ViewLayer layerType =>
            ViewLayer.TopLayer;

        public override string url =>
            "UI/LuckDraw/TreasureExchangeView.assetbundle";

        public override void CancelUpdateHandler()
        {
            // Mirrors RegisterUpdateHandler so the view stops receiving LuckDrawMode events once
            // it is closed.
            Singleton<LuckDrawMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        }

        public override void DataUpdated(object sender, int code)
        {
            // Events from any other sender are ignored, and any code other than the two below does
            // nothing.
            if (sender == Singleton<LuckDrawMode>.Instance)
            {
                if (code == Singleton<LuckDrawMode>.Instance.UPDATE_EXCHANGE_SHOP)
                {
                    this.updateItems();
                }
                else if (code == Singleton<LuckDrawMode>.Instance.UPDATE_CHOUJIANG_SCORE)
                {
                    this.updateScore();
                }
            }
        }

        protected override void Init()
        {
            // Closing returns to the draw screen by reactivating LuckDrawView's object.
            base.FindInChild<Button>("btnClose").onClick = delegate (GameObject o) {
                this.CloseView();
                Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
            };
            this.labelMyScore = base.FindInChild<UILabel>("myScore");
            this.grid = base.FindInChild<UIGrid>("items");
            base.FindInChild<UILabel>("items/0/label").text = LanguageManager.GetWord("TreasureExchangeView_100");
            // The first grid child is both row 0 and the template cloned for every further row.
            this.item = base.FindChild("items/0");
            this.item.FindChild("icon").AddMissingComponent<ItemContainer>();
        }

        protected override void HandleAfterOpenView()
        {
            // Rows are not built here but in updateItems, when LuckDrawMode reports
            // UPDATE_EXCHANGE_SHOP; the score is shown at once from what LuckDrawMode already
            // holds.
            Singleton<LuckDrawMode>.Instance.GetExchangeShopInfos();
            this.updateScore();
        }

        private void onExchange(GameObject go)
        {
            // setInfo names each row after its index, so a row named "2" maps to
            // listExchangeInfo[2]; a name above 255 would throw in the byte conversion.
            byte rowIndex = Convert.ToByte(go.name);
            PCustomDataType.PBetExchangeItem item = Singleton<LuckDrawMode>.Instance.listExchangeInfo[rowIndex];
            if (item != null)
            {
                string name;
                string color;
                GoodsConst.GetNameColor(item.goodsId, out name, out color);
                // The exchange request is sent only if the player confirms; the captured entry
                // supplies both its id and its goods id.
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TreasureExchangeView_200"), ColorUtils.GetColorText(color, name + " x" + item.num)), "Equip_Destory", delegate {
                    Singleton<LuckDrawMode>.Instance.exchange(item.id, item.goodsId);
                }, NGUIText.Alignment.Automatic);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LuckDrawMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
        }

        private void setInfo(GameObject go, PCustomDataType.PBetExchangeItem pBetExchangeItem, int index)
        {
            go.SetActive(true);
            go.name = index.ToString();
            // Assigned rather than added, so refilling a reused row does not stack click handlers.
            go.GetComponent<UIWidgetContainer>().onClick = new UIWidgetContainer.VoidDelegate(this.onExchange);
            ItemContainer icon = go.FindInChild<ItemContainer>("icon");
            uint goodsId = pBetExchangeItem.goodsId;
            icon.setGoods(goodsId, 0, true);
            icon.setItemCount(pBetExchangeItem.num, true, false);
            icon.updateGoodsSprite();
            icon.Id = pBetExchangeItem.id;
            string name;
            string nameColor;
            GoodsConst.GetNameColor(goodsId, out name, out nameColor);
            go.FindInChild<UILabel>("name").text = ColorUtils.GetColorText(nameColor, name + " x" + pBetExchangeItem.num);
            Color costColor;
            // Example: a price of 500 against a score of 300 shows red, while a price of 300 shows
            // green, since only a strictly higher price counts as unaffordable.
            if (pBetExchangeItem.price > Singleton<LuckDrawMode>.Instance.ChoujiangScore)
            {
                costColor = ColorConst.RED_COLOR;
            }
            else
            {
                costColor = ColorConst.GREEN_COLOR;
            }
            UILabel costLabel = go.FindInChild<UILabel>("cost");
            // Appended in call order, which updateItems keeps equal to the list index.
            this.listLabelCost.Add(costLabel);
            costLabel.text = pBetExchangeItem.price.ToString();
            costLabel.color = costColor;
        }

        private void updateItems()
        {
            List<PCustomDataType.PBetExchangeItem> listExchangeInfo = Singleton<LuckDrawMode>.Instance.listExchangeInfo;
            this.listLabelCost.Clear();
            GameObject gridObject = this.grid.gameObject;
            int childCount = this.grid.transform.childCount;
            int count = listExchangeInfo.Count;
            // Runs to the larger of existing rows and entries. Example: with only the template row
            // and 3 entries, pass 0 refills row "0" and passes 1 and 2 clone the template. If the
            // list later drops to 2, pass 2 hides row "2".
            int rowCount = (childCount > count) ? childCount : count;
            GameObject row = this.item;
            for (int i = 0; i < rowCount; i++)
            {
                if ((i + 1) > childCount)
                {
                    // Only when the grid has no children at all does row 0 use the template object
                    // itself instead of a clone.
                    if (i != 0)
                    {
                        row = NGUITools.AddChild(gridObject, this.item);
                    }
                    this.setInfo(row, listExchangeInfo[i], i);
                }
                else if ((i + 1) > count)
                {
                    // Surplus rows are hidden, not destroyed, so a later, longer list can reuse
                    // them.
                    gridObject.FindChild(i.ToString()).SetActive(false);
                }
                else
                {
                    this.setInfo(gridObject.FindChild(i.ToString()), listExchangeInfo[i], i);
                }
            }
            // Re-lays out the grid after rows were added, hidden or refilled.
            this.grid.Reposition();
        }

        private void updateScore()
        {
            List<PCustomDataType.PBetExchangeItem> listExchangeInfo = Singleton<LuckDrawMode>.Instance.listExchangeInfo;
            // The caption and the number are wrapped in fixed colour codes and joined into one
            // label text.
            this.labelMyScore.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("TreasureExchangeView_300")) + ColorUtils.GetColorText("[4e321e]", Singleton<LuckDrawMode>.Instance.ChoujiangScore.ToString());
            // Only labels built by the last updateItems are recoloured, so before the first
            // rebuild this updates just the score text.
            for (int i = 0; i < this.listLabelCost.Count; i++)
            {
                Color costColor;
                PCustomDataType.PBetExchangeItem item = listExchangeInfo[i];
                if (item.price > Singleton<LuckDrawMode>.Instance.ChoujiangScore)
                {
                    costColor = ColorConst.RED_COLOR;
                }
                else
                {
                    costColor = ColorConst.GREEN_COLOR;
                }
                this.listLabelCost[i].color = costColor;
            }
        }
    }
}
