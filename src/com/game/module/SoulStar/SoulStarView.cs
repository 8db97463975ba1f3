/*
 * Runs a tabbed window where star souls (goods) are placed on an equipment's grid of nine tiles
 * and then embedded, refined, strengthened, enchanted or carved. Five toggles each show one sub
 * view, and the chosen tab is stored in winType, which then steers how the paged twelve-slot goods
 * list is filled, what a click on a slot does and how data events from SoulStarMode are applied.
 * Soul_Button pieces for the equipment or the selected goods are drawn over the tiles, taken from
 * a per-level pool or cloned from five hidden templates. Pressing and dragging a piece on the
 * embed tab runs two coroutines and sends a move request on release. On the strengthen tab,
 * selected goods gather in strenMaterials, which is handed to the strengthen sub view after every
 * change.
 */
using System.Collections;
using com.game.module.test;
using System;
using Assets.Scripts.com.game.module.SoulStar;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using Assets.Scripts.com.game.module.Tips;

namespace com.game.module.SoulStar
{
    /// <summary>
    /// Window class built on BaseView; the property overrides below only return fixed settings that
    /// the base view reads.
    /// </summary>
    public class SoulStarView : BaseView<SoulStarView>
    {
        public override string url
        {
            get
            {
                // Asset bundle path that the base view loads this window's prefab from.
                return "UI/SoulStar/SoulStarView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 256;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tab toggles; OnSubViewChange maps ckb_1 to ckb_5 onto view1 to view5 and onto a winType
        /// value.
        /// </summary>
        private UIToggle ckb_1;
        private UIToggle ckb_2;
        private UIToggle ckb_3;
        private UIToggle ckb_4;
        private UIToggle ckb_5;
        private UIPanel panel1;
        private UIPanel panel2;
        private UIPanel panel3;
        private UIPanel panel4;
        private UIPanel panel5;

        /// <summary>
        /// Sub view currently shown; it is null until the first toggle turns on, and it is cast to
        /// ISoulStarSubView whenever it must be refreshed.
        /// </summary>
        private SimpleView subView;
        private SoulStarEmb view1;
        private SoulStarRefine view2;
        private SoulStarStren view3;
        private SoulStarFumo view4;
        private SoulStarCarve view5;

        /// <summary>
        /// One-based page of the goods list; updateList lowers it to the page count, and the page
        /// buttons wrap it around.
        /// </summary>
        private int curPage = 1;
        private UILabel pageLabel;
        private Button pageLeft;
        private Button pageRight;
        /// <summary>
        /// The twelve slot containers on the right; updateList creates them on its first run and
        /// reuses them for every page afterwards.
        /// </summary>
        List<ItemContainer> items = new List<ItemContainer>();

        /// <summary>
        /// Hidden template for each soul level, 1 to 5; addSoul clones the one that matches a level
        /// when the pool has no spare button.
        /// </summary>
        private GameObject soul1;
        private GameObject soul2;
        private GameObject soul3;
        private GameObject soul4;
        private GameObject soul5;

        /// <summary>
        /// soulPool holds hidden buttons waiting for reuse, and curSouls holds the buttons now
        /// shown; clearSouls moves every shown button back into the pool.
        /// </summary>
        List<Soul_Button> soulPool = new List<Soul_Button>();
        List<Soul_Button> curSouls = new List<Soul_Button>();

        /// <summary>
        /// Current tab; it decides how slots are drawn, what a click does and how data events are
        /// applied.
        /// </summary>
        public WindowType winType;
        private PCustomDataType.PGoods curSelectedGoods;
        /// <summary>
        /// Equipment slot whose souls are shown; it is set only by changeEquip and read by placing,
        /// moving and strengthening.
        /// </summary>
        private PCustomDataType.PEquipPos equipPos;

        /// <summary>
        /// Result of the last SoulStarStren.updateMaterials call; while it is true, no more
        /// materials can be added.
        /// </summary>
        private bool isStrenFull;
        private UILabel useTips;
        private float pressTime = 0.2f;
        /// <summary>
        /// Distance in screen pixels that the mouse must travel from the press point before a press
        /// becomes a drag.
        /// </summary>
        private float dragCheckDistance = 5f;

        /// <summary>
        /// Mouse position and the piece's local position captured at press time; UpdatePositon
        /// moves the piece relative to both.
        /// </summary>
        private Vector3 dragStarPoint;
        private Vector3 soulItemPoint;
        private GameObject soulItem;
        private bool isDrag;
        /// <summary>
        /// task runs UpdatePositon during a drag, and checkDragTask polls for the drag threshold;
        /// both are stopped before a new one starts and on close.
        /// </summary>
        private CoroutineTask task;
        /// <summary>
        /// Background tile sprites tile1 to tile9, stored at list indexes 0 to 8 and tinted during
        /// a drag.
        /// </summary>
        private List<UISprite> sprites;
        public ItemContainer curSelectItem;

        private GameObject goScreeningTips;
        private GameObject goScreeningItem;
        private UIGrid gridScreening;
        private bool isPopTip = true;
        /// <summary>
        /// Set true on every frame of a long press and false when tips open from that press; a
        /// strengthen-tab click selects only while it is true.
        /// </summary>
        private bool isshow = true;
        private bool isTipsActive;
        private CoroutineTask checkDragTask;
        /// <summary>
        /// Tile indexes where the pressed soul could be dropped, from flagTile(Soul_Button); passed
        /// to onDropItem on release.
        /// </summary>
        private List<int> dragTiles;
        /// <summary>
        /// Seconds of the current long press, restarted at each press and each time tips open.
        /// </summary>
        private float times;
        private GameObject showgo;
        /// <summary>
        /// Goods chosen as strengthen materials; ids are unique because addMaterial skips
        /// duplicates.
        /// </summary>
        private List<PCustomDataType.PGoods> strenMaterials = new List<PCustomDataType.PGoods>();

        /// <summary>
        /// Takes the first pooled button whose level matches and removes it from the pool so it
        /// cannot be handed out twice; it returns null when none match, and addSoul then clones a
        /// template.
        /// </summary>
        private Soul_Button getSoulByLevel(int level)
        {
            Soul_Button item = null;
            for (int i = 0; i < soulPool.Count; i++)
            {
                item = soulPool[i];
                if (item.getLevel() == level)
                {
                    soulPool.RemoveAt(i);
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Tear-down on close: clears mode and sub view state, stops both coroutines so none keeps
        /// moving a piece after close, and resets mode sorting with the flags of the tab that was
        /// open.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            Singleton<SoulStarMode>.Instance.clearEquipInfos();
            strenMaterials.Clear();
            view3.destroy();
            view1.Clear();
            view2.Clear();
            view3.Clear();
            view4.Clear();
            view5.Clear();
            stopTask();
            stopCheckTask();
            Singleton<SoulStarMode>.Instance.isOpenRefineView = false;
            Singleton<SoulStarMode>.Instance.resetSort(
                winType == WindowType.soulStarStren,
                winType == WindowType.soulStarFumo,
                winType == WindowType.soulStarCarve);
        }

        /// <summary>
        /// Looks up and wires every widget, builds the five sub views and hides them, clones the
        /// list slots, then resets the filter and fills the first page; no sub view is shown until
        /// a toggle fires OnSubViewChange.
        /// </summary>
        protected override void Init()
        {
            this.items.Clear();
            soulPool.Clear();
            curSouls.Clear();
            curSelectItem = null;
            // The filter popup starts hidden; its mask closes it on click, and the filter button
            // opens and rebuilds it.
            goScreeningTips = FindChild("rightList/screeningTips");
            gridScreening = FindInChild<UIGrid>("rightList/screeningTips/items");
            goScreeningItem = FindChild("rightList/screeningTips/items/0");
            goScreeningTips.SetActive(false);

            FindInChild<UIWidgetContainer>("rightList/screeningTips/mask").onClick = delegate(GameObject o)
            {
                goScreeningTips.SetActive(false);
            };

            ((UIWidgetContainer)FindInChild<Button>("rightList/btn_filterstar")).onClick = FilterStarOnClick;

            ((UIWidgetContainer)FindInChild<Button>("btn_close")).onClick = delegate(GameObject e)
            {
                CloseView();
            };

            ckb_1 = FindInChild<UIToggle>("left/ckb_1");
            ckb_2 = FindInChild<UIToggle>("left/ckb_2");
            ckb_3 = FindInChild<UIToggle>("left/ckb_3");
            ckb_4 = FindInChild<UIToggle>("left/ckb_4");
            ckb_5 = FindInChild<UIToggle>("left/ckb_5");

            // All five toggles share one handler, which uses UIToggle.current to tell which toggle
            // fired.
            ckb_1.onStateChange = ckb_2.onStateChange
                = ckb_3.onStateChange = ckb_4.onStateChange
                = ckb_5.onStateChange = OnSubViewChange;

            ((UIWidgetContainer) ckb_5).SetActive(GameConfig.isFuncOpen(283));


            view1 = new SoulStarEmb();
            view2 = new SoulStarRefine();
            view3 = new SoulStarStren();
            view4 = new SoulStarFumo();
            view5 = new SoulStarCarve();

            view1.buildView(FindChild("panel1"));
            view2.buildView(FindChild("panel2"));
            view3.buildView(FindChild("panel3"));
            view4.buildView(FindChild("panel4"));
            view5.buildView(FindChild("panel5"));

            // Only the embed and strengthen sub views get a reference back to this window.
            view1.parentView = view3.parentView = this;

            view1.Hide();
            view2.Hide();
            view3.Hide();
            view4.Hide();
            view5.Hide();

            pageLabel = FindInChild<UILabel>("rightList/page");
            useTips = FindInChild<UILabel>("rightList/label");


            pageLeft = FindInChild<Button>("rightList/btnLeft");
            pageRight = FindInChild<Button>("rightList/btnRight");
            ((UIWidgetContainer)pageLeft).onClick = ((UIWidgetContainer)pageRight).onClick = onClickPageButton;

            // Templates stay hidden; only the clones made by addSoul are shown.
            soul1 = FindChild("soul_1");
            soul2 = FindChild("soul_2");
            soul3 = FindChild("soul_3");
            soul4 = FindChild("soul_4");
            soul5 = FindChild("soul_5");
            soul1.SetActive(false);
            soul2.SetActive(false);
            soul3.SetActive(false);
            soul4.SetActive(false);
            soul5.SetActive(false);

            sprites = new List<UISprite>();
            for (int i = 1; i <= 9; i++)
            {
                sprites.Add(FindInChild<UISprite>("bg/tile" + i));
            }

            // The local named items is the slots' parent object, not the items field.
            GameObject item1 = FindChild("rightList/item1");
            GameObject items = item1.transform.parent.gameObject;
            // Clones item1 eleven times as item2 to item12 in three columns: column is i % 3 and
            // row is i / 3, so i = 4 gives x = 67 + 38 = 105 and y = -65 - 120 = -185; item1 keeps
            // its prefab position.
            for (int i = 1; i < 12; i++)
            {
                var slot = NGUITools.AddChild(items, item1);
                slot.name = "item" + (i + 1);
                float _x = (i % 3) * 67f + 38;
                float _y = 0f - (i / 3) * 65f - 120;

                slot.transform.localPosition = new Vector3(_x, _y, 0f);
                slot.transform.localScale = item1.transform.localScale;
            }

            // Filter 0 is set before the first fill so the list starts unfiltered by the popup's
            // choice.
            Singleton<SoulStarMode>.Instance.UpdateFilterType(0);
            updateList();
        }

        /// <summary>
        /// Steps curPage left or right with wrap-around: with 3 pages, right from 3 gives 4 and
        /// then 1, and left from 1 gives 0 and then 3. With a single page the page stays 1, so
        /// nothing is redrawn.
        /// </summary>
        private void onClickPageButton(GameObject go)
        {
            Singleton<SoulStarMode>.Instance.resetSort(
                winType == WindowType.soulStarStren,
                winType == WindowType.soulStarFumo,
                winType == WindowType.soulStarCarve);
            // Enchant and carve tabs page through their own list, selected by the flag; other tabs
            // use the general list.
            int pageMax = 1;
            if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                pageMax = Singleton<SoulStarMode>.Instance.getFumoMaxPage(winType == WindowType.soulStarFumo);
            }
            else
            {
                pageMax = Singleton<SoulStarMode>.Instance.getMaxPage();
            }
            int page = curPage;
            if (go == pageLeft.gameObject)
            {
                page--;
            }
            else
            {
                page++;
            }
            if (page <= 0)
            {
                page = pageMax;
            }
            else if (page > pageMax)
            {
                page = 1;
            }
            // On refine, enchant and carve tabs, the previously selected goods is reselected if it
            // appears on the new page; otherwise the old highlight is cleared and the selection
            // stays as updateList left it.
            if (page != curPage)
            {
                curPage = page;
                updateList();
                if (winType == WindowType.soulStarRefine
                    || winType == WindowType.soulStarFumo
                    || winType == WindowType.soulStarCarve)
                {
                    if (curPage > 0 && curSelectedGoods != null)
                    {
                        var curVsItem = items.Find(item => item.GoodsInfo != null && item.GoodsInfo.id == curSelectedGoods.id);

                        if (curSelectItem != null)
                        {
                            NGUITools.SetActive(curSelectItem.highLight, false);
                        }

                        if (curVsItem != null)
                        {
                            curSelectItem = curVsItem;
                            updateRefineGoods();
                        }
                    }
                }
            }
        }

        private void FilterStarOnClick(GameObject go)
        {
            goScreeningTips.SetActive(true);
            updateSubTypes();
        }

        /// <summary>
        /// Makes the filter grid's children match SubTypeNames: with 4 names and 6 children,
        /// children 0 to 3 are filled and 4 and 5 hidden; with 6 names and 1 child, child 0 is
        /// reused and 5 clones are added from goScreeningItem.
        /// </summary>
        private void updateSubTypes()
        {
            var len = SoulStarMode.SubTypeNames.Length;
            var childCount = gridScreening.transform.childCount;
            var maxLength = System.Math.Max(len, childCount);
            var container = gridScreening.gameObject;

            for (var i = 0; i < maxLength; i++)
            {
                if (i + 1 > len)
                {
                    NGUITools.GetChildren(container)[i].SetActive(false);
                }
                else if (i + 1 > childCount)
                {
                    setSubTypeInfo(NGUITools.AddChild(container, goScreeningItem), i);
                }
                else
                {
                    setSubTypeInfo(NGUITools.GetChildren(container)[i], i);
                }
            }

            // Reposition lays out the shown entries after children were added or hidden.
            gridScreening.Reposition();
        }

        private void setSubTypeInfo(GameObject go, int index)
        {
            go.SetActive(true);
            go.GetComponent<UIWidgetContainer>().onClick = onClickSubTypeItem;
            // The entry's index is stored as its name so onClickSubTypeItem can parse it back into
            // the filter type.
            go.name = index.ToString();
            NGUITools.FindInChild<UILabel>(go,"name").text = SoulStarMode.SubTypeNames[index];
        }

        /// <summary>
        /// Applies the chosen filter from the entry's name, returns to page 1, refills the list and
        /// refreshes the sub view the same way a tab change does.
        /// </summary>
        private void onClickSubTypeItem(GameObject go)
        {
            goScreeningTips.SetActive(false);
            curPage = 1;
            var index =byte.Parse(go.name);
            Singleton<SoulStarMode>.Instance.UpdateFilterType(index);

            updateList();
            if (winType == WindowType.soulStarRefine
                    || winType == WindowType.soulStarFumo
                    || winType == WindowType.soulStarCarve)
            {
                updateRefineGoods();
            }
            else
            {
                ((ISoulStarSubView)subView).updateView(null);
            }
        }

        /// <summary>
        /// Shows the given equipment's souls: earlier pieces go back to the pool, materials and the
        /// full flag are reset, and each equipped soul gets a button at its pos with its smelt
        /// level and carve colour, carrying the soul id that later clicks and drags send back.
        /// </summary>
        public void changeEquip(PCustomDataType.PEquipPos equipPos)
        {
            clearSouls();
            this.equipPos = equipPos;
            clearMaterials();
            isStrenFull = false;
            var starSouls = equipPos.equipStarSoul;
            foreach (var soul in starSouls)
            {
                // The icon comes from the item table entry for the soul's goodsId.
                int icon = BaseDataMgr.instance.GetDataById<SysItemVo>(soul.goodsId).icon;
                Soul_Button star = addSoul(soul.pos, icon, soul.smeltLvl, soul.carveColor);
                star.id = soul.id;
            }
        }

        //清空星魂
        private void clearSouls()
        {
            foreach (Soul_Button soul in curSouls)
            {
                soul.SetActive(false);
                soulPool.Add(soul);
            }
            curSouls.Clear();
        }

        /// <summary>
        /// Shows one soul piece: a pooled button of the same level is reused, else the template for
        /// levels 1 to 5 is cloned and gets Init and its click and press handlers once. Icon name
        /// is icon plus underscore plus level, so icon 1203 at level 2 gives "1203_2".
        /// </summary>
        private Soul_Button addSoul(int pos, int icon, int level, byte carveColor)
        {
            Soul_Button soulBtn = getSoulByLevel(level);
            GameObject go = null;
            if (soulBtn == null)
            {
                switch (level)
                {
                    case 1:
                        go = NGUITools.AddChild(soul1.transform.parent.gameObject, soul1);
                        soulBtn = go.AddMissingComponent<Soul_1>();
                        break;
                    case 2:
                        go = NGUITools.AddChild(soul2.transform.parent.gameObject, soul2);
                        soulBtn = go.AddMissingComponent<Soul_2>();
                        break;
                    case 3:
                        go = NGUITools.AddChild(soul3.transform.parent.gameObject, soul3);
                        soulBtn = go.AddMissingComponent<Soul_3>();
                        break;
                    case 4:
                        go = NGUITools.AddChild(soul4.transform.parent.gameObject, soul4);
                        soulBtn = go.AddMissingComponent<Soul_4>();
                        break;
                    case 5:
                        go = NGUITools.AddChild(soul5.transform.parent.gameObject, soul5);
                        soulBtn = go.AddMissingComponent<Soul_5>();
                        break;
                }
                soulBtn.Init();
                soulBtn.onClick = showItemSudokuTips;
                soulBtn.onPress = onPress;
            }
            soulBtn.SetActive(true);
            curSouls.Add(soulBtn);
            soulBtn.setPos(pos);
            soulBtn.setEffect(carveColor);
            soulBtn.setIcon(icon + "_" + level);
            return soulBtn;
        }

        /// <summary>
        /// Empties the material list and hides the selected mark on every filled slot.
        /// </summary>
        private void clearMaterials()
        {
            strenMaterials.Clear();
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo != null)
                {
                    GameObject selectFlag = NGUITools.FindChild(item.gameObject, "selectIcon");
                    selectFlag.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Embed tab never shows lock marks; other tabs show the lock state of each goods' first
        /// starSoul entry.
        /// </summary>
        private void updateLocks()
        {
            foreach (ItemContainer item in items)
            {
                if (item.GoodsInfo != null)
                {
                    GameObject checkImg = NGUITools.FindChild(item.gameObject, "lock");
                    if (winType == WindowType.soulStar)
                    {
                        checkImg.SetActive(false);
                    }
                    else
                    {
                        checkImg.SetActive(item.GoodsInfo.starSoul[0].isLocked);
                    }
                }
            }
        }

        /// <summary>
        /// Only on the embed tab: opens soul tips for the clicked piece, looked up by its id within
        /// the current equipment, marked as opened from the grid.
        /// </summary>
        private void showItemSudokuTips(GameObject go)
        {
            if (winType == WindowType.soulStar)
            {
                Soul_Button starget = go.GetComponent<Soul_Button>();
                PCustomDataType.PGoods soul = Singleton<SoulStarMode>.Instance.GetPGoodsById(starget.id, equipPos);
                float x = transform.position.x;
                float y = transform.position.y;
                Singleton<Assets.Scripts.com.game.module.Tips.SoulStarTipsView>.Instance.SetItemView(SoulStartOpenFrom.sudoku);
                Singleton<Assets.Scripts.com.game.module.Tips.SoulStarTipsView>.Instance.openViewByGoods(soul, 0, 0);
                Soul_Button item = go.GetComponent<Soul_Button>();               
                Singleton<Assets.Scripts.com.game.module.Tips.SoulStarTipsView>.Instance.SetItemId(item.id);
            }
        }

        /// <summary>
        /// Called with a soul id; a click that ends a drag is ignored, and isDrag is reset here so
        /// the next plain click sends a take-off request.
        /// </summary>
        public void onSoulClick(uint id)
        {
            if (winType != WindowType.soulStar)
            {
                return;
            }
            if (!isDrag)
            {
                Singleton<SoulStarControl>.Instance.requestPutOn(false, equipPos.pos, id);
            }
            isDrag = false;
        }

        private void stopTask()
        {
            if (task != null)
            {
                CoroutineManager.StopCoroutine(task);
                task = null;
            }
        }

        private void stopCheckTask()
        {
            if (checkDragTask != null)
            {
                CoroutineManager.StopCoroutine(checkDragTask);
                checkDragTask = null;
            }
        }

        /// <summary>
        /// Press down captures the start points and the free tiles, and starts the threshold check
        /// only when some tile is free. Release after a drag stops the follow coroutine, clears
        /// tile tints and sends a move when onDropItem returns a position above 0; release without
        /// a drag only stops the check.
        /// </summary>
        private void onPress(GameObject go, bool state)
        {
            if (winType != WindowType.soulStar)
            {
                return;
            }
            stopCheckTask();
            Soul_Button soul = go.GetComponent<Soul_Button>();
            if (state)
            {
                soulItem = go;
                dragStarPoint = Input.mousePosition;
                soulItemPoint = soulItem.transform.localPosition;
                isDrag = false;
                //标记可选区域
                dragTiles = flagTile(soul);
                if(dragTiles.Count>0)
                {
                    checkDragTask = CoroutineManager.StartCoroutine(SoulStarView_CheckDrag(), true);
                }
            }
            else if (isDrag)
            {
                stopTask();
                clearFlag();
                int _pos = soul.onDropItem(dragTiles);
                if (_pos > 0)
                {
                    Singleton<SoulStarControl>.Instance.requestMove(equipPos.pos, soul.id, (byte)_pos);
                }
            }
        }

        /// <summary>
        /// Resets all nine tiles to opaque white.
        /// </summary>
        private void clearFlag()
        {
            foreach (UISprite sprite in sprites)
            {
                sprite.color = new Color(1f, 1f, 1f, 1f);
            }
        }

        /// <summary>
        /// Gathers every tile covered by the other shown souls at their current pos (grids is
        /// indexed by pos - 1), then adds each other position's tiles when none of them is covered.
        /// Example: other souls cover {1, 2}; candidate grids [1, 3] and [4, 5] give [4, 5]. Tiles
        /// shared by several free positions appear more than once.
        /// </summary>
        private List<int> flagTile(Soul_Button soul)
        {
            List<int> tiles = new List<int>();
            //标记不可选区域
            List<int> activeTiles = new List<int>();
            //计算activeTiles
            foreach (Soul_Button soulButton in curSouls)
            {
                //跳过同一个星魂
                if (soulButton == soul)
                {
                    continue;
                }
                int pos = soulButton.pos;
                foreach (int index in soulButton.grids[pos - 1])
                {
                    activeTiles.Add(index);
                }
            }
            //待拖动的星魂
            for (int i = 0; i < soul.grids.Length; i++)
            {
                if (i == soul.pos - 1)
                {
                    continue;
                }
                //每个pos对应的的星魂区域
                int[] posArray = soul.grids[i];
                bool canflag = true;
                foreach (int index in posArray)
                {
                    if (activeTiles.IndexOf(index) != -1)
                    {
                        canflag = false;
                        break;
                    }
                }
                if (canflag)
                {
                    tiles.AddRange(posArray);
                }
            }
            return tiles;
        }

        /// <summary>
        /// Tints one tile sprite, indexed 0 to 8, with the drag highlight colour.
        /// </summary>
        private void flagTile(int index)
        {
            sprites[index].color = new Color(182 / 255f, 240 / 255f, 199 / 255f, 1f);
        }

        /// <summary>
        /// Polls the mouse each frame until it is dragCheckDistance (5) pixels from the press
        /// point, then starts the drag and ends; it is stopped by the next press or on close.
        /// </summary>
        private IEnumerator SoulStarView_CheckDrag()
        {
            while (true)
            {
                var mouseVector = Input.mousePosition;
                var distance = Vector3.Distance(mouseVector, dragStarPoint);
                if (distance >= dragCheckDistance)
                {
                    SoulStarViewStartDrag();
                    yield break;
                }

                yield return 0;
            }
        }

        //拖动装备更新位置
        public IEnumerator UpdatePositon()
        {
            while (isDrag)
            {
                Vector3 mouseVector = Input.mousePosition;
                float x = mouseVector.x - dragStarPoint.x;
                float y = mouseVector.y - dragStarPoint.y;
                Vector3 itemPosition = soulItem.transform.localPosition;
                soulItem.transform.localPosition = new Vector3(
                    soulItemPoint.x + x, soulItemPoint.y + y, soulItemPoint.z);

                yield return 0;
            }
        }

        /// <summary>
        /// The guard keeps a second follow coroutine from starting while one is already running.
        /// </summary>
        private void SoulStarViewStartDrag()
        {
            if (!isDrag)
            {
                isDrag = true;
                stopTask();
                //刷新拖动过程中的位置
                task = CoroutineManager.StartCoroutine(UpdatePositon(), true);
            }
        }

        /// <summary>
        /// Runs for toggles turning both on and off; off only clears the highlight. On: sets
        /// winType and the hint text, and the refine, enchant and carve tabs drop shown pieces and
        /// preselect the first slot if it holds an item. Reloads the list when resetSort returns
        /// true and swaps sub views only when the tab really changed.
        /// </summary>
        private void OnSubViewChange(bool state)
        {
            if (curSelectItem != null)
            {
                NGUITools.SetActive(curSelectItem.highLight, false);
            }
            if (!state)
            {
                return;
            }
            
            var currentViewFrame = UIToggle.current;
            SimpleView newView = null;
            // Refine-view flag is cleared first and set again only for the refine toggle.
            Singleton<SoulStarMode>.Instance.isOpenRefineView = false;
            if (currentViewFrame == ckb_1)
            {
                newView = view1;
                winType = WindowType.soulStar;
                useTips.text = LanguageManager.GetWord("SoulStarView_400");
            }
            else if (currentViewFrame == ckb_2)
            {
                newView = view2;
                clearSouls();
                winType = WindowType.soulStarRefine;
                Singleton<SoulStarMode>.Instance.isOpenRefineView = true;
                if (items.Count > 0)
                {
                    if (items[0].ItemVo != null)
                    {
                        curSelectItem = items[0];
                        curSelectedGoods = curSelectItem.GoodsInfo;
                    }
                }
                useTips.text = LanguageManager.GetWord("SoulStarView_500");
            }
            else if (currentViewFrame == ckb_3)
            {
                newView = view3;
                winType = WindowType.soulStarStren;
                useTips.text = LanguageManager.GetWord("SoulStarView_600");
            }
            else if (currentViewFrame == ckb_4)
            {
                newView = view4;
                clearSouls();
                winType = WindowType.soulStarFumo;

                if (items.Count > 0)
                {
                    if (items[0].ItemVo != null)
                    {
                        curSelectItem = items[0];
                        curSelectedGoods = curSelectItem.GoodsInfo;
                    }
                }
                useTips.text = LanguageManager.GetWord("SoulStarView_700");
            }
            else if (currentViewFrame == ckb_5)
            {
                newView = view5;
                clearSouls();
                winType = WindowType.soulStarCarve;
                if (items.Count > 0)
                {
                    if (items[0].ItemVo != null)
                    {
                        curSelectItem = items[0];
                        curSelectedGoods = curSelectItem.GoodsInfo;
                    }
                }
                useTips.text = LanguageManager.GetWord("SoulStarView_800");
            }
            //load data
            if (Singleton<SoulStarMode>.Instance.resetSort(
                winType == WindowType.soulStarStren, 
                winType == WindowType.soulStarFumo,
                winType == WindowType.soulStarCarve))
            {
                updateList();
            }

            // On a real tab change, lock marks and materials are reset for the new tab before the
            // new sub view shows.
            if (subView != newView)
            {
                updateLocks();
                clearMaterials();
                if (subView != null)
                {
                    subView.Hide();
                }
                subView = newView;
                subView.Show();

                if (winType == WindowType.soulStarRefine
                    || winType == WindowType.soulStarFumo
                    || winType == WindowType.soulStarCarve)
                {
                    updateRefineGoods();
                }
                else
                {
                    //直接刷新subView，强化、镶嵌界面不需要选中物品
                    ((ISoulStarSubView)subView).updateView(null);
                }
            }
        }

        /// <summary>
        /// Each frame, forwards to UpdateAutoRefine of whichever of view2, view4 or view5 is shown,
        /// and while a slot is pressed calls setItemTipsOpen every 0.5 seconds.
        /// </summary>
        public override void Update()
        {
            if (view2 != null && subView == view2)
            {
                view2.UpdateAutoRefine();
            }
            if (view4 != null && subView == view4)
            {
                view4.UpdateAutoRefine();
            }
            if (view5 != null && subView == view5)
            {
                view5.UpdateAutoRefine();
            }

            if (isTipsActive)
            {
                // isshow is forced true on each pressed frame, so only a tips opening in the last
                // pressed frame leaves it false for the click that follows.
                isshow = true;
                times += Time.deltaTime;
                if (times > 0.5f)
                {
                    setItemTipsOpen();
                    times = 0;
                }
            }
           
        }

        /// <summary>
        /// Fills the twelve slots from the current page: the page count comes from the enchant or
        /// carve list on those tabs, else the general list; curPage is lowered to it and the label
        /// shows, for example, "2/5". Filled slots get goods, handlers and marks; the rest are
        /// cleared. Finally the selection falls back to the first filled slot.
        /// </summary>
        private void updateList()
        {
            int pageMax = 1;
            if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                pageMax = Singleton<SoulStarMode>.Instance.getFumoMaxPage(winType == WindowType.soulStarFumo);
            }
            else
            {
                pageMax = Singleton<SoulStarMode>.Instance.getMaxPage();
            }
            if (pageMax < curPage)
            {
                curPage = pageMax;
            }
            pageLabel.text = curPage + "/" + pageMax;
            List<PCustomDataType.PGoods> pageSouls = null;
            if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
            {
                pageSouls = Singleton<SoulStarMode>.Instance.getFumoSoulListByPage(curPage, winType == WindowType.soulStarFumo);
            }
            else
            {
                pageSouls = Singleton<SoulStarMode>.Instance.getSoulListByPage(curPage);
            }
            // A null page list counts as empty, so every slot is cleared.
            int length = pageSouls == null ? 0 : pageSouls.Count;
            int ctnLength = items.Count;
            ItemContainer ctn;
            ItemContainer firstValidItem = null;
            for (int i = 0; i < 12; i++)
            {
                if (i < ctnLength)
                {
                    ctn = items[i];
                }
                else
                {
                    // Slots are found by name item1 to item12, matching the clones made in Init.
                    ctn = FindChild("rightList/item" + (i + 1)).AddMissingComponent<ItemContainer>().initContainer();
                    items.Add(ctn);
                }
                if (length > i)
                {
                    if (firstValidItem == null)
                    {
                        firstValidItem = ctn;
                    }
                    ctn.setTipsActive(false);
                    ctn.setGoods(pageSouls[i].goodsId);
                    ctn.GoodsInfo = pageSouls[i];
                    ctn.updateGoodsSprite();
                    //添加装备悬浮效果
                    (ctn as UIWidgetContainer).onClick = showItemBagTips;

                    ctn.onPress += onItemPress;
                    // The selected mark first follows strenMaterials, then is overridden per tab:
                    // strengthen repeats the check, the embed tab hides it, and refine, enchant
                    // and carve keep it.
                    NGUITools.FindChild(ctn.gameObject, "selectIcon").SetActive(checkIsSelected(pageSouls[i]));
					GameObject selectFlag = NGUITools.FindChild(ctn.gameObject, "selectIcon");
                    GameObject checkImg = NGUITools.FindChild(ctn.gameObject, "lock");
                    if (winType == WindowType.soulStarStren)
                    {
						object selectedMaterial = strenMaterials.Find(p => p.id == pageSouls[i].id);
						selectFlag.SetActive(selectedMaterial != null);
                        checkImg.SetActive(pageSouls[i].starSoul[0].isLocked);
                    }
                    else if (winType == WindowType.soulStarRefine
                        || winType == WindowType.soulStarFumo
                        || winType == WindowType.soulStarCarve)
                    {
                        checkImg.SetActive(pageSouls[i].starSoul[0].isLocked);
                    }
                    else
                    {
						selectFlag.SetActive(false);
                        checkImg.SetActive(false);
                    }

                    // The equipped mark is shown only on enchant and carve tabs, for goods the
                    // mode reports as equipped.
                    NGUITools.FindChild(ctn.gameObject, "equiped").
                        SetActive((winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                        && Singleton<SoulStarMode>.Instance.IsEquiped(pageSouls[i]));
                    ctn.setSoulEffect(pageSouls[i].starSoul[0].carveColor);
                }
                else
                {
                    (ctn as UIWidgetContainer).onClick = null;

                    ctn.onPress -= onItemPress;
                    ctn.Clear();
                    NGUITools.FindChild(ctn.gameObject, "selectIcon").SetActive(false);
                    NGUITools.FindChild(ctn.gameObject, "lock").SetActive(false);
                    NGUITools.FindChild(ctn.gameObject, "equiped").SetActive(false);
                    ctn.setSoulEffect(0);
                }
            }

            // A selection whose slot is now empty (GoodsId 0) is dropped, so the first filled
            // slot, if any, becomes selected and highlighted.
            if (curSelectItem != null && curSelectItem.GoodsId == 0)
            {
                NGUITools.SetActive(curSelectItem.highLight, false);

                curSelectItem = null;
            }

            if (curSelectItem == null && firstValidItem != null)
            {
                curSelectItem = firstValidItem;
                curSelectedGoods = curSelectItem.GoodsInfo;
                NGUITools.SetActive(curSelectItem.highLight, true);
            }
        }

        /// <summary>
        /// Linear search of strenMaterials by goods id.
        /// </summary>
        private bool checkIsSelected(PCustomDataType.PGoods p)
        {
            foreach (PCustomDataType.PGoods material in strenMaterials)
            {
                if (material.id == p.id)
                {
                    return true;
                }
            }
            return false;
        }

        //悬浮开启tips
        private void onItemPress(GameObject go, bool state)
        {
            if (state)
            {
                times = 0f;
                isPopTip = false;
                isTipsActive = true;
                showgo = go;
            }
            else
            {
                isTipsActive = false;
            }

        }
        /// <summary>
        /// Only on the strengthen tab: opens the pressed slot's tips, hides any
        /// SoulStarTipsView.used object, and sets isshow false so the following click does not
        /// select.
        /// </summary>
        private void setItemTipsOpen()
        {
            if (winType == WindowType.soulStarStren && isTipsActive == true)
            {
                showgo.GetComponent<ItemContainer>().TryOpenTips();

                isshow = false;
                if (Singleton<SoulStarTipsView>.Instance.used != null)
                {

                    Singleton<SoulStarTipsView>.Instance.used.gameObject.SetActive(false);
                }

            }
        }
        /// <summary>
        /// Slot click dispatch: strengthen selects only when no long-press tips just opened;
        /// refine, enchant and carve select; the embed tab opens soul tips from the bag.
        /// </summary>
        private void showItemBagTips(GameObject go)
        {
            ItemContainer item = go.GetComponent<ItemContainer>();
            if (winType == WindowType.soulStarStren)
            {
                if (isshow)
                {
                    onItemClick(item);
                }
            }
            else if (winType == WindowType.soulStarRefine
                || winType == WindowType.soulStarFumo
                || winType == WindowType.soulStarCarve)
            {
                onItemClick(item);
            }
            else
            {
               
                Singleton<SoulStarTipsView>.Instance.SetItemView(SoulStartOpenFrom.bag);
                Singleton<SoulStarTipsView>.Instance.openViewByGoods(item.GoodsInfo, 0, 0);
                Singleton<SoulStarTipsView>.Instance.SetItemInfo(item);
            }
        }

        //强化界面 一键选择
        public void onStrenSelectAll()
        {
            int pageMax = Singleton<SoulStarMode>.Instance.getMaxPage();
            curPage = 1;
            for (int page = 0; page < pageMax; page++)
            {
                updateList();
                if (winType == WindowType.soulStarStren)
                {
                    foreach (ItemContainer ctn in items)
                    {
                        UISprite sprite = NGUITools.FindInChild<UISprite>(ctn.gameObject, "selectIcon");
                        bool isActive = !sprite.gameObject.activeSelf;
                        if (sprite.gameObject.activeSelf)
                        {
                            onItemClick(ctn);
                        }
                    }
                    // Locked goods and goods with smeltLvl above StarStrenLevelSelect are skipped;
                    // if still marked, onItemClick is called on them. Example: filter 3 and
                    // smeltLvl 4 is skipped.
                    foreach (ItemContainer ctn in items)
                    {
                        if (ctn.GoodsInfo == null)
                        {
                            continue;
                        }
                        UISprite sprite = NGUITools.FindInChild<UISprite>(ctn.gameObject, "selectIcon");
                        bool isActive = !sprite.gameObject.activeSelf;
                        if (sprite.gameObject.activeSelf)
                        {
                            onItemClick(ctn);
                        }
                        if (ctn.GoodsInfo.starSoul[0].isLocked)
                        {
                            //上锁的星魂无视
                            if (!isActive)
                                onItemClick(ctn);
                            continue;
                        }
                        if (ctn.GoodsInfo.starSoul[0].smeltLvl > Singleton<SoulStarMode>.Instance.StarStrenLevelSelect)
                        {
                            //层数筛选
                            if (!isActive)
                                onItemClick(ctn);
                            continue;
                        }
                        SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>(ctn.GoodsInfo.goodsId);
                        // The item table's value string is parsed as a byte and compared with the
                        // star filter.
                        if (Byte.Parse(itemInfo.value) > Singleton<SoulStarMode>.Instance.StarStrenStarSelect)
                        {
                            continue;
						}

						SoulStarStren view = (SoulStarStren)subView; 
                        bool isFull = Singleton<SoulStarMode>.Instance.isMaxLevel(equipPos);

						// Stops adding once the last update reported full, the equipment is at max
						// level or its starSoulLvl reached the maximum.
						if (isStrenFull|| isFull)
						{
							continue;
						}
                        if (equipPos.starSoulLvl >= Singleton<SoulStarMode>.Instance.getMaxSoulStarLvl())
						{
							continue;
						}
                        if (isActive)
                        {
                            addMaterial(ctn.GoodsInfo);
                            NGUITools.SetActive(sprite, isActive);

                        }

                        // The strengthen view gets the whole list after each slot and returns the
                        // new full flag that gates later slots.
                        isStrenFull = view.updateMaterials(strenMaterials);                        
                    }
                }
                curPage++;
            }
            curPage = 1;
            updateList();
        }

        public void onItemClick(ItemContainer item)
        {
            if (curSelectItem != null)
            {
                NGUITools.SetActive(curSelectItem.highLight, false);
            }
            curSelectItem = item;
            curSelectedGoods = item.GoodsInfo;
            // Strengthen tab: clicking toggles the gem in or out of strenMaterials. Locked gems,
            // and selecting while equipment is at full or max level, only show a message, and in that case
            // the highlight has already been cleared while curSelectItem is still replaced.
            if (winType == WindowType.soulStarStren)
            {
                if (curSelectedGoods.starSoul[0].isLocked)
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulStarView_200"));
                    return;
                }

                SoulStarStren view = (SoulStarStren)subView;
                bool isFull = Singleton<SoulStarMode>.Instance.isMaxLevel(equipPos);
                bool isSelected = NGUITools.FindChild(item.gameObject, "selectIcon").activeSelf;
                if (!isSelected && (isStrenFull || isFull))
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulStarView_100"));
                    return;
                }

                if (!isSelected && equipPos.starSoulLvl >= Singleton<SoulStarMode>.Instance.getMaxSoulStarLvl())
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulStarView_100"));
                    return;
                }

                UISprite sprite = NGUITools.FindInChild<UISprite>(item.gameObject, "selectIcon");
                bool isActive = !sprite.gameObject.activeSelf;
                if (isActive)
                {
                    addMaterial(curSelectedGoods);
                }
                else
                {
                    removeMaterials(curSelectedGoods);
                }
                NGUITools.SetActive(sprite, isActive);
                isStrenFull = view.updateMaterials(strenMaterials);
            }
            else if (winType == WindowType.soulStarRefine
                || winType == WindowType.soulStarFumo
                || winType == WindowType.soulStarCarve)
            {
                // Refine, enchant and carve tabs show the clicked goods through updateRefineGoods.
                updateRefineGoods();
            }
            else
            {
                // Embed tab: collects every tile covered by the equipment's souls, then checks the
                // clicked goods' level grids in order for one with no covered tile. Example:
                // covered {0, 1, 3} and grids [0, 1] and [2, 5] give the second as free, so a
                // put-on request is sent; if none is free a message is shown.
                int currentLevel = curSelectedGoods.starSoul[0].smeltLvl;
                List<PCustomDataType.PEquipStarSoul> soulList = equipPos.equipStarSoul;
                List<int> currentGrid = new List<int>();
                foreach (PCustomDataType.PEquipStarSoul soulInfo in soulList)
                {
                    int[][] levelGrid = Singleton<SoulStarMode>.Instance.getSoulGridByLevel(soulInfo.smeltLvl);
                    int[] grid = levelGrid[soulInfo.pos - 1];
                    foreach (int n in grid)
                    {
                        currentGrid.Add(n);
                    }
                }
                int[][] gridByLevel = Singleton<SoulStarMode>.Instance.getSoulGridByLevel(currentLevel);
                byte pos = 1;
                bool isNull = true;
                //找出可放置的星领
                foreach (int[] grid in gridByLevel)
                {
                    isNull = true;
                    foreach (int index in grid)
                    {
                        if (currentGrid.Contains(index))
                        {
                            isNull = false;
                            break;
                        }
                    }
                    if (isNull)
                    {
                        break;
                    }
                    pos++;
                }
                //放置星魂
                if (isNull)
                {
                    Singleton<SoulStarControl>.Instance.requestPutOn(true, equipPos.pos, curSelectedGoods.id);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulStarView_300"));
                }
            }
        }

        /// <summary>
        /// Rehighlights the selected slot, passes its goods (or null) to the sub view, and draws it
        /// as a single piece: level 5 at position 5, any other level at position 1.
        /// </summary>
        private void updateRefineGoods()
        {
            curSelectedGoods = null;
            if (curSelectItem != null)
            {
                NGUITools.SetActive(curSelectItem.highLight, true);
                curSelectedGoods = curSelectItem.GoodsInfo;
            }
            ((ISoulStarSubView)subView).updateView(curSelectedGoods);

            clearSouls();
            if (curSelectedGoods == null)
            {
                return;
            }
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(curSelectedGoods.goodsId);
            int level = curSelectedGoods.starSoul[0].smeltLvl;
            byte carveColor = curSelectedGoods.starSoul[0].carveColor;
            if (level == 5)
            {
                addSoul(5, vo.icon, level, carveColor);
            }
            else
            {
                addSoul(1, vo.icon, level, carveColor);
            }
        }

        /// <summary>
        /// Adds goods to the materials unless one with the same id is already there.
        /// </summary>
        private void addMaterial(PCustomDataType.PGoods goods)
        {
            foreach (PCustomDataType.PGoods material in strenMaterials)
            {
                if (material.id == goods.id)
                {
                    return;
                }
            }
            strenMaterials.Add(goods);
        }

        /// <summary>
        /// Removes the first material with the same id; nothing changes when none matches.
        /// </summary>
        private void removeMaterials(PCustomDataType.PGoods goods)
        {
            for (int i = 0; i < strenMaterials.Count; i++)
            {
                if (strenMaterials[i].id == goods.id)
                {
                    strenMaterials.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Subscribes to mode data events; CancelUpdateHandler removes the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SoulStarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Reacts only to events from the SoulStarMode singleton. Codes 1 and 2 refresh the sub
        /// view, with the selected goods on refine, enchant and carve tabs; 5 swaps in updated
        /// goods data; 6 sets isPopTip; 4 clears materials; 3 rebuilds the list, first moving to
        /// the page that holds the selected goods.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (sender == Singleton<SoulStarMode>.Instance)
            {
                if (code == 1 || code == 2)
                {
                    if (winType == WindowType.soulStarRefine
                        || winType == WindowType.soulStarFumo
                        || winType == WindowType.soulStarCarve)
                    {
                        ((ISoulStarSubView)subView).updateView(curSelectedGoods);
                    }
                    else
                    {
                        ((ISoulStarSubView)subView).updateView(null);
                    }
                }
                else if (code == 5)
                {
                    // For code 5, data is cast to PGoods; the slot with the same id takes the new
                    // data, and its lock mark is updated on strengthen, refine and enchant tabs.
                    var updateItem = (PCustomDataType.PGoods)data;
                    foreach (ItemContainer ctn in items)
                    {
                        if (ctn.GoodsInfo != null && ctn.GoodsInfo.id == updateItem.id)
                        {
                            ctn.GoodsInfo = updateItem;
                            if (winType == WindowType.soulStarStren
                                || winType == WindowType.soulStarRefine
                                || winType == WindowType.soulStarFumo)
                            {
                                NGUITools.FindChild(ctn.gameObject, "lock").SetActive(updateItem.starSoul[0].isLocked);
                            }
                            break;
                        }
                    }
                }
                else if (code == 6)
                {
                    isPopTip = true;
                }
                else if (code == 4)
                {
                    clearMaterials();
                }
                else if (code == 3)
                {
                    // targetPage stays 0 unless the mode finds the selected goods on a page, in
                    // which case curPage moves there before the list is rebuilt.
                    int targetPage = 0;
                    if (winType == WindowType.soulStarRefine
                        || winType == WindowType.soulStarFumo
                        || winType == WindowType.soulStarCarve)
                    {
                        if (curSelectedGoods != null)
                        {
                            if (winType == WindowType.soulStarFumo || winType == WindowType.soulStarCarve)
                            {
                                targetPage = Singleton<SoulStarMode>.Instance.getFumoPageById(curSelectedGoods.id
                                    , winType == WindowType.soulStarFumo);
                            }
                            else
                            {
                                targetPage = Singleton<SoulStarMode>.Instance.getPageById(curSelectedGoods.id);
                            }
                            if (targetPage > 0)
                            {
                                curPage = targetPage;
                            }
                        }   
                    }
                    updateList();
                    if (winType == WindowType.soulStarRefine
                        || winType == WindowType.soulStarFumo
                        || winType == WindowType.soulStarCarve)
                    {
                        // After the rebuild, the slot holding the selected goods becomes the
                        // selection again before updateRefineGoods redraws it.
                        if (targetPage > 0 && curSelectedGoods != null)
                        {
                            var curVsItem = items.Find(item => item.GoodsInfo != null && item.GoodsInfo.id == curSelectedGoods.id);

                            if (curVsItem != null)
                            {
                                if (curSelectItem != null)
                                {
                                    NGUITools.SetActive(curSelectItem.highLight, false);
                                }
                                curSelectItem = curVsItem;
                            }
                        }

                        updateRefineGoods();
                    }
                }
            }
        }
    }
}
