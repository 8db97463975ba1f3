/*
 * Drives the mount panel: a paged list of the player's owned and unowned mounts, a detail pane for
 * the selected mount, and evolution (star-up) with an optional timed auto-repeat. Data arrives
 * through MountMode's dataUpdatedWithParam event. Code 1 rebuilds mData from the server list
 * merged with config rows, then sorts, pages and redraws the menu; codes 2 and 4 refresh the
 * selected mount, and code 3 plays the star effect and schedules the next auto step.
 * OnSlectMountChange fills every widget and rebinds the button handlers to closures over the
 * selected MountData. The auto state (isDoingAuto, curAutoEvolutionMountId, isStopAutoUse) is
 * shared by the evolution methods and reset on open and close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.consts;
using com.game.utils;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.Public.UICommon;
using com.game.module.effect;
using com.game.module.Mall;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Mount;
using Assets.Scripts.com.game.module.Role.Goods;

internal class SingleMountView : BaseView<SingleMountView>
{
    private UILabel labMountName;
    private UILabel labLvl;
    private UISprite qualifications;
    private UILabel qualinLab;
    private UISlider expSlider;
    private UILabel labSpeed;
    /// <summary>
    /// Four talent sliders; a slot is shown only when the mount has an attribute row at that index
    /// whose open switch is nonzero.
    /// </summary>
    private UISlider[] talents;
    private UILabel labAttPre;
    private UILabel[] attrs;
    /// <summary>
    /// Twelve star sprites; slots 4 and 8 use a separate pair of sprite names from the other slots.
    /// </summary>
    private UISprite[] stars;
    private UILabel nextAdd;
    private UILabel sRate;

    private GameObject modelPoint;
    private GameObject have;
    private GameObject noHave;
    private GameObject tips;
    private GameObject tips1;
    private GameObject none;
    public Button btnGet;
    private Button btnShow;
    private UIToggle autoBuy;
    private Button btnEvolution;
    private Button btnOn;
    private Button btnOff;
    private Button help;
    private Button btnFeed;
    private Button btnTrain;
    private Button btnReborn;
    private ItemContainer evolutionItem;

    /// <summary>
    /// Config mount rows with isDouble false, filled once in Init and merged with server data on
    /// every code 1 refresh.
    /// </summary>
    private List<SysMount> smList;

    /// <summary>
    /// Id of the selected mount. Zero means nothing has been selected yet, and then every shown
    /// entry passes UpdateMenu's selection test.
    /// </summary>
    private uint curMountId;
    /// <summary>
    /// Merged owned and unowned entries, sorted by CompareMountData; each page is a slice of five.
    /// </summary>
    private List<MountData> mData = new List<MountData>();
    /// <summary>
    /// Both page numbers are 1-based; totalPage becomes 0 when mData is empty.
    /// </summary>
    private int totalPage = 1;
    private int curPage = 1;

    /// <summary>
    /// Index 0 is the normal evolve label and index 1 is shown while auto evolution runs; the
    /// evolve click handler compares the button text to index 1 to decide whether to stop.
    /// </summary>
    private string[] evolutionBtnLabels = new string[2] { LanguageManager.GetWord("SingleMountView_100"), LanguageManager.GetWord("SingleMountView_200") };

    public SingleMountView()
    {

    }

    private UILabel labelPage;

    private List<GameObject> mountToggles;

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    //自动进阶
    private UIToggle ckbAutoEvolution;
    /// <summary>
    /// Mount the current auto run was started on; if the selection differs when the timer fires,
    /// the run stops.
    /// </summary>
    private uint curAutoEvolutionMountId = 0;
    /// <summary>
    /// Set on each open from the player's VIP level; the auto toggle refuses to turn on while
    /// false.
    /// </summary>
    private bool canUseAutoEvolution = false;
    private bool isDoingAuto = false;  //是否正在自动进阶

    private UILabel lbl_zqtsCount;
    private UIToggle ckbAutoZqts;
    private uint zqtsItemId = 100084;
    private string zqtsItemName = LanguageManager.GetWord("SingleMountView_1600");
    /** 自动使用坐骑天赋书 */
    private bool isAutoUseZqts = false;
    /// <summary>
    /// Set when the talent book runs out during an auto run. doEvolution returns false while it is
    /// set, which ends the run; updateZqtsItem, StopAutoEvolution and unticking the book toggle
    /// clear it.
    /// </summary>
    private bool isStopAutoUse = false;
    /// <summary>
    /// -1 means the bag has not been counted since the view opened; updateZqtsItem then counts once
    /// even with the toggle off.
    /// </summary>
    private int ownZqtsCount = -1;

    private UILabel labelRebornTip;

    /// <summary>
    /// Looks up widgets by child path, wires the press handlers and toggles, starts the async role
    /// model load and loads the filtered mount config.
    /// </summary>
    protected override void Init()
    {

        labelPage = FindInChild<UILabel>("left/page/page");
        mountToggles = new List<GameObject>();
        // Five list slots named 0 to 4 under left/grid, matching the page size of five used by
        // CurPageData and setPageInfo.
        for (int i = 0; i < 5; i++)
        {
            mountToggles.Add(FindChild("left/grid/" + i));
        }
        FindInChild<Button>("left/page/btnLeft").onClick = onBtnLeft;
        FindInChild<Button>("left/page/btnRight").onClick = onBtnRight;
        labMountName = FindInChild<UILabel>("name");
        labLvl = FindInChild<UILabel>("lvl");
        labSpeed = FindInChild<UILabel>("speed");

        qualifications = FindInChild<UISprite>("qualifications");
        qualinLab = FindInChild<UILabel>("bg/shuzi");
        expSlider = FindInChild<UISlider>("exp");
        talents = new UISlider[4];
        for (int i = 0; i < talents.Length; i++)
        {
            talents[i] = FindInChild<UISlider>("talents/" + i);
        }
        labAttPre = FindInChild<UILabel>("attPre");
        attrs = new UILabel[4];
        for (int i = 0; i < attrs.Length; i++)
        {
            attrs[i] = FindInChild<UILabel>("attrs/" + i);
        }

        stars = new UISprite[12];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = FindInChild<UISprite>("have/stars/" + i);
        }

        modelPoint = this.FindChild("model");
        modelPoint.layer = LayerMask.NameToLayer("Mode");
		have = this.FindChild("have");
		have.SetActive(false);
        noHave = this.FindChild("noHave");
        tips = this.FindChild("tips");
        tips1 = this.FindChild("tips1");
        btnShow = this.FindInChild<Button>("btn_show");
        labelRebornTip = this.FindInChild<UILabel>("rebornTip");
        btnGet = noHave.FindInChild<Button>("btn_Evolution");
        autoBuy = this.FindInChild<UIToggle>("have/auto");

        //自动进阶
        ckbAutoEvolution = this.FindInChild<UIToggle>("have/autoEvolution");
        // Ticking the box without permission shows a message and forces the value back to false,
        // so the box can only stay on when canUseAutoEvolution is true.
        ckbAutoEvolution.onStateChange = (isOn) => {
            if (isOn && !canUseAutoEvolution) {
                MessageManager.Show(LanguageManager.GetWord("SingleMountView_2000"));
                ckbAutoEvolution.value = false;
            }
        };
        btnEvolution = this.FindInChild<Button>("have/btn_Evolution");

        btnOn = this.FindInChild<Button>("have/btn_on");
        btnOff = this.FindInChild<Button>("have/btn_off");
        help = this.FindInChild<Button>("have/help");
        nextAdd = this.FindInChild<UILabel>("have/nextAdd");
        sRate = this.FindInChild<UILabel>("have/sRate");

        btnFeed = this.FindInChild<Button>("have/feed");
        btnTrain = this.FindInChild<Button>("have/btn_develop");
        btnReborn = this.FindInChild<Button>("have/btnReborn");
        none = this.FindChild("have/none");
        // AddMissingComponent reuses an existing ItemContainer, so repeated lookups do not stack
        // components.
        evolutionItem = this.FindChild("have/item").AddMissingComponent<ItemContainer>().initContainer();


        // The second argument is the pressed state, so the tips panel is visible only while the
        // button is held.
        help.onPress = (o, s) =>
        {
            tips.SetActive(s);
        };
        FindInChild<UIWidgetContainer>("qualifications").onPress = (o, s) =>
        {
            tips1.SetActive(s);
        };

        loadRoleModel();

        smList = BaseDataMgr.instance.GetDataListByType<SysMount>();
        // Config rows flagged isDouble are dropped here and never reach mData or the list.
        smList = smList.FindAll(o => !o.isDouble);

        //自动使用天赋书
        ckbAutoZqts = this.FindInChild<UIToggle>("have/autoTsww");
        ckbAutoZqts.onStateChange = this.ckbMyjzOnStateChange;
        
        lbl_zqtsCount = this.FindInChild<UILabel>("have/Label");
        // Replaces the word-table default from the field initializer with the goods name of the
        // book item.
        zqtsItemName = BaseDataMgr.instance.getGoodsVo(zqtsItemId).name;
    }



    /// <summary>
    /// Besides the base cleanup, disposes the role display built by loadRoleModel and nulls it, so
    /// the next open builds a new one.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        if (RoleModel != null)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
    }

    public Com.Game.Module.Role.RoleDisplay RoleModel;

    /// <summary>
    /// Builds the display only when there is none or its base object is gone. The model arrives
    /// later through LoadRoleCallBack.
    /// </summary>
    private void loadRoleModel()
    {
        if (RoleModel == null || RoleModel.GoBase == null)
        {

            RoleModel = new Com.Game.Module.Role.RoleDisplay();
            RoleModel.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0,
                new Com.Game.Module.Role.ModelControl(LoadRoleCallBack), 1);
        }
    }

    /// <summary>
    /// If the view closed before the load finished, the loaded object is destroyed. Otherwise the
    /// model is parented under modelPoint, reset to origin and unit scale, and turned 225 degrees
    /// about Y. Its cloth collider is disabled and the cloth children are hidden.
    /// </summary>
    public void LoadRoleCallBack(GameObject go)
    {
        if (!IsOpened && go != null)
        {
            GameObject.Destroy(go);
            return;
        }
        if (RoleModel != null && RoleModel.GoBase != null)
        {
            RoleModel.GoBase.transform.parent = modelPoint.transform;

            NGUITools.SetActive(RoleModel.GoBase, true);

            RoleModel.GoBase.transform.localPosition = Vector3.zero;
            RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225, Vector3.up);

            RoleModel.GoBase.transform.localScale = Vector3.one;

            RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
            {
                RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs on every open. Auto evolution is allowed only at VIP 8 or above, and both auto toggles
    /// start unticked.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        curAutoEvolutionMountId = 0;
        canUseAutoEvolution = MeVo.instance.vip >= 8;
        ckbAutoEvolution.value = false;
        ckbAutoZqts.value = false;
        ownZqtsCount = -1;
    }

    /// <summary>
    /// Clearing isDoingAuto makes a pending auto timer callback return without sending another
    /// request.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        //取消自动进阶
        isDoingAuto = false;
        curAutoEvolutionMountId = 0;
    }

    /// <summary>
    /// Must stay paired with CancelUpdateHandler so a closed view is not refreshed by MountMode
    /// events.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        MountMode.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override void CancelUpdateHandler()
    {
        MountMode.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

    /// <summary>
    /// 当前界面需要显示的数据
    /// </summary>
    /// <value>The current page data.</value>
    public List<MountData> CurPageData
    {
        // Returns the slice for curPage. With 12 mounts and totalPage 3, pages 1 and 2 take five
        // each, and page 3 takes 12 - 2*5 = 2 entries starting at index 10.
        get
        {
            int count = 5;
            if (curPage == totalPage)
            {
                count = mData.Count - (curPage - 1) * 5;
            }
            return mData.GetRange((curPage - 1) * 5, count);
        }
    }


    /// <summary>
    /// 请求数据完成时调用
    /// </summary>
    /// <param name="param">Parameter.</param>
    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        if (code == 1)
        {
            //请求坐骑界面返回
            Singleton<MountMode>.Instance.SingleMountDataReps = true;
            Singleton<MountView>.Instance.SetVisible();
            //获取已有坐骑信息
            var mountList = param as List<PCustomDataType.PMount>;
            // mData is rebuilt from scratch on each code 1, so the entries are new objects each
            // time.
            mData.Clear();
            if (mountList != null)
            {
                foreach (PCustomDataType.PMount mount in mountList)
                {
                    // Mounts closed for display are skipped here and again in the config merge, so
                    // they never appear.
                    if (GameConfig.IsDisplayClose(mount.mountId, DisplayCloseType.Mount))
                    {
                        continue;
                    }
                    MountData md = new MountData();
                    md.hav = true;
                    md.mountId = mount.mountId;
                    md.star = mount.star;
                    md.grade = mount.grade;
                    md.lvl = mount.lvl;
                    md.exp = mount.exp;
                    md.reborn = mount.transLvl;
                    mData.Add(md);
                }
            }
            //和配置数据合并
            foreach (SysMount sm in smList)
            {
                if (GameConfig.IsDisplayClose(sm.id, DisplayCloseType.Mount))
                {
                    continue;
                }
                var md = mData.Find(mu => mu.mountId == sm.id);
                if (md == null)
                {
                    md = new MountData();
                    mData.Add(md);
                    md.mountId = sm.id;
                    md.fightPoint = MountMode.DefFightPoint(sm.id);
                }
                // Each row copies a config att row into a new four-slot array: [0] attribute type,
                // [1] talent, [2] open switch, [3] shown value. Config rows longer than four would
                // make CopyTo throw.
                md.attrs = new uint[sm.att.Length][];
                for (int i = 0; i < md.attrs.Length; i++)
                {
                    md.attrs[i] = new uint[4];
                    sm.att[i].CopyTo(md.attrs[i], 0);
                    // Starting value from type and talent, which is what unowned mounts keep.
                    md.attrs[i][3] = (uint)MountMode.talentToAttr(md.attrs[i][0], md.attrs[i][1]);
                }
                if (md.hav)
                {
                    // hav is set only for entries built from this same list, so the matching
                    // server mount is found for owned entries.
                    var pm = param as List<PCustomDataType.PMount>;
                    var pmount = pm.Find(tmd => tmd.mountId == sm.id);
                    for (int i = 0; i < md.attrs.Length; i++)
                    {
                        var value = GetAttr(md.attrs[i][0], pmount.attr);
                        // A zero in the server attribute block means no value was sent for that
                        // type, so it is computed from the talent of the same type and the level.
                        if (value == 0)
                        {
                            var t = pmount.talent.Find(tpk => tpk.key == md.attrs[i][0]);
                            md.attrs[i][3] = (uint)MountMode.GetMountAttrToTalentAndLvl(md.attrs[i][0], t != null ? t.val : md.attrs[i][1], pmount.lvl);
                        }
                        else
                        {
                            md.attrs[i][3] = (uint)GetAttr(md.attrs[i][0], pmount.attr);
                        }
                    }
                    
                    // Server talents overwrite the config talents only after the values are
                    // computed, so the talent sliders show the server numbers.
                    for (int i = 0; i < md.attrs.Length; i++)
                    {
                        var a = pmount.talent.Find(tpk => tpk.key == md.attrs[i][0]);
                        if (a != null)
                        {
                            md.attrs[i][1] = a.val;
                        }
                    }
                    // Fight point is recomputed after values and talents are both final.
                    md.fightPoint = MountMode.GetMountFightPoint(md);
                }
                md.sysMount = sm;
            }
            // Sorting comes before setPageInfo, because the page of the selected mount is found by
            // its sorted index.
            mData.Sort(CompareMountData);
            setPageInfo();
            UpdateMenu();

            // One-shot hook: it runs after this refresh and is then cleared so later refreshes
            // skip it.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }
        else if (code == 2)
        {
            //请求打开界面之后的返回
            uint mouid = (uint)param;
            if (curMountId == mouid)
            {
                //刷新数据
                MountData mountData = mData.Find(mu => mu.mountId == mouid);
                OnSlectMountChange(mountData);
            }
        }
        else if (code == 3)
        {
            byte star = (byte)param;
            MountData data = mData.Find(mu => mu.mountId == curMountId);
            if (data!=null)
            {
                ShowStarEffect(data, star);
            }
            doAutoEvolution();
        }
        else if (code == 4) {
            //坐骑重生成功
            uint mountId = (uint)param;
            MountData data = mData.Find(o => o.mountId == mountId);
            PCustomDataType.PMount pmount = MountMode.Instance.MountList.Find(o => o.mountId == mountId);
            data.reborn = pmount.transLvl;

            for (int i = 0; i < data.attrs.Length; i++)
            {
                var a = pmount.talent.Find(tpk => tpk.key == data.attrs[i][0]);
                if (a != null)
                {
                    data.attrs[i][1] = a.val;
                }
            }
            if (curMountId == mountId)
            {
                OnSlectMountChange(data);

            }

        }
    }

    /// <summary>
    /// Example: 12 entries give ceil(2.4) = 3 pages. curPage returns to 1 unless the selected mount
    /// is found; at index 7 it lands on page 7/5 + 1 = 2.
    /// </summary>
    private void setPageInfo()
    {
        if (mData.Count > 0)
        {
            totalPage = (int)Math.Ceiling(mData.Count / 5.0);
        }
        else
        {
            totalPage = 0;
        }
        curPage = 1;
        if (curMountId > 0)
        {
            for (int i = 0; i < mData.Count; i++)
            {
                var mt = mData[i];
                if (mt.mountId == curMountId)
                {
                    curPage = i / 5 + 1;
                }
            }
        }
    }

    /// <summary>
    /// Both page buttons do nothing at the ends of the range, so curPage stays within 1..totalPage.
    /// </summary>
    private void onBtnLeft(GameObject go = null)
    {
        if (curPage > 1)
        {
            curPage--;
            UpdateMenu();
        }
    }

    private void onBtnRight(GameObject go = null)
    {
        if (curPage < totalPage)
        {
            curPage++;
            UpdateMenu();
        }
    }

    


    /// <summary>
    /// Fills the five slots from CurPageData and hides the unused ones. It then selects the current
    /// mount, or the first entry if the current mount is not on this page.
    /// </summary>
    private void UpdateMenu()
    {
        labelPage.text = curPage + "/" + totalPage;
        var mountList = CurPageData;
        bool noneSelected = true;
        for (int i = 0; i < 5; i++)
        {
            var tog = mountToggles[i];
            if (i < mountList.Count)
            {
                tog.SetActive(true);
                MountData mountData = mountList[i];
                SysMount sysMount = mountData.sysMount;
                // Each slot is renamed to its index on every refresh.
                tog.name = i.ToString();
                var lab = NGUITools.FindInChild<UILabel>(tog, "name");
                lab.text = sysMount.name;
                lab.color = mountData.hav ? ColorConst.Color2_color : ColorConst.Color3_color;
                var fightPointLab = NGUITools.FindInChild<UILabel>(tog, "fightPoint");
                fightPointLab.text = LanguageManager.GetWord("SingleMountView_300") + mountData.fightPoint;
                fightPointLab.color = mountData.hav ? ColorConst.Color1_color : ColorConst.Color3_color;
                var ico = NGUITools.FindInChild<UISprite>(tog, "head");
                ico.IsGray = !mountData.hav;
                ico.SetItemIcon(sysMount.head_pic[mountData.imageIndex]);
                var pzk = NGUITools.FindInChild<UISprite>(tog, "pzk");
                pzk.spriteName = UIUtils.getItemFrameNameByColor(mountData.PZK);
                int itCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(sysMount.soul_id);
                var tips = NGUITools.FindInChild<UISprite>(tog, "tips");
                // The tips sprite is shown for an unowned mount once the bag holds at least
                // compound_soul of its soul item, meaning it can be combined now.
                NGUITools.SetActive(tips, !mountData.hav && !(itCount < sysMount.compound_soul));
                var tg = tog.GetComponent<UIToggle>();
                // The handler is replaced on every refresh so it captures this page's entry. The
                // UIToggle.current check reacts only when this toggle is the one changing.
                tg.onStateChange = state =>
                {
                    if (state && UIToggle.current == tg)
                    {
                        OnSlectMountChange(mountData);
                    }
                };
                // When the toggle is already on, the detail refresh is called directly instead of
                // relying on the value assignment below to trigger it.
                if (mountData.mountId == curMountId || curMountId == 0)
                {
                    if (tg.value == true)
                    {
                        OnSlectMountChange(mountData);
                    }

                    tg.value = true;
                    noneSelected = false;
                }
            }
            else { tog.SetActive(false); }
        }

        // Fallback when the selected mount is on another page: the first slot is forced on and
        // shown.
        if (noneSelected && mountList.Count > 0)
        {
            mountToggles[0].GetComponent<UIToggle>().value = true;
            OnSlectMountChange(mountList[0]);
        }
    }


    /// <summary>
    /// One effect id is used when the star rose, the other when it did not. The position is the
    /// higher of the old and new star, at least 1: old 3, new 4 puts it on stars[3]; old 0, new 0
    /// puts it on stars[0].
    /// </summary>
    private void ShowStarEffect(MountData data, byte newStar)
    {
        int effectId = 30062;
        if (newStar <= data.star)
        {
            effectId = 30063;
        }
        int index = Math.Max(1, (int)Math.Max(data.star, newStar));

        EffectMgr.Instance.CreateUIEffect(effectId.ToString(), stars[index - 1].transform.position);
    }

    /// <summary>
    /// 排序
    /// 顺序：未拥有且可合成在前,majic(3);坐骑为当前坐骑,fightPoint;
    /// 拥有,fightPoint;不拥有,评分从高到低,fightPoint
    /// </summary>
    /// <param name="md1"></param>
    /// <param name="md2"></param>
    /// <returns></returns>
    private int CompareMountData(MountData md1, MountData md2)
    {
        int result = 0;
        result = (md2.canCompound && !md2.hav).CompareTo(md1.canCompound && !md1.hav);
        if (result != 0)
            return result;
        result = (MeVo.instance.MountId == md2.mountId).CompareTo(MeVo.instance.MountId == md1.mountId);
        if (result != 0)
        {
            return result;
        }
        result = (md2.hav).CompareTo(md1.hav);
        if (result != 0)
        {
            return result;
        }
        result = md2.fightPoint.CompareTo(md1.fightPoint);

        return result;
    }

    /// <summary>
    /// 坐骑更改
    /// </summary>
    /// <param name="data"></param>
    private void OnSlectMountChange(MountData data)
    {
        if (data == null)
        {
            return;
        }

        if (data.reborn == 0)
        {
            labelRebornTip.text = ColorUtils.GetColorText("[4e321e]", LanguageManager.GetWord("SingleMountView_2100"));
        }
        else
        {
            labelRebornTip.text = MountMode.Instance.GetRebornString(data.reborn, true);
        }

        curMountId = data.mountId;

        SysMount mountData = data.sysMount;
        // The preview model is switched to the mount at the grade derived from its star count.
        MountMode.Instance.DoMountRadio(data.mountId, RoleModel.GetVo());
        RoleModel.ChangeMount(data.mountId, MountMode.GetGradeFromStar(data.mountId, data.star), 0, RoleModel.GetVo().MountRatio);

        have.SetActive(data.hav);
        noHave.SetActive(!data.hav);


        // imageIndex 0, 1 and anything else pick a name prefix and a matching colour.
        labMountName.text = (data.imageIndex == 0 ? LanguageManager.GetWord("SingleMountView_400") : data.imageIndex == 1 ? LanguageManager.GetWord("SingleMountView_500") : LanguageManager.GetWord("SingleMountView_600")) + mountData.name;
        labMountName.color = data.imageIndex == 0 ? ColorConst.Color2_color
            : data.imageIndex == 1 ? ColorConst.PURPLE_COLOR
            : ColorConst.ORANGE_COLOR;
        labLvl.text = "Lv." + data.lvl;

        this.qualifications.spriteName = data.QualSp;
        this.qualinLab.text = data.AllTalent.ToString(); 

        var grow = BaseDataMgr.instance.GetDataById<SysMountGrow>(data.lvl);
        // Experience bar against the SysMountGrow row keyed by the mount level.
        expSlider.value = (float)data.exp / grow.exp;
        expSlider.FindInChild<UILabel>("label").text = data.exp + "/" + grow.exp;

        // The format string shows a sign for positive values: 5 gives "+5", -3 gives "-3", 0 gives
        // "0".
        labSpeed.text = string.Format(LanguageManager.GetWord("SingleMountView_700"), (mountData.speed[data.imageIndex] / 100).ToString("+#;-#;0"));

        btnShow.onClick = o =>
        {
            Singleton<MountPreviewView>.Instance.OpenView(mountData, data.hav ? MountMode.GetGradeFromStar(data.mountId, data.star) : (byte)0,data.grade);
        };
        // Star rows are keyed mountId*100 + star; mount 12 at star 3 reads row 1203.
        var ms = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
        // The star bonus is shown as a percent and also feeds each attribute's extra value below.
        var rate = ms.plus / 100;
        labAttPre.text = "(+" + rate + "%)";
        for (int i = 0; i < talents.Length; i++)
        {
            //属性开关
            bool hasOpen = i < data.attrs.Length && data.attrs[i][2] != 0;
            talents[i].gameObject.SetActive(hasOpen);
            attrs[i].gameObject.SetActive(hasOpen);
            uint rateMax = 0;
            // The talent cap comes from the attribute table for the current reborn level; the slot
            // [2] of the row whose type matches is the slider maximum.
            uint[][] mountAttribute = Singleton<MountMode>.Instance.GetAtt(data.mountId, data.reborn);
            foreach (uint[] attributeItem in mountAttribute)
            {
                if (i < data.attrs.Length && attributeItem[0] == data.attrs[i][0])
                {
                    rateMax = attributeItem[2];

                }
            }
            if (hasOpen)
            {
                string attributeName = LanguageManager.GetWord("Role.Attr" + data.attrs[i][0]);
                talents[i].value = (float)data.attrs[i][1] / rateMax;
                talents[i].FindInChild<UILabel>("desc").text = attributeName + LanguageManager.GetWord("SingleMountView_800");
                talents[i].FindInChild<UILabel>("label").text = data.attrs[i][1] + "/" + rateMax;

                attrs[i].text = attributeName + ":";
                attrs[i].FindInChild<UILabel>("value").text = data.attrs[i][3].ToString();
                // Extra value is ceil(value * rate / 100); a value of 250 with rate 8 gives +20.
                attrs[i].FindInChild<UILabel>("add").text = "+" + Math.Ceiling(data.attrs[i][3] * rate / 100.0);
            }
                
        }
        if (data.hav)
        {         
            //坐骑星级
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < data.star)
                {
                    stars[i].spriteName = "star80";
                    if (i == 4 || i == 8)
                    {
                        stars[i].spriteName = "star80_3";
                    }
                }
                else
                {
                    stars[i].spriteName = "star80_2";
                    if (i == 4 || i == 8)
                    {
                        stars[i].spriteName = "star80_4";
                    }
                }
            }
            // A star row that lists no goods hides the evolve controls and shows the none marker
            // instead.
            SetEvolution(ms.goods.Length > 0);
            if (ms.goods.Length > 0)
            {
                // Recounts the talent book in the bag each time evolve controls are shown.
                updateZqtsItem(false);
                float plus = ms.plus_every / 100;

                float proRate = ms.pro / 100;
                proRate = CommonMode.Instance.GetfloatMinValue(proRate);
                string serverAdd = string.Empty;
                // A nonzero server bonus is appended in green as val/100 percent, so 250 shows as
                // +2.5%.
                if (MountMode.Instance.ListAddRate != null)
                {
                    var ServerAdd = MountMode.Instance.ListAddRate.Find(o => o.key == ms.id);
                    if (ServerAdd != null)
                    {
                        uint ad = ServerAdd.val;
                        if (ad != 0)
                        {
                            serverAdd = ColorUtils.GetColorText("[279800]", "+" + (float)ad / 100 + "%");
                        }
                    }
                }
                var goldRate = Assets.Scripts.com.game.module.GlobalBuffMode.Instance.GetMountEvolveRateAdd(data.star, proRate);
                nextAdd.text = plus + "%";
                sRate.text = "[4e321e]" + proRate + "%[-]" + Assets.Scripts.com.game.module.GlobalBuffMode.Instance.ToAddString(goldRate) + serverAdd;

                uint goodsId = (uint)ms.goods[0];
                int cnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
                int need = ms.goods[1];
                evolutionItem.setGoods((uint)ms.goods[0], 0, true);
                evolutionItem.labelNumber.text = cnt + "/" + need;
                evolutionItem.updateGoodsSprite();
                string itemName = evolutionItem.ItemVo.name;
                // The first branch stops a running auto run. Below level 30 a confirm dialog can
                // open the feed view instead; otherwise doEvolution is called.
                btnEvolution.onClick = o =>
                {
                    if (btnEvolution.label.text == evolutionBtnLabels[1])
                    {
                        //停止自动进阶
                        StopAutoEvolution();
                    }
                    else if (data.lvl < 30)
                    {
                        ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("SingleMountView_900")+ "[ff0000]" + LanguageManager.GetWord("SingleMountView_1000"), "OK_CANCEL",
                        () => { Singleton<MountFeedView>.Instance.OpenView(data.mountId); }
                        , LanguageManager.GetWord("SingleMountView_1100"), null, LanguageManager.GetWord("SingleMountView_1200"));
                    }
                    else
                    {
                        doEvolution();
                    }
                };
            }
            btnOn.onClick = o =>
            {
                Singleton<MountControl>.Instance.MountRide(data.mountId
                    , MountMode.GetGradeFromStar(data.mountId, data.star));
            };
            btnOff.onClick = o =>
            {
                Singleton<MountControl>.Instance.MountRide(data.mountId, 0);
            };
            // Only one of ride and dismount is visible, chosen by whether this mount is the one
            // the player rides.
            btnOff.SetActive(MeVo.instance.MountId == data.mountId);
            btnOn.SetActive(!btnOff.gameObject.activeSelf);
            bool talentIsFull = MountMode.Instance.IsTalentFull(data.mountId);
            bool isMaxReborn = false;
            // There is no attribute table for the next reborn level, so reborn is at its maximum.
            if (MountMode.Instance.GetAtt(data.mountId, (byte)(data.reborn + 1)) == null)
            {
                isMaxReborn = true;
            }
            else
            {
                isMaxReborn = false;
            }
            // Train shows while talents are not full. Reborn shows only once they are full and a
            // further reborn level exists.
            btnTrain.SetActive(!talentIsFull);
            if (talentIsFull)
            {
                btnReborn.SetActive(!isMaxReborn);
            }
            else
            {
                btnReborn.SetActive(false);
            }
            btnTrain.onClick = click =>
            {
                Singleton<MountTrainView>.Instance.OpenView(data.mountId);
            };
            btnFeed.onClick = click =>
            {
                Singleton<MountFeedView>.Instance.OpenView(data.mountId);
            };
            btnReborn.onClick = o =>
            {
                Singleton<com.game.module.Mount.MountRebornView>.Instance.OpenView(data.mountId);
            };
        }
        else
        {
			// Unowned branch: shows the soul item and the progress toward compound_soul.
			ItemContainer it = NGUITools.FindChild(noHave, "item").AddMissingComponent<ItemContainer>().initContainer();
			it.setGoods(mountData.soul_id, 0, true);
			it.updateGoodsSprite();
            int itNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(mountData.soul_id);
            noHave.FindInChild<UISlider>("num").value = (float)itNum / mountData.compound_soul;
            noHave.FindInChild<UILabel>("num/label").text = itNum + "/" + mountData.compound_soul;
            btnGet.label.text = itNum < mountData.compound_soul ? LanguageManager.GetWord("SingleMountView_1400")
                : LanguageManager.GetWord("SingleMountView_1300");
            // Short of souls, the button opens the get-guide for the soul item, or shows a message
            // when the item has no guide row. With enough souls it requests the mount.
            btnGet.onClick = o =>
            {
                if (itNum < mountData.compound_soul)
                {
                    if (BaseDataMgr.instance.GetDataById<SysGuideProduct>(mountData.soul_id) == null)
                    {
                        MessageManager.Show(LanguageManager.GetWord("SingleMountView_1500"));
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(mountData.soul_id);
                    }
                }
                else
                {
                    Singleton<MountControl>.Instance.GetMount(data.mountId);
                }
            };
        }
    }

    //实现新手引导
    public void UpStatus()
    {
        btnTrain.SetActive(false);
        btnReborn.SetActive(true);
    }

    /// <summary>
    /// 进阶
    /// </summary>
    private bool doEvolution()
    {
        MountData data = mData.Find(mu => mu.mountId == curMountId);
        var sms = BaseDataMgr.instance.GetDataById<SysMountStar>(data.mountId * 100 + data.star);
        if (sms == null || sms.goods == null || sms.goods.Length < 2) return false;

        if (isStopAutoUse) {
            return false;
        }

        uint goodsId = (uint)sms.goods[0];
        int cnt = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
        int need = sms.goods[1];

        // With auto-buy, the buy view decides: its first callback sends the request and its second
        // stops auto evolution.
        if (autoBuy.value)
        {
            Singleton<MallMode>.Instance.ShowAutoBuyView(goodsId, "BuyMountEvolutionGoods",false,delegate
            {
                requsetEvolution(data.mountId, autoBuy.value);
            }, delegate
            {
                StopAutoEvolution();
            });
        }
        else
        {
            // Short of items without auto-buy, the get-guide opens and nothing is sent.
            if (need > cnt)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                return false;
            }
            else
            {
                requsetEvolution(data.mountId, autoBuy.value);
            }
        }
        return true;
    }

    /// <summary>
    /// Auto mode is fixed at send time from permission and the toggle, and the mount is recorded so
    /// a later selection change can be detected.
    /// </summary>
    private void requsetEvolution(uint mountId, bool value) {
        isDoingAuto = canUseAutoEvolution && ckbAutoEvolution.value;
        if (isDoingAuto)
        {
            curAutoEvolutionMountId = curMountId;
        }
        Singleton<MountControl>.Instance.MountEvolv(mountId, value, ckbAutoZqts.value); 
    }

    /// <summary>
    /// 没有坐骑和进阶完成时隐藏一些进阶信息
    /// </summary>
    /// <param name="show"></param>
    private void SetEvolution(bool show) {
        ckbAutoZqts.SetActive(show);
        NGUITools.SetActive(lbl_zqtsCount, show);
        help.gameObject.SetActive(show);
        btnEvolution.gameObject.SetActive(show);
        evolutionItem.gameObject.SetActive(show);
        nextAdd.gameObject.SetActive(show);
        sRate.gameObject.SetActive(show);
        autoBuy.gameObject.SetActive(show);
        ckbAutoEvolution.gameObject.SetActive(show);
        none.SetActive(!show);
        SetBtnEvolutionLabel();
    }

    /// <summary>
    /// 设置进阶按钮是否显示文本
    /// </summary>
    private void SetBtnEvolutionLabel() {
        btnEvolution.label.text = isDoingAuto ? evolutionBtnLabels[1] : evolutionBtnLabels[0];
    }

    /// <summary>
    /// 停止自动进阶
    /// </summary>
    public void StopAutoEvolution() {
        if (this.gameObject == null || !IsOpened) {
            return;
        }
        if (isDoingAuto) {
            isStopAutoUse = false;
            isDoingAuto = false;
            curAutoEvolutionMountId = 0;
            SetBtnEvolutionLabel();
        }
    }

    /// <summary>
    /// Runs after each star result. Only while an auto run is active, it waits half a second and
    /// checks again, because the view may have closed, the box may be unticked or the selection may
    /// have changed; then it sends the next request.
    /// </summary>
    void doAutoEvolution() {
        if (!(isDoingAuto && canUseAutoEvolution && curAutoEvolutionMountId > 0)) {
            return;
        }
        vp_Timer.In(.5f, () => {
            if (this.gameObject == null || !IsOpened || !isDoingAuto) {
                return;
            }
            if (!ckbAutoEvolution.value) {
                StopAutoEvolution();
                return;
            }
            if (curMountId != curAutoEvolutionMountId) {
                //从列表里切换了坐骑
                StopAutoEvolution();
                return;
            }
            bool sent = doEvolution();
            if (!sent) {
                StopAutoEvolution();
            }
        });
    }

    /// <summary>
    /// 获取属性值
    /// </summary>
    /// <param name="type"></param>
    /// <param name="att"></param>
    /// <returns></returns>
    public ulong GetAttr(uint type, PCustomDataType.PBaseAttr att)
    {
        switch ((Assets.Scripts.com.game.consts.PropertyConst)type)
        {
            case Assets.Scripts.com.game.consts.PropertyConst.hp:
                return att.hpFull;
            case Assets.Scripts.com.game.consts.PropertyConst.mp:
                return att.mpFull;
            case Assets.Scripts.com.game.consts.PropertyConst.att_p_min:
                return att.attPMin;
            case Assets.Scripts.com.game.consts.PropertyConst.att_p_max:
                return att.attPMax;
            case Assets.Scripts.com.game.consts.PropertyConst.att_m_min:
                return att.attMMin;
            case Assets.Scripts.com.game.consts.PropertyConst.att_m_max:
                return att.attMMax;
            case Assets.Scripts.com.game.consts.PropertyConst.luck:
                return att.luck;
            case Assets.Scripts.com.game.consts.PropertyConst.def_p:
                return att.defP;
            case Assets.Scripts.com.game.consts.PropertyConst.def_m:
                return att.defM;
            case Assets.Scripts.com.game.consts.PropertyConst.def_re:
                return att.defRe;
            case Assets.Scripts.com.game.consts.PropertyConst.hit:
                return att.hit;
            case Assets.Scripts.com.game.consts.PropertyConst.dodge:
                return att.dodge;
            case Assets.Scripts.com.game.consts.PropertyConst.crit:
                return att.crit;
            case Assets.Scripts.com.game.consts.PropertyConst.flex:
                return att.flex;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_re_p:
                return att.hurtReP;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_re_m:
                return att.hurtReM;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_re:
                return att.hurtRe;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_p:
                return att.hurtP;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_m:
                return att.hurtM;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt:
                return att.hurt;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_final:
                return att.hurtFinal;
            case Assets.Scripts.com.game.consts.PropertyConst.speed:
                return att.speed;
            case Assets.Scripts.com.game.consts.PropertyConst.att_speed:
                return att.attSpeed;
            case Assets.Scripts.com.game.consts.PropertyConst.hp_cur:
                return att.hpCur;
            case Assets.Scripts.com.game.consts.PropertyConst.mp_cur:
                return att.mpCur;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_fire_wall:
                return att.hurtFireWall;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_thunder:
                return att.hurtThunder;
            case Assets.Scripts.com.game.consts.PropertyConst.hurt_ice_frost:
                return att.hurtIceFrost;
            default: return 0;
        }
    }

    /// <summary>
    /// Always clears isStopAutoUse first. With the book toggle on, it recounts the bag. With none
    /// left during auto it unticks both boxes and sets isStopAutoUse so the next doEvolution
    /// returns false; outside auto it only unticks the book box. The label shows count/1, red when
    /// below 1.
    /// </summary>
    private void updateZqtsItem(bool autoUpdate = false) {
        isStopAutoUse = false;
        if (autoUpdate && !ckbAutoZqts.value) {
            return;
        }
        if (ckbAutoZqts.value) {
            ownZqtsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(zqtsItemId);
            lbl_zqtsCount.text = ColorUtils.GetColorText((1 > ownZqtsCount) ? "[ff0000]" : "[FFFFFF]", ownZqtsCount + "/" + 1);
            isAutoUseZqts = ownZqtsCount >= 1;
            if (!isAutoUseZqts && isDoingAuto) {
                MessageManager.Show(zqtsItemName + LanguageManager.GetWord("SingleMountView_1700"));
                ckbAutoZqts.value = false;
                //背包没有天赋书时，停止计算进阶
                isStopAutoUse = true;
                ckbAutoEvolution.value = false;
            }
            else if (!isAutoUseZqts) {
                MessageManager.Show(zqtsItemName + LanguageManager.GetWord("SingleMountView_1800"));
                ckbAutoZqts.value = false;
            }
        }
        else if (ownZqtsCount == -1) {
            ownZqtsCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(zqtsItemId);            
        }
        lbl_zqtsCount.text = ColorUtils.GetColorText((1 > ownZqtsCount) ? "[ff0000]" : "[FFFFFF]", ownZqtsCount + "/" + 1);
    }

    /// <summary>
    /// Ticking checks the bag at once and unticks with a message when no book is held. Unticking
    /// clears both book flags.
    /// </summary>
    private void ckbMyjzOnStateChange(bool state) {
        if (state) {
            int ownCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(zqtsItemId);
            if (ownCount >= 1) {
                isAutoUseZqts = true;
            }
            else {
                MessageManager.Show(zqtsItemName + LanguageManager.GetWord("SingleMountView_1900"));
                ckbAutoZqts.value = false;
            }
        }
        else {
            isAutoUseZqts = false;
            isStopAutoUse = false;
        }
    }
}
