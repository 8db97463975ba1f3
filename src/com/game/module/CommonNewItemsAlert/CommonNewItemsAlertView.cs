/*
 * Shows a popup of newly gained goods that arrive in batches. Callers add entries with
 * addOneGoods, setGoodsList or addPKeyValueList, and addComplete then queues the batch. It opens
 * the window unless an unowned trump fragment or the open treasure view holds it back. Each
 * opening or mask click takes one batch, or the next page of the current batch, and lays out at
 * most ITEM_MAX pooled item and soul widgets in a row centred on the grid. The title, effect and
 * countdown settings are read at layout time and cleared when the window closes, so they must be
 * set again before each addComplete. The window closes on a mask click once nothing is left, when
 * the countdown ends, or when the auto-close timer runs out.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.sound;
using com.game.utils;
using com.net;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.CommonNewItemsAlert
{
    public class CommonNewItemsAlertView : BaseView<CommonNewItemsAlertView>
    {
        /// <summary>
        /// Replaces the title sprite when not empty; setTitle fills it and closing the window
        /// clears it.
        /// </summary>
        private string _strTitle = string.Empty;

        /// <summary>
        /// Set by judgeHasTrumpItem while a batch is being built; addComplete and resetGoods clear
        /// it.
        /// </summary>
        private bool _hasTrumpItem = false;

        /// <summary>
        /// True while the batch on screen has more than ITEM_MAX widgets, so the next mask click
        /// shows its next page instead of taking a new batch.
        /// </summary>
        private bool _needReShow=false;

        private UILabel lblTitle;

        private UILabel lblBottom;

        private UISprite spTitle;

        /// <summary>
        /// Next free widget in itemContainerList; reset to 0 at each layout so the same widgets are
        /// reused.
        /// </summary>
        private int itemIndex = 0;

        /// <summary>
        /// Next free widget in soulContainerList, reset together with itemIndex.
        /// </summary>
        private int soulIndex = 0;
        // 这两个变量是控制自动关闭和倒数关闭功能的相关参数
        private int closeTime = 0;
        /// <summary>
        /// Seconds left before auto-close, lowered by ChangeTime. closeTime keeps the value
        /// addComplete received, and ChangeTime closes the window only when that value is positive.
        /// </summary>
        private int autoCloseS = 0;
        /// <summary>
        /// Seconds shown in the bottom label. When it is positive at layout, CountDownFunc lowers
        /// it once a second and closes the window at zero.
        /// </summary>
        private uint CountDown = 0;

        /// <summary>
        /// Most widgets laid out at once; a longer batch is shown in pages.
        /// </summary>
        public const int ITEM_MAX = 6;

        private UnityEngine.GameObject itemTemplate;

        private UnityEngine.GameObject soulTemplate;

        private UnityEngine.GameObject grid;

        private List<ItemContainer> itemContainerList = new List<ItemContainer>();

        private List<Soul.SoulItemBase> soulContainerList = new List<Soul.SoulItemBase>();
        // 这个队列里的东西将会催生一个结果面板
        private List<PCustomDataType.PKeyValue64> tempItemDataList = new List<PCustomDataType.PKeyValue64>();
        /// <summary>
        /// Batch on screen; its first ITEM_MAX entries make up the current page.
        /// </summary>
        private List<PCustomDataType.PKeyValue64> needLoadItemDataList = new List<PCustomDataType.PKeyValue64>();
        /// <summary>
        /// Finished batches waiting to be shown, one for each addComplete call, oldest first.
        /// </summary>
        private Queue<List<PCustomDataType.PKeyValue64>> needLoadItemQueue = new Queue<List<PCustomDataType.PKeyValue64>>();
        /// <summary>
        /// Stops the background effect from being loaded more than once per opening; cleared on
        /// close.
        /// </summary>
        private bool isAddEffet = false;
        /// <summary>
        /// The caller's switch for the background effect; set back to true on close.
        /// </summary>
        private bool isShowEffect = true;
        public override string url
        {
            get
            {
                return "UI/CommonNewItemsAlert/CommonNewItemsAlertView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override  ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public CommonNewItemsAlertView()
        {
        }

        /// <summary>
        /// Finds the widgets, hides the two templates that are only cloned, and makes the mask the
        /// control that pages, moves to the next batch or closes.
        /// </summary>
        protected override void Init()
        {
            lblTitle = FindInChild<UILabel>("win/title");
            spTitle = FindInChild<UISprite>("win/win_diban");
            lblBottom = FindInChild<UILabel>("down/hh");
            grid = FindChild("grid");
            itemTemplate = FindChild("grid/1");
            soulTemplate = FindChild("grid/2");
            itemTemplate.SetActive(false);
            soulTemplate.SetActive(false);

            // A click first pages through the current batch, then moves to the next queued batch,
            // and closes only when both are used up. The show tween is replayed before each
            // rebuild.
            FindInChild<UIWidgetContainer>("mask").onClick = (go) =>
            {
                // 处理下次一上展示的效果
                if (_needReShow)
                {
                    if (isShowTween != ShowTweenType.NONE)
                    {
                        showTween.PlayForward();
                    }
                    // Drops the ITEM_MAX entries just shown. HandleAfterOpenView skips the dequeue
                    // while _needReShow is still true, and sets it again for the page it builds.
                    needLoadItemDataList.RemoveRange(0, ITEM_MAX);
                    HandleAfterOpenView();
                }
                else
                {
                    if (needLoadItemQueue.Count > 0)
                    {
                        if (isShowTween != ShowTweenType.NONE)
                        {
                            showTween.PlayForward();
                        }
                        HandleAfterOpenView();
                    }
                    else
                    {
                        // updateCallback runs only on this close path and is then cleared, so it
                        // fires once.
                        CloseView();
                        if (updateCallback != null)
                        {
                            updateCallback();
                            updateCallback = null;
                        }
                    }

                }
            };
        }

        /// <summary>The window's object goes (isDestroy), and with it the pooled widgets.</summary>
        public override void Destroy()
        {
            base.Destroy();
            itemContainerList.Clear();
            soulContainerList.Clear();
        }

        /// <summary>
        /// Hands out pooled item widgets in order, cloning the template only when the pool runs
        /// short. The pool only grows while the window's object lives.
        /// </summary>
        private ItemContainer getItem()
        {
            ItemContainer item = null;
            if (itemContainerList.Count > itemIndex)
            {
                item = itemContainerList[itemIndex];
            }
            else
            {
                item = NGUITools.AddChild(grid, itemTemplate).AddMissingComponent<ItemContainer>();
                item.initContainer();
                itemContainerList.Add(item);
            }

            ++itemIndex;
            return item;
        }

        /// <summary>
        /// Pools soul widgets the same way getItem pools item widgets, with one widget for each
        /// soul unit.
        /// </summary>
        private Soul.SoulItemBase getSoulItemBase(PCustomDataType.PSoul soul)
        {
            Soul.SoulItemBase item = null;
            if (soulContainerList.Count > soulIndex)
            {
                item = soulContainerList[soulIndex];
            }
            else
            {
                item = NGUITools.AddChild(grid, soulTemplate).AddMissingComponent<Soul.SoulItemBase>();
                soulContainerList.Add(item);
            }
            // Init runs for new and reused widgets, so each shows the soul it is given.
            item.Init(item.gameObject, soul);

            ++soulIndex;
            return item;
        }

        /// <summary>
        /// While the map is changing scene the window is not opened, and the batch on screen and
        /// all queued batches are dropped.
        /// </summary>
        public override void OpenView()
        {
            if (Singleton<global::com.game.module.map.MapMode>.Instance.IsChangingScene)
            {
                resetGoods();
                return;
            }
            base.OpenView();
        }



        /// <summary>
        /// Runs when the effect asset has loaded. If the window has closed or lost its object in
        /// the meantime, nothing is added. Otherwise the copy is parented to the window and moved
        /// to the TopUI layer so it draws with it.
        /// </summary>
        private void BgEffectCreatedCallback(GameObject obj)
        {
            if (!gameObject || !IsOpened)
            {
                return;
            }

            GameObject effect = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(effect, UrlUtils.GetUIEffectUrl("30017"));
            effect.transform.localPosition =new Vector3(-12.5f, 115.7f);
            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
        }

        /// <summary>
        /// Rebuilds the grid for one page. It takes the next queued batch unless a page of the
        /// current batch is pending, hides every pooled widget, then shows and places only the
        /// widgets it needs. The queue must hold a batch whenever _needReShow is false.
        /// </summary>
        protected override  void HandleAfterOpenView()
        {
            itemIndex = 0;
            soulIndex = 0;
            if (!_needReShow)
            {
                needLoadItemDataList = needLoadItemQueue.Dequeue();
            }
            NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));
            ShowAfterTrumpEffect = false;


            // A caller's title takes the place of the background effect. The effect is requested
            // only when there is no title, once per opening, and only if ShowEffect allowed it.
            if (!StringUtils.isEmpty(_strTitle))
            {
                lblTitle.text = _strTitle;
            }
            else if (!isAddEffet && isShowEffect)
            {
                isAddEffet = true;
                // 美术需要加一个按钮点击效果           
                AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback);
            }
            // Exactly one of the title label and the title sprite is visible.
            NGUITools.SetActive(lblTitle, !StringUtils.isEmpty(_strTitle));
            NGUITools.SetActive(spTitle, !lblTitle.gameObject.activeSelf);

            foreach (Soul.SoulItemBase sb in soulContainerList)
            {
                sb.gameObject.SetActive(false);
            }

            foreach (var container in itemContainerList)
            {
                container.SetActive(false);
            }
            // getCount weighs souls by their count, because each soul unit gets its own widget; a
            // total above ITEM_MAX means the batch needs another page.
            int totalCount = getCount(needLoadItemDataList);
            if(totalCount> ITEM_MAX)
            {
                totalCount = ITEM_MAX;
                _needReShow = true;
            }
            else
            {
                _needReShow = false;
            }

            // 想实现居中功能
            float gridW = -(totalCount - 1) * 55;

            // Widgets are placed 110 apart starting at -(n-1)*55, which centres the row on 0. For
            // 3 widgets the x values are -110, 0 and 110. The loop also stops after ITEM_MAX
            // entries.
            for (int i = 0; i < needLoadItemDataList.Count && i < ITEM_MAX; i++)
            {
                uint goodsId = needLoadItemDataList[i].key;
                UILabel lbl = null;
                if (goodsId < 1000) // 表示的一类素灵
                {
                    // Creates one widget per unit of val, each showing a new level-1 soul of this
                    // id. addOneGoods has already split multi-count souls into entries of 1.
                    for (ulong count = 0; count < needLoadItemDataList[i].val; count++)
                    {
                        PCustomDataType.PSoul soul = new PCustomDataType.PSoul() {soulId=goodsId,lvl=1 };
                        Soul.SoulItemBase itemBae = getSoulItemBase(soul);

                        itemBae.gameObject.SetActive(true);

                        itemBae.gameObject.transform.localPosition = new Vector3(gridW, 0f, 0f);

                        lbl = NGUITools.FindInChild<UILabel>(itemBae.gameObject, "item_name_1");
                        lbl.text = itemBae.sysSoul.name;
                        lbl.color = GoodsConst.ConvertColor((int)itemBae.sysSoul.color);
                        gridW += 110;
                    }
                }
                else
                {
                    // Any other goods take one pooled item widget that shows the count. The name
                    // comes from the equipment data, then the item data, then the power data, and
                    // is left unset if none of them applies.
                    ItemContainer item = this.getItem();

                    item.setGoods(needLoadItemDataList[i].key , 0);
                    item.updateGoodsSprite();
                    item.setItemCount(needLoadItemDataList[i].val);

                    item.transform.localPosition =new Vector3(gridW, 0f, 0f);
                    item.SetActive(true);

                    lbl = NGUITools.FindInChild<UILabel>(item.gameObject, "item_name_1");
                    if (item.IsEquip)
                    {
                        lbl.text = item.EquipVo.name;
                        lbl.color = GoodsConst.ConvertColor(item.EquipVo.color);
                    }
                    else if (item.ItemVo != null)
                    {
                        lbl.text = item.ItemVo.name;
                        lbl.color = GoodsConst.ConvertColor(item.ItemVo.color);
                    }
                    else if (GoodsConst.IsPowerGoods(goodsId))
                    {
                        SysPower powerVo = BaseDataMgr.instance.GetDataById<SysPower>(goodsId);
                        lbl.text = powerVo.name;
                        lbl.color = GoodsConst.ConvertColor(powerVo.color);
                    }
                    gridW += 110;
                }
            }
            //倒计时相关代码
            if (CountDown > 0)
            {
                // Cancels a countdown left from an earlier page so only one runs. vp_Timer then
                // calls CountDownFunc CountDown times, first after 0.1 s and then every second.
                vp_Timer.CancelAll("CountDownFunc");
                vp_Timer.In(0.1f, CountDownFunc, (int)CountDown, 1f);
            }

            // 显示休息文本
            showBottomLabel();

            SoundMgr.Instance.PlayUIAudio("3006");

            // Switching the root off and on makes Unity run OnDisable and OnEnable on its
            // components again after the rebuild.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Counts widgets, not entries: an entry with a key below 1000 adds its val, and any other
        /// entry adds one. For example, (5, 2) and (2001, 3) give 3.
        /// </summary>
        private int getCount(List<PCustomDataType.PKeyValue64> needLoadItemDataList)
        {
            int count = 0;
            foreach(PCustomDataType.PKeyValue64 info in needLoadItemDataList)
            {
                if (info.key < 1000)
                {
                    count += (int)info.val;//这类是素灵
                }
                else
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Clears everything that belongs to one opening, including queued batches and both timers,
        /// so the title, effect and countdown must be given again for the next batch.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            resetGoods();
            vp_Timer.CancelAll("CountDownFunc");
            vp_Timer.CancelAll("ChangeTime");

            CountDown = 0;
            _strTitle = string.Empty;
            isAddEffet = false;
            isShowEffect = true;
        }

        /// <summary>
        /// Drops the batch on screen and every queued batch; tempItemDataList, the batch still
        /// being built, is kept.
        /// </summary>
        public void resetGoods()
        {
            _hasTrumpItem = false;
            needLoadItemDataList.Clear();
            needLoadItemQueue.Clear();
        }

        public void setTitle(string title = "")
        {
            _strTitle = title;
        }

        public void SetCountDownClose(uint second = 5)
        {
            CountDown = second;
        }

        public void ShowEffect(bool value = true)
        {
            isShowEffect = value;
        }

        /// <summary>
        /// Each tick lowers CountDown and refreshes the label, and the tick that reaches 0 closes
        /// the window. Starting from 5, the label shows 5, 4, 3, 2, 1 and the fifth tick closes it.
        /// </summary>
        private void CountDownFunc()
        {
            CountDown--;
            if (CountDown > 0)
            {
                showBottomLabel();
            }
            else
            {
                CloseView();
            }
        }

        /// <summary>
        /// Shows the remaining seconds while a countdown runs and the default text otherwise; does
        /// nothing if Init has not found the label yet.
        /// </summary>
        private void showBottomLabel()
        {
            if (lblBottom == null)
            {
                return;
            }

            if (CountDown > 0)
            {
                lblBottom.text = string.Format(LanguageManager.GetWord("CommonNewItemsAlertView_200"), CountDown);
            }
            else
            {
                lblBottom.text = LanguageManager.GetWord("CommonNewItemsAlertView_300");
            }
        }

        /// <summary>
        /// Copies each container's goods id and count into the batch being built; addComplete must
        /// follow before anything is shown.
        /// </summary>
        public void setGoodsList(List<ItemContainer> goodsList)
        {
            foreach (ItemContainer item in goodsList)
            {
                this.addOneGoods(item.GoodsId, item.itemCount());
            }
        }

        public void addPKeyValueList(List<PCustomDataType.PKeyValue> goods)
        {
            foreach (var sk in goods)
            {
                addOneGoods(sk.key, sk.val);
            }
        }


        /// <summary>
        /// Appends to the batch being built. A soul id (below 1000) with a count above 1 becomes
        /// that many entries of 1, so each soul gets its own widget; for example, (7, 3) adds three
        /// (7, 1) entries. Only the last entry added is checked for a trump fragment.
        /// </summary>
        public void addOneGoods(uint goodsId, ulong count)
        {
            PCustomDataType.PKeyValue64 pKeyValue = null;
            if (goodsId < 1000 && count > 1)
            {
                // 素灵就一个一个加
                for (ulong i = 0; i < count; i++)
                {
                    pKeyValue = new PCustomDataType.PKeyValue64() { key = goodsId, val = 1 };
                    tempItemDataList.Add(pKeyValue);
                }
            }
            else
            {
                pKeyValue = new PCustomDataType.PKeyValue64() { key = goodsId, val = count };
                tempItemDataList.Add(pKeyValue);
            }
            judgeHasTrumpItem(pKeyValue);
        }

        /// <summary>
        /// Finishes the batch being built: it arms the optional auto-close, queues the batch and
        /// starts a fresh list so later additions form the next batch. If the batch held an unowned
        /// trump fragment or the treasure view is open, the window stays shut and
        /// ShowAfterTrumpEffect is set instead. If the window is already open, the new batch waits
        /// for a mask click.
        /// </summary>
        public void addComplete(int autoCloseS = 0)
        {
            this.autoCloseS = autoCloseS;
            this.closeTime = autoCloseS;
            if (this.autoCloseS > 0)
            {
                // ChangeTime runs now and then once a second. With autoCloseS 3 it counts down to
                // 0, and the window closes about 3 seconds later.
                ChangeTime();
            }
            needLoadItemQueue.Enqueue(tempItemDataList);
            // 每次完成数据以后，新建一个 temp 数据列表
            tempItemDataList = new List<PCustomDataType.PKeyValue64>();

            if (_hasTrumpItem || Singleton<global::com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.IsOpened)
            {
                ShowAfterTrumpEffect = true;
                _hasTrumpItem = false;
                //当显示法宝时，不开界面 
            }
            else if (!IsOpened)
            {
                OpenView();
            }
        }
        // 法宝那个面板特有的逻辑
        void judgeHasTrumpItem(PCustomDataType.PKeyValue64 p)
        {
            // Once set, the flag stays on for the rest of the batch, so later entries are not
            // looked up.
            if (_hasTrumpItem) return;
            int[] ct = GoodsConst.GetGoodsOrEquipColorTypes((int)p.key);

            // For goods whose colour types at indexes 1 and 2 are 5 and 6, the first integer in
            // the item's other field gives the trump record to check.
            if (ct[1] == 5 && ct[2] == 6)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.key);
                //判断未拥有该碎片对应的法宝。
                SysTrumpVo trumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>((uint)StringUtils.GetStringToInt(itemVo.other)[0]);
                
                if (!Trump.TrumpLogic.IsOwn(trumpVo))
                {
                    _hasTrumpItem = true;
                }
            }
        }
        // 这个逻辑的前提是先自动关掉才会执行倒数结束关闭这样的操作
        private void ChangeTime()
        {
            // Reschedules itself every second until autoCloseS reaches 0. The final close also
            // needs closeTime above 0, and closing the window cancels any pending calls by name.
            if (this.autoCloseS > 0)
            {
                this.autoCloseS--;
                vp_Timer.In(1, ChangeTime);
            }
            else
            {
                if (this.closeTime > 0)
                {
                    this.CloseView();
                }
            }
        }

        /// <summary>
        /// Invoked after every close, whatever closed the window, and never cleared.
        /// </summary>
        public Action CallBack;
        public override void CloseView()
        {
            base.CloseView();
            if (CallBack != null)
            {
                CallBack();
            }
        }
        // 使用额外的一个标志位记录是否需要在法宝面板关闭后显示物品获得新的面板
        /// <summary>
        /// 增加一个参数用于标记是否将在法宝面板结束后显示获得界面
        /// </summary>
        public bool ShowAfterTrumpEffect { get; private set; }
    }
}
