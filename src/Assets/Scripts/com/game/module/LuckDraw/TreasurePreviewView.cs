/*
 * Shows a read-only preview of the items a treasure draw can give, filtered by currency and by the
 * player's job. All SysTreasurePreview rows are read from BaseDataMgr once, when the view is
 * created. The diamond and gold toggles each call updateItems when they become selected, which
 * filters those rows through getDatas and fills the grid. Rows are reused across switches: the
 * first grid child serves as a template, missing rows are cloned from it, and surplus ones are
 * hidden.
 */
namespace Assets.Scripts.com.game.module.LuckDraw
{
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.utils;
    using global::com.game.vo;
    using Com.Game.Module.LuckDraw;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TreasurePreviewView : BaseView<TreasurePreviewView>
    {
        /// <summary>
        /// Loaded once per view instance; getDatas filters this list and never changes it.
        /// </summary>
        private readonly List<SysTreasurePreview> datas = BaseDataMgr.instance.GetDataListByType<SysTreasurePreview>();
        private TreasurePreviewView.moneyType curMoneyType = TreasurePreviewView.moneyType.diamond;
        private UIGrid grid;
        private GameObject item;
        private UIScrollView scrollView;

        public override bool isDestroy =>
            true;

        public override ViewLayer layerType =>
            ViewLayer.TopLayer;

        public override string url =>
            "UI/LuckDraw/TreasurePreviewView.assetbundle";

        private List<SysTreasurePreview> getDatas(TreasurePreviewView.moneyType mType)
        {
            List<SysTreasurePreview> previews = new List<SysTreasurePreview>();
            // The enum values 1 and 2 are matched against each row's type byte.
            byte typeValue = (byte) mType;
            for (int i = 0; i < this.datas.Count; i++)
            {
                SysTreasurePreview item = this.datas[i];
                // Example: for diamond, only rows with type 1 whose subtype equals
                // MeVo.instance.job are kept.
                if ((item.type == typeValue) && (item.subtype == MeVo.instance.job))
                {
                    previews.Add(item);
                }
            }
            return previews;
        }

        protected override void Init()
        {
            this.grid = base.FindInChild<UIGrid>("items");
            this.scrollView = base.FindInChild<UIScrollView>("items");
            this.item = base.FindChild("items/0");
            // The template's icon gets its ItemContainer here, before any clone is made from the
            // template.
            this.item.FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            base.FindInChild<Button>("btnClose").onClick = delegate (GameObject o) {
                this.CloseView();
                Singleton<LuckDrawView>.Instance.gameObject.SetActive(true);
            };
            base.FindInChild<UIToggle>("toggleMoney/diamond").onStateChange = delegate (bool o) {
                // onStateChange also fires when a toggle turns off; only the newly selected toggle
                // rebuilds the list.
                if (o)
                {
                    this.updateItems(TreasurePreviewView.moneyType.diamond);
                }
            };
            base.FindInChild<UIToggle>("toggleMoney/gold").onStateChange = delegate (bool o) {
                if (o)
                {
                    this.updateItems(TreasurePreviewView.moneyType.gold);
                }
            };
        }

        private void setInfo(GameObject go, SysTreasurePreview vo)
        {
            go.SetActive(true);
            ItemContainer icon = go.FindInChild<ItemContainer>("icon");
            uint id = vo.id;
            icon.setGoods(id, 0, true);
            // Preview rows always show a count of 1.
            icon.setItemCount(1L, true, false);
            icon.updateGoodsSprite();
            string name;
            string nameColor;
            GoodsConst.GetNameColor(id, out name, out nameColor);
            go.FindInChild<UILabel>("name").text = ColorUtils.GetColorText(nameColor, name);
        }

        private void updateItems(TreasurePreviewView.moneyType mType)
        {
            this.curMoneyType = mType;
            List<SysTreasurePreview> datas = this.getDatas(mType);
            int count = datas.Count;
            int childCount = this.grid.transform.childCount;
            // Uses the same reuse scheme as the exchange view. Passes run to the larger of rows
            // and entries, cloning missing rows and hiding surplus ones. Example: 4 rows and 2
            // matching entries refill rows "0" and "1" and hide "2" and "3".
            int rowCount = (count > childCount) ? count : childCount;
            GameObject row = this.item;
            GameObject gridObject = this.grid.gameObject;
            for (int i = 0; i < rowCount; i++)
            {
                if ((i + 1) > childCount)
                {
                    if (i != 0)
                    {
                        row = NGUITools.AddChild(gridObject, this.item);
                    }
                    // New rows are named by index so later rebuilds can find them with FindChild;
                    // existing rows already carry their index names.
                    row.name = i.ToString();
                    this.setInfo(row, datas[i]);
                }
                else if ((i + 1) > count)
                {
                    gridObject.FindChild(i.ToString()).SetActive(false);
                }
                else
                {
                    this.setInfo(gridObject.FindChild(i.ToString()), datas[i]);
                }
            }
            this.grid.Reposition();
            // Scrolls back to the start, so switching currency does not leave the view offset from
            // the previous list.
            this.scrollView.ResetPosition();
        }

        private enum moneyType : byte
        {
            diamond = 1,
            gold = 2
        }
    }
}
