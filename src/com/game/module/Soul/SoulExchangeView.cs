/*
 * Shows the soul exchange shop, where souls are bought with soul chips: one tab per exchange type,
 * six entries per page. Init wires the buttons and tabs and loads every SysSoulExchange row once
 * into listSource. Selecting a tab filters that list into list, resets to page 1 and redraws.
 * Paging slices list into the grid, reusing the grid's children as item cells. Clicking a cell
 * checks the chip balance and, after confirmation, sends the exchange request. SoulMode's
 * chip-change event (UPDATE_9) refreshes the balance label.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Soul
{
    public class SoulExchangeView : BaseView<SoulExchangeView>
    {
        private UIGrid grid;
        private int curPage = 1;
        private int totalPage = 1;
        private UILabel txtCount;
        private UILabel txtPage;
        private Button btnPrevPage;
        private Button btnNextPage;
        /// <summary>
        /// Cells per page, used both for totalPage and for the slice taken in updatePage.
        /// </summary>
        private const int OnePageCount = 6;
        private uint curType;

        /// <summary>
        /// Every exchange row, loaded once in Init; list holds only the rows of the current tab.
        /// </summary>
        private List<SysSoulExchange> listSource;
        private List<SysSoulExchange> list;

        public override string url
        {
            get { return "UI/Soul/SoulExchangeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };

            txtCount = FindInChild<UILabel>("count");
            txtPage = FindInChild<UILabel>("page/page");
            btnPrevPage = FindInChild<Button>("page/btnLeft");
            btnNextPage = FindInChild<Button>("page/btnRight");
            btnPrevPage.onClick    = onPrevPageClick;
            btnNextPage.onClick    = onNextPageClick;

            grid = FindInChild<UIGrid>("right/ScrollView/grid");

            var toggle = FindChild("tab/Grid");
            // Tabs are looked up by the names "1", "2", and so on, so each tab object must be
            // named after its exchange type number. Only the first tab starts active, and its
            // activation runs onTogChange to fill the first page.
            for (int i = 0; i < toggle.transform.childCount; i++)
            {
                var tab         = toggle.transform.Find((i + 1).ToString()).GetComponent<UIToggle>();
                tab.onStateChange = onTogChange;
                tab.startsActive     = i == 0;

            }
            listSource = (BaseDataMgr.instance.GetDataListByType<SysSoulExchange>());

        }

        protected override void HandleAfterOpenView()
        {

            updateBreakSoulCount();
        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void RegisterUpdateHandler()
        {
            SoulMode.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            SoulMode.Instance.dataUpdated -= ModeUpdate;
        }

        private void ModeUpdate(object sender, int code)
        {
            // Only the chip-count event from SoulMode is handled; all other SoulMode updates are
            // ignored.
            if (sender == SoulMode.Instance && code == SoulMode.Instance.UPDATE_9)
            {
                updateBreakSoulCount();
            }
        }

        private void updateBreakSoulCount()
        {
            txtCount.text = ColorUtils.SetTextColor(LanguageManager.GetWord("SoulExchangeView_100"), SoulMode.Instance.SoulChip.ToString());
        }

        private void onTogChange(bool state)
        {
            // Toggles also report being switched off; only the newly active tab rebuilds the list.
            if (!state)
            {
                return;
            }

            // The active tab's object name is the exchange type, for example tab "2" shows the
            // rows whose type is 2.
            curType = uint.Parse(UIToggle.current.gameObject.name);

            list = listSource.Where(i => i.type == curType).Select(i => i).ToList();
            curPage = 1;
            // For example, 14 rows give ceil(14 / 6) = 3 pages.
            totalPage = Mathf.CeilToInt(list.Count * 1f / OnePageCount);
            updatePage();
        }

        private void updatePage()
        {
            txtPage.text = string.Format("{0}/{1}", curPage, totalPage);
            var startPos = (curPage - 1) * OnePageCount;
            // The last page may be short: with 14 rows, page 3 starts at 12, and 12 + 6 exceeds
            // 14, so only 2 rows are taken.
            var length   = startPos + OnePageCount > list.Count ? list.Count - startPos : OnePageCount;

            updateSoulList(grid.transform, list.GetRange(startPos, length));
        }

        private void updateSoulList(Transform parent, List<SysSoulExchange> data)
        {
            // All cells are hidden first, so cells left over from a longer page stay hidden.
            for (var i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).gameObject.SetActive(false);
            }
            Transform     mpe          = null;
            // The grid's first child serves as the template for new cells, so the grid must hold
            // at least one child.
            Transform     sourceParent = parent.transform.GetChild(0);


            for (var i = 0; i < data.Count; i++)
            {
                if (i < parent.transform.childCount)
                {
                    mpe = parent.transform.GetChild(i);
                }
                else
                {
                    // Cells are cloned from the template only when the page has more rows than the
                    // grid has children, and the template's scale is copied onto each clone.
                    mpe       = NGUITools.AddChild(parent.gameObject, sourceParent.gameObject).transform;
                    mpe.localScale = sourceParent.localScale;
                }
                mpe.gameObject.SetActive(true);
                // The handler is set again on every refresh, so reused and new cells behave the
                // same.
                mpe.GetComponent<Button>().onClick = onGirdItemClick;
                setGridItemInfo(mpe.gameObject, data[i]);
            }
            grid.Reposition();
        }

        private void setGridItemInfo(GameObject go, SysSoulExchange data)
        {
            // The exchange id becomes the cell's name so that onGirdItemClick can read it back.
            go.name = data.id+"";

            UILabel txtName  = NGUITools.FindInChild<UILabel>(go, "name");
            UILabel txtProty = NGUITools.FindInChild<UILabel>(go, "attr");
            UILabel txtPrice = NGUITools.FindInChild<UILabel>(go, "price");

            // The exchange id is also used as the SysSoul id.
            SysSoul sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(data.id);

            txtName.text  = ColorUtils.GetEquipColor((int)sysSoul.color, sysSoul.name);
            // The price is drawn in normal color when the current chip count covers it, otherwise
            // in red.
            txtPrice.text = string.Format(ColorConst.Color2Text(LanguageManager.GetWord("SoulExchangeView_200")), SoulMode.Instance.SoulChip >= data.material ? ColorConst.Color1Text(data.material + "") : ColorConst.RedText(data.material + ""));
            // Experience-type souls list the experience they give when swallowed instead of
            // attributes.
            if (sysSoul.type==SoulMode.SoulExpType)
            {
                txtProty.text = string.Format("[8f602f]" + LanguageManager.GetWord("SoulExpTipsView_100"), sysSoul.swallow_exp);
            }
            else
            {
                Dictionary<PropertyConst,int> d =  new Dictionary<PropertyConst, int>();
                int pre = 0;
                // Attributes are shown at level 1, which is what an exchanged soul starts at.
                SoulMode.Instance.GetSoulAttrDic(sysSoul , 1, ref d,ref pre);
                string attrText = string.Empty;
                foreach (var kv in d)
                {
                    if (!string.IsNullOrEmpty(attrText))
                    {
                        attrText += "\n";
                    }
                    string valueText = string.Empty;
                    // When pre is 1 or 2 the value is read as hundredths of a percent: 250 shows
                    // as "2.5%".
                    if (pre == 1|| pre == 2)
                    {
                        valueText = (kv.Value / 100.0f).ToString("0.##") + "%";
                    }
                    else
                    {
                        valueText = kv.Value.ToString();
                    }
                    attrText += VoUtils.RoleAttrFormat1((int)kv.Key, valueText);
                }
                txtProty.text = attrText;
            }
            GameObject iconGo = NGUITools.FindChild(go, "1");
            SoulItemBase item = NGUITools.AddMissingComponent<SoulItemBase>(iconGo);
            // The icon gets a level-1 soul built only for display.
            item.Init(iconGo, SoulMode.Instance.BuildPSoul(sysSoul));
        }

        private void onGirdItemClick(GameObject go)
        {
            uint id = uint.Parse(go.name);
            SysSoulExchange sysSoulExchange = BaseDataMgr.instance.GetDataById<SysSoulExchange>(id);
            SysSoul sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(id);
            // The balance is checked here, before the confirmation dialog, so the request is only
            // sent when the player can pay.
            if (sysSoulExchange.material > SoulMode.Instance.SoulChip)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulExchangeView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            var msg = string.Format(LanguageManager.GetWord("SoulExchangeView_400"), sysSoulExchange.material, ColorUtils.GetEquipColor((int)sysSoul.color, sysSoul.name));
            // The request is sent only if the player confirms. The chip label updates later,
            // through the UPDATE_9 event.
            ConfirmMgr.Instance.ShowOkCancelAlert(msg, "OK_CANCEL", () => { SoulControl.Instance.request7(id); }, NGUIText.Alignment.Automatic);
        }

        private void onPrevPageClick(GameObject go)
        {
            if (curPage > 1)
            {
                curPage--;
                updatePage();
            }
        }

        private void onNextPageClick(GameObject go)
        {
            if (curPage < totalPage)
            {
                curPage++;
                updatePage();
            }
        }
    }
}
