/*
 * Runs a tabbed activity panel. Init finds the child widgets and wires up five tab toggles, a
 * liveness bar with reward chests, and a horizontal item list with arrow buttons. OpenView stores
 * the tab to select, and HandleAfterOpenView switches that toggle on, which runs OnStateChange.
 * OnStateChange either rebuilds the item grid from the sorted activity rows or hands the area to
 * WeekView or WildBossView. Update eases the scrollbar toward the arrows' target and, once per
 * second, refreshes the items and the two tab tip markers. Events from the model singletons update
 * liveness, chests, coins and per-item counters while the view is registered.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.Experience;
using com.game.manager;
using com.game.vo;
using com.game.module.Mall;
using com.game.consts;
using com.game.utils;
using com.game.module.effect;
using com.game.module.WildBoss;
using Assets.Scripts.com.game.module.Week;
using Assets.Scripts.com.game.module.RedTower;
using Assets.Scripts.com.game.module.DungeonEnter;

public class ExperienceView : BaseView<ExperienceView>
{
    /// <summary>
    /// Wrappers for the grid children shown in the current tab; OnStateChange rebuilds the list,
    /// and Update, CenterOnItem and the data handlers walk it.
    /// </summary>
    public List<ExperienceItem> items;
    private UIScrollView _itemsScrollview;
    private GameObject itemModel;

    public UIToggle togRCHD;
    public UIToggle togXSHD;
    public UIToggle togJJKQ;
    public UIToggle togWeek;
    public UIToggle togWildBoss;


    /// <summary>
    /// All activity rows from ExperienceMode, sorted once in Init; OnStateChange filters them per
    /// tab and Update scans all of them for the tip markers.
    /// </summary>
    private List<com.game.data.SysDailyActivityVo> datas;
    private UIGrid grid;

    //活跃度
    private int allLivenessNum;
    private UISlider slider;
    private UILabel LabMoneyValue;
    private UILabel labActive;

    private GameObject none;
    private GameObject tips1;
    private GameObject tips2;
    private UIScrollView scrollView;
    private UIScrollBar scrollBar;
    private Button leftArrowBtn;
    private Button rightArrowBtn;
    /// <summary>
    /// Target scrollbar value; Update eases scrollBar.value toward it while NeedTween is set.
    /// </summary>
    private float scrollBarValue = 0f;

    /// <summary>
    /// Stays false until a tab shows at least one item or the empty-tab fallback in OnStateChange
    /// runs out; while false, an empty tab moves the selection to the next tab.
    /// </summary>
    private bool isInit;
    private GameObject goActivitys;
    private UILabel labelTitle;
    public override string url
    {
        get
        {
            return "UI/Experience/ExperienceView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    /// <summary>
    /// Set by OpenView before the base open and read in HandleAfterOpenView to pick the starting
    /// toggle.
    /// </summary>
    ExperienceViewType openViewType = ExperienceViewType.RCHD;

    public override bool isDestroy { get { return true; } }
    public override bool IsShowMoney
    {
        get
        {
            return true;
        }
    }


    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = onCloseClick;
        _itemsScrollview = FindInChild<UIScrollView>("activitys/right");
        items = new List<ExperienceItem>();

        datas = Singleton<ExperienceMode>.Instance.GetActList();
        // The sort is done once here; later tab rebuilds keep this order when placing items.
        datas.Sort(Singleton<ExperienceMode>.Instance.SortCompare);

        none = FindChild("activitys/none");
        grid = FindInChild<UIGrid>("activitys/right/Grid");
        // After every grid layout, such as the rebuild in OnStateChange, the scroll view position
        // is reset.
        grid.onReposition = _itemsScrollview.ResetPosition;
        // Child "0" is both the first item slot and the template cloned when a tab needs more
        // slots.
        itemModel = FindChild("activitys/right/Grid/0");
        togRCHD = FindInChild<UIToggle>("left/ckb_rchd");
        togXSHD = FindInChild<UIToggle>("left/ckb_xshd");
        togJJKQ = FindInChild<UIToggle>("left/ckb_jjkq");
        togWeek = FindInChild<UIToggle>("left/ckb_week");
        togWildBoss = FindInChild<UIToggle>("left/ckb_wildBoss");
        tips1 = FindChild("left/ckb_rchd/tips");
        tips2 = FindChild("left/ckb_xshd/tips");

        // All five toggles share one handler, which uses UIToggle.current to tell them apart.
        togRCHD.onStateChange = togXSHD.onStateChange = togJJKQ.onStateChange = togWeek.onStateChange = togWildBoss.onStateChange = OnStateChange;

        #region 活跃度
        // This is the full scale of the liveness bar: a current value of 60 gives a slider value
        // of 0.5. Chest positions in RetSetLivenessReward use the same scale.
        allLivenessNum = 120;
        slider = FindInChild<UISlider>("activitys/liveness/slider");
        slider.value = (float)Singleton<ExperienceMode>.Instance.CurLivenessValue / allLivenessNum;
        LabMoneyValue = FindInChild<UILabel>("activitys/liveness/moneyValue");
        labActive = FindInChild<UILabel>("activitys/liveness/active");
        labActive.text = string.Format(LanguageManager.GetWord("ExperienceView_200"), Singleton<ExperienceMode>.Instance.CurLivenessValue);
        LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        FindInChild<Button>("activitys/liveness/join").onClick = go=>{
                Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Conversion, (StoreShopConst.StoreType)StoreShopConst.CONVERSION);
            };
        #region 转盘移动控制
        scrollView = FindInChild<UIScrollView>("activitys/right");
        // Dragging cancels any arrow tween so that Update stops pulling the bar back toward the
        // old target.
        scrollView.onDragProcess = delta =>
        {
            NeedTween = false;
            UpdateArrow();
        };

        scrollBar = FindInChild<UIScrollBar>("activitys/arrow");
        leftArrowBtn = FindInChild<Button>("activitys/arrow/btn_prev");
        leftArrowBtn.onClick = OnPrevClick;
        rightArrowBtn = FindInChild<Button>("activitys/arrow/btn_next");
        rightArrowBtn.onClick = OnNextClick;
        // Starting the target at the current value keeps Update from moving the bar before an
        // arrow is pressed.
        scrollBarValue = scrollBar.value;

        // With isFirst true, the first chest row reuses the existing child "0" instead of looking
        // one up by name.
        RetSetLivenessReward(true);
        // itemCount is still 0 here, so both arrows start hidden.
        UpdateArrow();
        #endregion
        #endregion
        goActivitys = FindChild("activitys");

        // The "week" and "wildboss" children are given to the sub-view singletons. Week is hidden
        // and CloseView is called on WildBossView, so neither shows before its tab is chosen.
        GameObject goweek=FindChild("week");
        goweek.SetActive(false);
        Singleton<WeekView>.Instance.gameObject = goweek;
        Singleton<WildBossView>.Instance.gameObject = FindChild("wildboss");
        

        Singleton<WildBossView>.Instance.CloseView();

        labelTitle = FindInChild<UILabel>("bg/biaoti/label");
    }

    /// <summary>
    /// Asks for info on two daily dungeon rows before selecting a tab; the replies come back
    /// through DataUpdatedWithParam as codes 3 and 4.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        getDailyDungeonTimes(136);
        getDailyDungeonTimes(137);

        // Setting a toggle's value fires OnStateChange, which builds the content for that tab.
        switch (openViewType)
        {
            case ExperienceViewType.RCHD:
                togRCHD.value = true;
                break;
            case ExperienceViewType.XSHD:
                togXSHD.value = true;
                break;
            case ExperienceViewType.JJKQ:
                togJJKQ.value = true;
                break;
            case ExperienceViewType.Week:
                togWeek.value = true;
                break;
            case ExperienceViewType.WILDBOSS:
                togWildBoss.value = true;
                break;
        }
    }

    public void OpenView(ExperienceViewType type = ExperienceViewType.RCHD)
    {
        openViewType = type;
        base.OpenView();
    }

    /// <summary>
    /// Looks up the dungeon row, takes its first map id, and asks DailyDungeonControl for info
    /// keyed by that map's subtype.
    /// </summary>
    private void getDailyDungeonTimes(uint id)
    {
        com.game.data.SysDailyActivityDungeonVo data = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysDailyActivityDungeonVo>(id);
        com.game.data.SysMapVo mapData = com.game.manager.BaseDataMgr.instance.GetMapVo(data.map_id[0]);
        Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonControl>.Instance.GetInfo((uint)mapData.subtype);
    }

    #region 转盘滚动
    /// <summary>
    /// Number of items placed for the current tab; the arrows and the step size depend on it.
    /// </summary>
    private int itemCount = 0;
    int index = 0;
    const int SPEED = 1000;
    /// <summary>
    /// Only moves the target back by 1/(itemCount - 4), clamped at 0, and Update animates the
    /// change. With 8 items the step is 0.25.
    /// </summary>
    void OnPrevClick(GameObject go)
    {
        scrollBarValue = scrollBar.value - 1f / (itemCount - 4);
        if (scrollBarValue < 0) scrollBarValue = 0;
        NeedTween = true;
    }

    /// <summary>
    /// The forward step mirrors OnPrevClick and is clamped at 1.
    /// </summary>
    void OnNextClick(GameObject go)
    {
        scrollBarValue = scrollBar.value + 1f / (itemCount - 4);
        if (scrollBarValue > 1) scrollBarValue = 1;
        NeedTween = true;
    }

    void UpdateArrow()
    {
        // Both arrows need more than 4 items. The left arrow hides near the start and the right
        // arrow near the end: with 10 items, left shows above 0.1 and right below 0.9.
        leftArrowBtn.SetActive(itemCount > 4 && scrollBar.value > 1f / itemCount);
        rightArrowBtn.SetActive(itemCount > 4 && scrollBar.value < 1f - 1f / itemCount);
    }
    #endregion

    #region 活跃度


    /// <summary>
    /// Places one chest per SysLivenessVo row along the slider. rowWidth is the background width /
    /// 0.6, and x = -rowWidth/2 + rowWidth * unikey / 120. With a width of 600, rowWidth is 1000
    /// and a unikey of 60 lands at x 0. Each chest is named by its unikey, which SetRewardEffect
    /// and OnClickReward parse back as the threshold id.
    /// </summary>
    private void RetSetLivenessReward(bool isFirst)
    {
        GameObject item = null;
        var livenessList = BaseDataMgr.instance.GetDataListByType<com.game.data.SysLivenessVo>();
        float rowWidth = slider.backgroundWidget.width / 0.6f;
        float rowLeft = -rowWidth * 0.5f;
        for (int i = 0; i < livenessList.Count; i++)
        {
            var data = livenessList[i];
            // On later calls the template has already been renamed, so every row, the first
            // included, is found by its unikey name. A missing chest is cloned from the previous
            // one.
            if (isFirst && item == null)
            {
                item = FindChild("activitys/liveness/slider/items/0");
            }
            else
            {
                var existingChest= FindChild("activitys/liveness/slider/items/" + data.unikey);
                if (existingChest == null)
                {
                    item = NGUITools.AddChild(item.transform.parent.gameObject, item);
                }
                else {
                    item=existingChest ;
                }
            }
            item.name = data.unikey.ToString();
            // The reward string is parsed as integers: index 0 is the goods id and index 1 is the
            // count.
            int[] reward = StringUtils.GetStringToInt(data.reward);
            ItemContainer ic = item.AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods((uint)reward[0], 0);
            ic.setItemCount((uint)reward[1], true);
            ic.updateGoodsSprite();

            UILabel lb = NGUITools.FindInChild<UILabel>(item, "label");
            lb.text = string.Format("[8F602F]{0}[-]", data.unikey + LanguageManager.GetWord("ExperienceView_100"));

            Vector3 pos = item.transform.localPosition;
            pos.x = rowLeft + rowWidth * data.unikey / allLivenessNum;
            item.transform.localPosition = pos;
            SetRewardEffect(ic);
        }
    }
    #endregion
    /// <summary>
    /// Closing this view also closes both sub-views.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        Singleton<WeekView>.Instance.CloseView();
        Singleton<WildBossView>.Instance.CloseView();
    }

    /// <summary>
    /// A chest is claimable when its threshold is at or below the current liveness and RewardInfo
    /// has no entry for it. The icon is grayed while the threshold is above the current liveness.
    /// An existing "r_effect" child is toggled; if there is none, the effect is loaded only when
    /// the chest is claimable. The click handler is attached only to claimable chests.
    /// </summary>
    private void SetRewardEffect(ItemContainer ic)
    {
        if (ic == null) { return; }

        // The name was set to the unikey in RetSetLivenessReward, so it parses back to the
        // threshold.
        ushort id = ushort.Parse(ic.name);
        bool showEffect = id <= Singleton<ExperienceMode>.Instance.CurLivenessValue && !Singleton<ExperienceMode>.Instance.RewardInfo.ContainsKey(id);
        if (ic.spriteIcon != null)
        {
            ic.spriteIcon.IsGray = id > Singleton<ExperienceMode>.Instance.CurLivenessValue;
            if (ic.spriteEffectBackground != null)
            {
                ic.spriteEffectBackground.IsGray = ic.spriteIcon.IsGray;
            }
        }

        GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
        if (eff != null)
        {
            eff.SetActive(showEffect);
        }
        else if (showEffect)
        {
            string effUrl = UrlUtils.GetUIEffectUrl("30054");
            AssetManager.Instance.LoadAsset<GameObject>(effUrl, (GameObject effectPrefab) =>
            {
                // The load is asynchronous, so the callback checks that the view is still open. It
                // also looks for "r_effect" again in case another load already added it.
                if (false == this.IsOpened) return;
                eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                if (eff != null)
                {
                    eff.SetActive(showEffect);
                }
                else if (effectPrefab != null)
                {
                    eff = UnityEngine.MonoBehaviour.Instantiate(effectPrefab) as GameObject;
                    CommonEffectControler.DoGameObject(eff, effUrl);
                    eff.SetActive(false);
                    // Setting transform.parent keeps world scale, so the prefab's local scale is
                    // saved and restored after reparenting.
                    Vector3 s = eff.transform.localScale;
                    eff.transform.parent = ic.transform;
                    eff.transform.localPosition = Vector3.zero;
                    eff.transform.localScale = s;
                    eff.transform.localEulerAngles = Vector3.zero;
                    eff.SetActive(true);
                    eff.name = "r_effect";
                }
            }, null, true);
        }
        if (showEffect)
        {
            ic.onClick = OnClickReward;
        }
        else
        {
            ic.onClick = null;
        }
    }

    /// <summary>
    /// Parses the chest's name back into the threshold id and asks ExperienceControl for that
    /// reward.
    /// </summary>
    private void OnClickReward(GameObject obj)
    {
        Singleton<ExperienceControl>.Instance.GetReward(ushort.Parse(obj.name));
    }
    /// <summary>
    /// Acts only when a toggle turns on. The toggles map to types 1–5. Types 1–3 show the activity
    /// list, and 4 and 5 open WeekView or WildBossView. Choosing XSHD also clears its one-time red
    /// point flag and sends a RedTowerMode request.
    /// </summary>
    private void OnStateChange(bool state)
    {
        if (state)
        {
            int typeChoose = 1;
            if (UIToggle.current == togRCHD)
            {
                typeChoose = 1;
            }
            else if (UIToggle.current == togXSHD)
            {
                Singleton<ExperienceMode>.Instance.onceRedPoint_XSHD = false;
                typeChoose = 2;
                Singleton<RedTowerMode>.Instance.request88_1();
            }
            else if (UIToggle.current == togJJKQ)
            {
                typeChoose = 3;
            }
            else if (UIToggle.current == togWeek)
            {
                typeChoose = 4;
            } else if (UIToggle.current == togWildBoss)
            {
                typeChoose = 5;
            }

            // Everything is hidden first, so that only the chosen content is shown afterwards.
            goActivitys.SetActive(false);
            Singleton<WeekView>.Instance.CloseView();
            Singleton<WildBossView>.Instance.CloseView();
            if (typeChoose < 4)
            {
                goActivitys.SetActive(true);
                labelTitle.text = LanguageManager.GetWord("ExperienceView_300");
            }
            else if (typeChoose == 4)
            {
                Singleton<WeekView>.Instance.OpenView();
                labelTitle.text = LanguageManager.GetWord("ExperienceView_400");
            }
            else if (typeChoose == 5)
            {
                Singleton<WildBossView>.Instance.OpenView();
                labelTitle.text = LanguageManager.GetWord("ExperienceView_500");
            }

            int itemNum = 0;
            itemCount = 0;
            items.Clear();
            // The loop keeps going while rows remain or the grid has children beyond those filled.
            // Extra children from an earlier tab are hidden this way: if the old tab left 6
            // children and the new one matches 2, slots 0–1 are filled and 2–5 hidden.
            for (int i = 0; i < datas.Count || itemNum < grid.transform.childCount; i++)
            {
                if (i < datas.Count)
                {
                    com.game.data.SysDailyActivityVo vo = datas[i];
                    int lv = OpenLevelLimitManager.GetOpenLevel(vo.id);
                    // A row is shown when the player has reached its open level and its type
                    // matches the tab. Tab 3 also lists every row still above the player's level,
                    // whatever its type.
                    if (((lv <= MeVo.instance.Level) && (vo.type == typeChoose) || (lv > MeVo.instance.Level && typeChoose == 3)))
                    {
                        // Slots are reused by index name; a clone of the template is made only
                        // when that slot doesn't exist yet.
                        GameObject item = NGUITools.FindChild(grid.gameObject, itemNum.ToString());
                        if (item == null)
                        {
                            item = NGUITools.AddChild(grid.gameObject, itemModel);
                            item.name = itemNum.ToString();
                        }
                        item.SetActive(true);
                        ExperienceItem ei = new ExperienceItem(datas[i], item);
                        items.Add(ei);
                        itemNum++;
                        itemCount++;
                    }
                }
                else
                {
                    //↓仅仅为了隐藏模板对象
                    NGUITools.FindChild(grid.gameObject, itemNum.ToString()).SetActive(false);
                    itemNum++;
                }
            }

            none.SetActive(items.Count == 0);
            grid.Reposition();
            UpdateArrow();
            // Resetting updateTime makes Update refresh the new items on the next frame.
            updateTime = 0;

            // On first open, an empty tab 1 switches to tab 2 and an empty tab 2 to tab 3; setting
            // the value re-enters this method. Any other empty tab stops the chain.
            if (itemCount > 0)
            {
                isInit = true;
            }
            else if (!isInit)
            {
                if (typeChoose == 1)
                {
                    togXSHD.value = true;
                }
                else if (typeChoose == 2)
                {
                    togJJKQ.value = true;
                }
                else
                {
                    isInit = true;
                }

            }
        }
    }
    /// <summary>
    /// Clearing also clears WeekView.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        Singleton<WeekView>.Instance.Clear();
    }
    private void onCloseClick(GameObject go)
    {
        this.CloseView();
    }
    /// <summary>
    /// Set by the arrow clicks; cleared when the bar arrives or the list is dragged.
    /// </summary>
    private bool NeedTween = false;
    private float updateTime = 0f;
    public override void Update()
    {
        // Each frame the bar moves dis * deltaTime * 20 toward the target, about a third of the
        // gap per frame at 60 fps. It snaps to the target once the gap is under 0.001.
        if (scrollBarValue != scrollBar.value && NeedTween)
        {
            float dis = scrollBarValue - scrollBar.value;
            if (Math.Abs(dis) < 0.001)
            {
                scrollBar.value = scrollBarValue;
                NeedTween = false;
            }
            else
            {
                scrollBar.value += dis * Time.deltaTime * 20;
            }
            UpdateArrow();
        }

        // Runs once per second. It updates every shown item and sets tips1 when any open row has
        // type 1, and tips2 when an open row has type 2 and the XSHD red point flag is still set.
        if (Time.time > updateTime)
        {
            foreach (ExperienceItem item in items)
            {
                item.Update();
            }

            bool daily = false;
            bool xshd = false;

            foreach (com.game.data.SysDailyActivityVo vo in datas)
            {
                if (ExperienceItem.CheckIsOpen(vo.id))
                {
                    if (vo.type == 1)
                    {
                        daily = true;
                    }
                    else if (vo.type == 2 && Singleton<ExperienceMode>.Instance.onceRedPoint_XSHD)
                    {
                        xshd = true;
                    }
                }
            }

            tips1.SetActive(daily);
            tips2.SetActive(xshd);

            //倒计时1秒
            updateTime = Time.time + 1;
        }
    }

    public void ItemOnClick(ExperienceItem item)
    {
        Singleton<ExperienceMode>.Instance.OpenExperieItem(item.id);
    }

    /// <summary>
    /// Counts the items positioned above the given one. With 2 or fewer above, there is no scroll
    /// and the callback runs at once. Near the end (count ≥ items.Count - 2), the target becomes
    /// the item at index Count - 3 in descending-y order, which keeps the scroll from running past
    /// the last rows. The panel then springs by the offset between the item's gou and the panel
    /// center.
    /// </summary>
    public void CenterOnItem(ExperienceItem item, SpringPanel.OnFinished onFinished)
    {
        int count = 0;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].item.transform.localPosition.y > item.item.transform.localPosition.y)
            {
                count++;
            }
        }
        List<ExperienceItem> cAll = new List<ExperienceItem>();
        for (int i = 0; i < items.Count; i++)
        {
            cAll.Add(items[i]);
        }
        cAll.Sort(SortCenterX);
        if (count <= 2)
        {
            onFinished();
            return;
        }
        else if (count >= items.Count - 2)
        {
            item = cAll[items.Count - 3];
        }
        Vector3[] corners = scrollView.panel.worldCorners;
        // worldCorners[0] and [2] are opposite corners of the panel, so their midpoint is its
        // center.
        Vector3 center = (corners[2] + corners[0]) * 0.5f;
        Transform t = scrollView.panel.cachedTransform;
        var offsetA = t.InverseTransformPoint(item.gou.transform.position);
        var offsetB = t.InverseTransformPoint(center);
        var offset = offsetA - offsetB;
        // Offsets on axes the scroll view can't move along are zeroed.
        if (!scrollView.canMoveHorizontally) offset.x = 0f;
        if (!scrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        SpringPanel sp = SpringPanel.Begin(scrollView.panel.cachedGameObject, t.localPosition - offset, 8);
        sp.onFinished = onFinished;
    }

    /// <summary>
    /// Orders items by descending world y of their gou, so the highest comes first.
    /// </summary>
    private int SortCenterX(ExperienceItem l, ExperienceItem r)
    {
        if (l.gou.transform.position.y < r.gou.transform.position.y)
        {
            return 1;
        }
        else if (l.gou.transform.position.y > r.gou.transform.position.y)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Each subscription here is removed in CancelUpdateHandler; both must list the same handlers.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<ExperienceMode>.Instance.dataUpdated += Instance_dataUpdated;
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<ExperienceMode>.Instance.dataUpdated -= Instance_dataUpdated;
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        Singleton<RedTowerMode>.Instance.dataUpdatedWithParam-=DataUpdatedWithParam;
    }

    /// <summary>
    /// DailyDungeonMode codes 3 and 4 carry the remaining count for rows 136 and 137. A
    /// RedTowerMode UPDATE_INFO carries a uint array: element 0 is the state and element 1 the end
    /// time, both applied to item 189.
    /// </summary>
    private void DataUpdatedWithParam(object sender, int code, object param)
    {
        if (sender == Singleton<DailyDungeonMode>.Instance)
        {
            if (code == 3)
            {
                updateDailyDungeonTimes(136, (uint)param);
            }
            else if (code == 4)
            {
                updateDailyDungeonTimes(137, (uint)param);
            }
        }
        else if (sender == Singleton<RedTowerMode>.Instance)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)
            {
                uint[] x = param as uint[];
                foreach (ExperienceItem item in items)
                {
                    if (item.id==(189))
                    {
                        item.curState=((byte)x[0]);
                        item.time_end = (int)x[1];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Passes the remaining count to each matching item, with the flag set only for id 136.
    /// </summary>
    private void updateDailyDungeonTimes(int id, uint remain)
    {
        foreach (ExperienceItem item in items)
        {
            if (item.id == id)
            {
                item.SetRemain(remain,id==136);
            }
        }
    }

    /// <summary>
    /// Code 2 (liveness changed) refreshes the slider, the label and the items, then re-lays the
    /// chests, which also refreshes their effects. Code 3 refreshes only the chest named by
    /// GetRewardId. Code 4 refreshes the coin label.
    /// </summary>
    private void Instance_dataUpdated(object sender, int code)
    {
        if (code == 2)
        {
            slider.value = (float)Singleton<ExperienceMode>.Instance.CurLivenessValue / allLivenessNum;
            labActive.text = string.Format(LanguageManager.GetWord("ExperienceView_600"), Singleton<ExperienceMode>.Instance.CurLivenessValue);
            foreach (ExperienceItem item in items)
            {
                item.UpdateLiveness();
            }
            RetSetLivenessReward(false);
        }
        else if (code == 3)
        {
            SetRewardEffect(FindInChild<ItemContainer>("activitys/liveness/slider/items/" + Singleton<ExperienceMode>.Instance.GetRewardId));
        }
        else if (code == 4)
        {
            LabMoneyValue.text = MeVo.instance.livenessCoin.ToString();
        }
    }
}
