/*
 * Wardrobe window with three sub-panels, huanhua, qianghua and coloration, chosen by the top
 * toggles, and three categories, god weapon, wing and fashion, chosen by the right toggles. Either
 * choice redraws the grid through ShowGrid, which lists owned items from ClosetMode.closetInfo
 * and, for huanhua and coloration, unowned table entries for the player's job. A click runs
 * through SelectEquip to SetCurSelectId, which moves the highlight and passes the id to the active
 * panel. subViewType and closetTogType hold the current choice; they are set before opening and
 * reset to huanhua and fashion on close.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Closet
{
    public class ClosetView : BaseView<ClosetView>
    {
        /// <summary>
        /// Current top tab; it decides which panel gets selections, how the grid is filled and
        /// which panelID the rules button shows.
        /// </summary>
        private ClosetSubViewType subViewType;
        /// <summary>
        /// Current right tab and the key into ClosetMode.closetInfo; public so it can be set before
        /// the view opens.
        /// </summary>
        public ClosetDataType closetTogType = ClosetDataType.fashion;
        private ClosetChangeView changePanel;
        private ClosetStrenView strenPanel;
        private ClosetColorView colorPanel;
        private UIToggle togHuanhua;
        private UIToggle togQianghua;
        private UIToggle togColoration;
        private UIToggle togWing;
        private UIToggle togFashion;
        private UIToggle togGodWeapon;
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject tipsHuanhua;
        private GameObject tipsQianghua;
        /// <summary>
        /// 防止按钮点击过快
        /// </summary>
        private float _btnClickLastTime = 0;
        /// <summary>
        /// Grid button whose highlight is on now; SelectEquip and SetCurSelectId switch it off
        /// before another takes its place.
        /// </summary>
        private Button curSelectBtn;

        public override string url
        {
            get
            {
                return "UI/Closet/ClosetView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }
        public override bool IsShowMoney { get { return true; } }
        public override bool isDestroy { get { return true; } }
        public override int panelID
        {
            get
            {
                // Rules window id per tab: huanhua 133, coloration 277, any other tab 134.
                if (subViewType == ClosetSubViewType.huanhua)
                    return 133;
                else if (subViewType == ClosetSubViewType.coloration)
                    return 277;
                else
                    return 134;
            }
        }

        public uint curSelectId
        {
            get;
            private set;
        }

        /// <summary>
        /// Remembered coloration selection, so ShowGrid highlights the same item again when the
        /// coloration list is redrawn.
        /// </summary>
        public uint curSelectDyeId
        {
            get;
            private set;
        }

        /// <summary>
        /// The tab is stored before base.OpenView so HandleAfterOpenView can turn on the matching
        /// toggle.
        /// </summary>
        public void OpenView(ClosetSubViewType type = ClosetSubViewType.huanhua)
        {
            subViewType = type;
            base.OpenView();
        }

        public override void Clear()
        {
            base.Clear();
        }

        protected override void Init()
        {
            FindInChild<Button>("1/panel/btn_close").onClick = (GameObject e) => { CloseView(); };
            FindInChild<Button>("1/panel/btn_rules").onClick = (go) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
            // The shared suit and property tip singletons are bound to this view's objects and
            // start hidden.
            Singleton<ClosetSuitView>.Instance.gameObject = FindChild("suitTips");
            Singleton<ClosetSuitView>.Instance.gameObject.SetActive(false);
            Singleton<ClosetPropertyTips>.Instance.gameObject = FindChild("propertyTips");
            Singleton<ClosetPropertyTips>.Instance.gameObject.SetActive(false);

            FindChild("1").SetActive(true);

            changePanel = new ClosetChangeView();
            changePanel.buildView(FindChild("1/panel/huanhua"));
            changePanel.Hide();
            strenPanel = new ClosetStrenView();
            strenPanel.buildView(FindChild("1/panel/qianghua"));
            strenPanel.Hide();
            colorPanel = new ClosetColorView();
            colorPanel.buildView(FindChild("1/panel/coloration"));
            colorPanel.Hide();

            scrollView = FindInChild<UIScrollView>("1/panel/right/body/ScrollView");
            grid = FindInChild<UIGrid>("1/panel/right/body/ScrollView/Grid");
            // The grid's child named "1" is the template cloned by setGridItem when the grid needs
            // more items than it has.
            gridItemTemplate = grid.transform.Find("1").gameObject;

            //上栏目
            togHuanhua = FindInChild<UIToggle>("1/panel/function/huanhua");
            togQianghua = FindInChild<UIToggle>("1/panel/function/qianghua");
            togColoration = FindInChild<UIToggle>("1/panel/function/coloration");
            // All three top toggles share OnSubViewChange, which tells them apart through
            // UIToggle.current.
            togHuanhua.onStateChange =
            togQianghua.onStateChange =
            togColoration.onStateChange = OnSubViewChange;
            tipsHuanhua = NGUITools.FindChild(togHuanhua.gameObject, "tips");
            tipsQianghua = NGUITools.FindChild(togQianghua.gameObject, "tips");
            tipsHuanhua.SetActive(false);
            tipsQianghua.SetActive(false);

            // Reuses the coloration rules id 277 as the open check for the coloration tab.
            togColoration.SetActive(GameConfig.isFuncOpen(277));

            //右侧栏目
            togGodWeapon = FindInChild<UIToggle>("1/panel/right/function/1");
            togWing = FindInChild<UIToggle>("1/panel/right/function/2");
            togFashion = FindInChild<UIToggle>("1/panel/right/function/3");
            togFashion.startsActive = true;
            // The god weapon tab is hidden from the start and never shown again here, though its
            // toggle stays wired.
            togGodWeapon.SetActive(false);

            togGodWeapon.onStateChange =
            togFashion.onStateChange =
            togWing.onStateChange = OnClosetTypeChange;
        }

        /// <summary>
        /// Stores the dye id before switching the tab, so the ShowGrid run by the tab change can
        /// highlight that item.
        /// </summary>
        public void openDye(uint id)
        {
            curSelectDyeId = id;
            togColoration.value = true;
        }

        public void setDyeModeVisible(bool visible)
        {
            if (visible)
            {
                colorPanel.ShowMode();
            }
            else
            {
                colorPanel.HideMode();
            }
        }

        /// <summary>
        /// Models are destroyed before the panels are hidden and cleared and before the base view
        /// is destroyed.
        /// </summary>
        public override void Destroy()
        {
            changePanel.destoryModel();
            changePanel.Hide();
            changePanel.Clear();
            strenPanel.Hide();
            strenPanel.Clear();
            colorPanel.destoryModel();
            colorPanel.Hide();
            colorPanel.Clear();
            base.Destroy();
        }

        protected override void HandleAfterOpenView()
        {
            if (subViewType == ClosetSubViewType.huanhua)
            {
                togHuanhua.startsActive = true;
                togHuanhua.value = true;
                togWing.SetActive(true);
            }
            else if (subViewType == ClosetSubViewType.coloration)
            {
                togColoration.startsActive = true;
                togColoration.value = true;
                // The coloration tab lists fashion only, so the wing toggle is hidden and turned
                // off.
                togWing.SetActive(false);
                togWing.value = false;
            }
            else
            {
                togQianghua.startsActive = true;
                togQianghua.value = true;
                togWing.SetActive(true);
            }

            // The category from before opening is restored after the tab, so the grid is drawn for
            // the kept category.
            if (closetTogType == ClosetDataType.fashion)
            {
                togFashion.startsActive = true;
                togFashion.value = true;
            }
            else if (closetTogType == ClosetDataType.wing)
            {
                togWing.startsActive = true;
                togWing.value = true;
            }
            else if (closetTogType == ClosetDataType.god)
            {
                togGodWeapon.startsActive = true;
                togGodWeapon.value = true;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            subViewType = ClosetSubViewType.huanhua;
            closetTogType = ClosetDataType.fashion;
            // Clearing dye sources on close means the coloration filter is rebuilt from later
            // ClosetMode data.
            Singleton<ClosetMode>.Instance.ClearDyeSource();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
        }

        private void ModeUpdate(object sender, int code)
        {
            if (sender == Singleton<ClosetMode>.Instance)
            {
                // Redraws in place without resetting the scroll, so a data refresh keeps the list
                // where the player left it.
                if (code == Singleton<ClosetMode>.Instance.UPDATE_1 || code == Singleton<ClosetMode>.Instance.UPDATE_2)
                {
                    ShowGrid(false);
                }
            }
        }

        private void OnSubViewChange(bool state)
        {
            // Each switch fires for the toggle turned off as well; only the one turned on is
            // handled.
            if (!state)
                return;
            if (UIToggle.current == togQianghua)
            {
                subViewType = ClosetSubViewType.qianghua;
                changePanel.Hide();
                colorPanel.Hide();
                strenPanel.Show();
                ShowGrid();
                // After redrawing, qianghua selects the first grid child; if that child is
                // inactive because the list is empty, SelectEquip passes id 0.
                GameObject go = grid.transform.GetChild(0).gameObject;
                SelectEquip(go);
                togWing.SetActive(true);
            }
            else if (UIToggle.current == togHuanhua)
            {
                subViewType = ClosetSubViewType.huanhua;
                changePanel.Show();
                strenPanel.Hide();
                colorPanel.Hide();
                ShowGrid();
                togWing.SetActive(true);
            }
            else if (UIToggle.current == togColoration)
            {
                subViewType = ClosetSubViewType.coloration;
                colorPanel.Show();
                changePanel.Hide();
                strenPanel.Hide();
                ShowGrid();
                // Coloration forces the fashion category, which redraws the grid again through
                // OnClosetTypeChange.
                togFashion.value = true;
                togWing.SetActive(false);
            }
        }

        private void OnClosetTypeChange(bool state)
        {
            if (!state)
                return;
            if (UIToggle.current == togWing)
            {
                closetTogType = ClosetDataType.wing;
            }
            else if (UIToggle.current == togGodWeapon)
            {
                closetTogType = ClosetDataType.god;
            }
            else if (UIToggle.current == togFashion)
            {
                closetTogType = ClosetDataType.fashion;
            }
            // Redraws with the scroll reset for the new category.
            ShowGrid();
        }

        private void ShowGrid(bool resetScrollView = true)
        {
            ClosetDataType closetTempTogType = closetTogType;
            // Owned items of the current category; in coloration only items ClosetMode marks as
            // dye sources stay in the list.
            List<PCustomDataType.PWardrobe> dataList = Singleton<ClosetMode>.Instance.closetInfo[closetTempTogType];
            if (subViewType == ClosetSubViewType.coloration)
            {
                dataList = dataList.FindAll(o => Singleton<ClosetMode>.Instance.isDyeSource(o.id));
            }
            int i = 0;
            i = 0;
            // Every existing child is hidden first, and setGridItem shows again only those it
            // fills, so leftovers from a longer list stay hidden.
            for (; i < grid.transform.childCount; ++i)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            i = 0;

            // Owned items fill indexes 0 to count−1 and pass their wardrobe data so status and
            // equip mark can be shown.
            for (i = 0; i < dataList.Count; ++i)
            {
                setGridItem(i, dataList[i].id, dataList[i]);
            }

            // Unowned entries are appended after the owned ones. For example, with 3 owned items
            // and 2 matching table rows not owned, those rows take indexes 3 and 4. qianghua shows
            // owned items only.
            if (subViewType == ClosetSubViewType.huanhua)
            {
                foreach (SysWardrobeVo data in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
                {
                    // A row is listed when it is for the player's job, its type equals the
                    // category's numeric value, it is not owned and it is not display-closed as
                    // fashion.
                    if (
                        data.job == MeVo.instance.job &&
                        data.type == (uint)closetTempTogType &&
                        dataList.Find(y => y.id == data.id) == null &&
                            GameConfig.IsDisplayClose(data.id, DisplayCloseType.Fashion) == false
                        )
                    {
                        setGridItem(i++, data.id);
                    }
                }
            }
            else if (subViewType == ClosetSubViewType.coloration)
            {
                // Same rule as huanhua, limited first to rows that are dye sources.
                foreach (SysWardrobeVo data in BaseDataMgr.instance.GetDicByType<SysWardrobeVo>().Values)
                {
                    if (!Singleton<ClosetMode>.Instance.isDyeSource(data.id))
                        continue;
                    if (
                        data.job == MeVo.instance.job &&
                        data.type == (uint)closetTempTogType &&
                        dataList.Find(y => y.id == data.id) == null &&
                            GameConfig.IsDisplayClose(data.id, DisplayCloseType.Fashion) == false
                        )
                    {
                        setGridItem(i++, data.id);
                    }
                }
            }
            // Reposition lays out only the active children, after all of them are set.
            grid.Reposition();
            if (resetScrollView)
                scrollView.ResetPosition();
        }

        /// <summary>
        /// data is null for an unowned item, and that choice drives the grey icon, the status text
        /// and the equip mark.
        /// </summary>
        private void setGridItem(int index, uint id, PCustomDataType.PWardrobe data = null)
        {
            GameObject itemObj;
            // Children are reused by index; a new clone of the template is made only when the
            // index reaches the child count.
            if (index < grid.transform.childCount)
            {
                itemObj = grid.transform.GetChild(index).gameObject;
            }
            else
            {
                itemObj = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
            }
            itemObj.SetActive(true);
            // The name holds the id, which SelectEquip later parses back.
            itemObj.name = id.ToString();
            SysWardrobeVo sysData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            UILabel status = NGUITools.FindInChild<UILabel>(itemObj, "status");
            Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(itemObj, "item"), id, ItemType.Wardrobe);
            NGUITools.FindChild(itemObj, "item/equiped").SetActive(data != null && data.isEquip);

            UISprite icon = NGUITools.FindInChild<UISprite>(itemObj, "item/icon");
            icon.IsGray = false;
            // Unowned items are greyed, with a green word when ClosetMode.CanActive allows it and
            // a red word when it does not.
            if (data == null)
            {
                icon.IsGray = true;
                if (Singleton<ClosetMode>.Instance.CanActive(id))
                {
                    status.text = string.Format("[279800]{0}[-]", LanguageManager.GetWord("ClosetView_3300"));
                }
                else
                {
                    status.text = string.Format("[ff0000]{0}[-]", LanguageManager.GetWord("ClosetView_3400"));
                }
            }
            else if (Singleton<ClosetMode>.Instance.IsOutDate(data))
            {
                // Owned but out of date: greyed with a red word.
                icon.IsGray = true;
                status.text = string.Format("[ff0000]{0}[-]", LanguageManager.GetWord("ClosetView_3500"));
            }
            else if (data.expire == 0)
            {
                // An expire of 0 shows a fixed word instead of a countdown.
                status.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("ClosetView_3600"));
            }
            else
            {
                // Remaining time is expire minus the server timestamp, e.g. expire 5000 at
                // timestamp 1400 gives 3600 seconds formatted as days, hours and minutes.
                status.text = string.Format("[8f602f]{0}[-]", TimeUtil.GetTimeDdHhmm((int)(data.expire - com.game.module.SystemData.ServerTime.Instance.Timestamp)));
            }

            Button btn = itemObj.GetComponent<Button>();
            btn.onClick = go =>
            {
                // Clicks less than 1.2 seconds after the last accepted one show a message and are
                // dropped; this one timestamp is shared by every grid item.
                if (Time.time - _btnClickLastTime < 1.2f)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetView_3601"));
                    return;
                }
                _btnClickLastTime = Time.time;
                SelectEquip(go);
            };
            // The remembered selection gets the highlight back on redraw; this only sets the
            // button and does not pass the id to the panel again.
            if ((curSelectId == id && subViewType == ClosetSubViewType.huanhua) || (curSelectDyeId == id && subViewType == ClosetSubViewType.coloration))
            {
                btn.highLight.SetActive(true);
                curSelectBtn = btn;
            }
            else
            {
                // When the preview model wears this wing or fashion, or for coloration this
                // fashion, the item is selected fully, which also updates the panel through
                // SetCurSelectId.
                if ((changePanel.RoleModel != null && subViewType == ClosetSubViewType.huanhua) && (id == changePanel.RoleModel.GetVo().WingId || id == changePanel.RoleModel.GetVo().fashionId))
                {
                    SelectEquip(itemObj);
                }
                else if ((colorPanel.RoleModel != null && subViewType == ClosetSubViewType.coloration) && id == colorPanel.RoleModel.GetVo().fashionId)
                {
                    SelectEquip(itemObj);
                }
                else
                {
                    // qianghua items only get a highlight by click or by the first-child selection
                    // in OnSubViewChange.
                    btn.highLight.SetActive(false);
                }
            }
        }

        private void SelectEquip(GameObject go)
        {
            if (curSelectBtn != null)
            {
                curSelectBtn.highLight.SetActive(false);
            }
            curSelectBtn = go.GetComponent<Button>();
            curSelectBtn.highLight.SetActive(true);
            // An inactive item gives id 0, so the panel gets an empty selection instead of a stale
            // name.
            SetCurSelectId(go.activeSelf ? uint.Parse(go.name) : 0);
        }

        public void SetCurSelectId(uint id, bool resetSelectBtn = false)
        {
            // With resetSelectBtn the highlight follows an id chosen from outside the grid, by
            // finding the active child named after it; if none matches, no item is highlighted.
            if (resetSelectBtn)
            {
                if (curSelectBtn != null)
                {
                    curSelectBtn.highLight.SetActive(false);
                }
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    GameObject itemObj = grid.transform.GetChild(i).gameObject;
                    if (itemObj.activeSelf && itemObj.name == id.ToString())
                    {
                        curSelectBtn = itemObj.GetComponent<Button>();
                        curSelectBtn.highLight.SetActive(true);
                    }
                }
            }

            // The id goes only to the panel of the current tab; coloration also remembers it as
            // the dye selection.
            curSelectId = id;
            if (subViewType == ClosetSubViewType.huanhua)
            {
                changePanel.OnWardrobeSelect(curSelectId);
            }
            else if (subViewType == ClosetSubViewType.coloration)
            {
                colorPanel.OnWardrobeSelect(curSelectId);
                curSelectDyeId = id;
            }
            else
            {
                strenPanel.OnWardrobeSelect(curSelectId);
            }
        }

        /// <summary>
        /// Expects children named "1" to "10" under parent, each with a "dark" child.
        /// </summary>
        public void SetStar(GameObject parent, byte star)
        {
            for (int i = 1; i <= 10; i++)
            {
                // dark is shown for every slot above star, e.g. star 3 leaves slots 1–3 lit and
                // 4–10 dark; star 10 or more leaves none dark.
                NGUITools.FindChild(parent, i + "/dark").SetActive(i > star);
            }
        }
    }
}
