/*
 * Shows the double-seat mounts from the mount table in pages of five slots, previews the selected
 * one on the player's own character model and drives the buy or ride button for it. Nothing is
 * listed until LoveMode raises code 18 with the list of owned mount ids. That handler filters and
 * sorts the mounts into mData, picks the page holding the current mount and redraws the slots. Any
 * selection, by click or during a redraw, goes through OnSlectMountChange, which records
 * curMountId for later sorts, page picks, Buy and MountRide. Code 19 redraws the selected mount as
 * owned.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.Love;

internal class DoubleMountView : BaseView<DoubleMountView>
{
    /// <summary>
    /// Every double mount from the data table, unfiltered; code 19 looks mounts up here, while
    /// mData holds the displayed subset.
    /// </summary>
    private List<SysMount> mountList;

    private UIGrid grid;

    private GameObject modelPoint;

    private UILabel labMoney;

    private UILabel labTxt;

    private UILabel labEnd;

    private Button btnBuy;

    private UILabel labelAttr;

    private UILabel labelPage;

    /// <summary>
    /// The five fixed slot objects list/grid/0 to list/grid/4; the page size of 5 used in
    /// CurPageData, setPageInfo and UpdateMenu has to match this count.
    /// </summary>
    private List<GameObject> mountToggles;

    /// <summary>
    /// Owned mount ids from the last code-18 event; UpdateMenu reads it with no null check, so the
    /// menu can only be drawn after that event has arrived.
    /// </summary>
    private List<uint> plist;

    public RoleDisplay RoleModel;

    /// <summary>
    /// Id of the selected mount; 0 means nothing has been picked yet, which lets UpdateMenu have a
    /// slot claim the selection.
    /// </summary>
    private uint curMountId;

    /// <summary>
    /// Page count and the 1-based page shown; totalPage is 0 when no mount is displayed.
    /// </summary>
    private int totalPage = 1;

    private int curPage = 1;

    /// <summary>
    /// Mounts actually listed: mountList minus those GameConfig hides, sorted by CompareMountData.
    /// </summary>
    private List<SysMount> mData = new List<SysMount>();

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

    public List<SysMount> CurPageData
    {
        get
        {
            // Every page but the last holds five entries and the last takes the remainder, e.g. 12
            // mounts on page 3 give 12 - 2*5 = 2 and GetRange(10, 2). With no mounts, totalPage is
            // 0, so page 1 counts as the last page and the range is empty.
            int count = 5;
            if (this.curPage >= this.totalPage)
            {
                count = this.mData.Count - (this.curPage - 1) * 5;
            }
            return this.mData.GetRange((this.curPage - 1) * 5, count);
        }
    }

    /// <summary>
    /// Looks up the widgets once, wires the paging buttons and starts loading the character model;
    /// the slot contents are filled later by the code-18 handler.
    /// </summary>
    protected override void Init()
    {
        labelPage = FindInChild<UILabel>("list/page/page");
        mountToggles = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            mountToggles.Add(FindChild("list/grid/" + i));
        }
        FindInChild<Button>("list/page/btnLeft").onClick = new UIWidgetContainer.VoidDelegate(onBtnLeft);
        FindInChild<Button>("list/page/btnRight").onClick = new UIWidgetContainer.VoidDelegate(onBtnRight);
        List<SysMount> dataListByType = BaseDataMgr.instance.GetDataListByType<SysMount>();
        this.mountList = dataListByType.FindAll((SysMount o) => o.isDouble);
        this.grid = this.FindInChild<UIGrid>("list/grid");
        this.modelPoint = this.FindChild("model");
        this.modelPoint.layer = LayerMask.NameToLayer("Mode");
        this.labMoney = this.FindInChild<UILabel>("btn_buy/value");
        this.btnBuy = this.FindInChild<Button>("btn_buy");
        this.labTxt = this.FindInChild<UILabel>("btn_buy/lab");
        this.labEnd = this.FindInChild<UILabel>("end");
        this.labelAttr = this.FindInChild<UILabel>("attr");
        this.loadRoleModel();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.UpdatedDataWithParam);
    }

    public override void CancelUpdateHandler()
    {
        Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.UpdatedDataWithParam);
    }

    /// <summary>
    /// Sort order for mData: the mount the player currently rides comes first, then mounts in
    /// LoveMode.mountInfo, then higher ids first. Each key compares md2 against md1 to reverse the
    /// natural false-before-true order. For example, with neither mount ridden, owned id 3 against
    /// unowned id 7 gives false.CompareTo(true) = -1, so 3 comes first.
    /// </summary>
    private int CompareMountData(SysMount md1, SysMount md2)
    {
        int order = (MeVo.instance.MountId == md2.id).CompareTo(MeVo.instance.MountId == md1.id);
        if (order != 0)
        {
            return order;
        }
        order = Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.mountInfo.Contains(md2.id).CompareTo(Singleton<Assets.Scripts.com.game.module.Love.LoveMode>.Instance.mountInfo.Contains(md1.id));
        if (order != 0)
        {
            return order;
        }
        return md2.id.CompareTo(md1.id);
    }

    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        if (code == 19)
        {
            // For code 19 the parameter is a mount id; only the selected mount is refreshed, and
            // it is redrawn as owned.
            uint mouid = (uint)param;
            if (this.curMountId == mouid)
            {
                SysMount data = this.mountList.Find((SysMount mu) => mu.id == mouid);
                this.OnSlectMountChange(data, true);
            }
        }
        else if (code == 18)
        {
            // Code 18 carries the owned-id list; besides rebuilding this view, it flags MountMode
            // and asks whichever of MountView or LoveMountView is open to update its visibility.
            Singleton<MountMode>.Instance.DoubleMountDataReps = true;
            if (Singleton<MountView>.Instance.IsOpened)
            {
                Singleton<MountView>.Instance.SetVisible();
            }
            else if (Singleton<Assets.Scripts.com.game.module.Love.LoveMountView>.Instance.IsOpened)
            {
                Singleton<Assets.Scripts.com.game.module.Love.LoveMountView>.Instance.SetVisible();
            }
            this.plist = (param as List<uint>);
            mData.Clear();
            foreach (var item in this.mountList)
            {
                if (GameConfig.IsDisplayClose(item.id, DisplayCloseType.Mount))
                    continue;
                mData.Add(item);
            }
            // Sorting must come before setPageInfo, which derives the page from the sorted index
            // of curMountId.
            mData.Sort(new Comparison<SysMount>(this.CompareMountData));
            setPageInfo();
            UpdateMenu();
        }
    }

    public override void Clear()
    {
        base.Clear();
        // Disposing and nulling the model makes loadRoleModel build a new one the next time the
        // view initializes.
        if (this.RoleModel != null)
        {
            this.RoleModel.Dispose();
            this.RoleModel = null;
        }
    }

    private void loadRoleModel()
    {
        // A new model is created only when there is none or its root object is gone; the loaded
        // object is handed to LoadRoleCallBack.
        if (this.RoleModel == null || this.RoleModel.GoBase == null)
        {
            this.RoleModel = new RoleDisplay();
            this.RoleModel.CreateRole(MeVo.instance.job, 0u, 0, 0u, 0, 0u, 0, this.LoadRoleCallBack, 1);
        }
    }

    public void LoadRoleCallBack(GameObject go)
    {
        // If the view has closed by the time the model finishes loading, the loaded object is
        // destroyed instead of attached.
        if (!this.IsOpened && go != null)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        if (this.RoleModel != null && this.RoleModel.GoBase != null)
        {
            // Attaches the model under the model anchor at its origin, turned 225 degrees about
            // the vertical axis, at unit scale.
            this.RoleModel.GoBase.transform.parent = this.modelPoint.transform;
            NGUITools.SetActive(this.RoleModel.GoBase, true);
            this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
            this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225f, Vector3.up);
            this.RoleModel.GoBase.transform.localScale = Vector3.one;
            // The cloth collider is switched off and every child of the cloth object is hidden.
            this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < this.RoleModel.GoCloth.transform.childCount; i++)
            {
                this.RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies a selection: it stores curMountId, swaps the model's mount and fills the price and
    /// attributes, then sets the button for ride or buy depending on hav, which tells whether the
    /// mount is owned.
    /// </summary>
    private void OnSlectMountChange(SysMount mountData, bool hav)
    {
        if (mountData == null)
        {
            return;
        }
        this.curMountId = mountData.id;
        this.RoleModel.ChangeMount(this.curMountId, 1, 0u, 0u);
        this.labMoney.text = mountData.price.ToString();
        if (this.labelAttr != null)
        {
            string attrText = string.Empty;
            // Builds one line per fixed_att entry, each ending in a newline.
            Array.ForEach<uint[]>(mountData.fixed_att, delegate(uint[] attr)
            {
                attrText = attrText + VoUtils.GetAttrStr(attr, false) + "\n";
            });
            this.labelAttr.text = attrText;
        }

        if (hav)
        {
            // isMy is fixed when the mount is selected: the click handler sends grade 0 for the
            // mount already ridden and 1 otherwise, and it is not re-evaluated until the next
            // selection.
            bool isMy = MeVo.instance.MountId == this.curMountId;
            this.btnBuy.label.text = (isMy ? LanguageManager.GetWord("DoubleMountView_100") : LanguageManager.GetWord("DoubleMountView_200"));
            this.btnBuy.onClick = delegate(GameObject o)
            {
                MountRide(isMy ? (byte)0 : (byte)1);
            };
            NGUITools.SetActive(this.labMoney, false);
            this.labEnd.text = LanguageManager.GetWord("DoubleMountView_300");
            NGUITools.SetActive(this.labEnd, true);
            NGUITools.SetActive(this.labTxt, false);
        }
        else
        {
            this.btnBuy.label.text = LanguageManager.GetWord("DoubleMountView_400");
            this.btnBuy.onClick = new UIWidgetContainer.VoidDelegate(this.Buy);
            var loveData = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
            // An unowned mount shows its price only when the friend at loveId exists with intimate
            // of at least 1314; otherwise the price is hidden and labTxt is shown instead. The buy
            // handler is bound in both cases.
            if (loveData == null || loveData.intimate < 1314)
            {
                NGUITools.SetActive(this.labMoney, false);
                this.labTxt.text = LanguageManager.GetWord("DoubleMountView_500");
                NGUITools.SetActive(this.labTxt, true);
                NGUITools.SetActive(this.labEnd, false);
            }
            else
            {
                this.labEnd.text = LanguageManager.GetWord("DoubleMountView_600");
                NGUITools.SetActive(this.labEnd, true);
                NGUITools.SetActive(this.labMoney, true);
                NGUITools.SetActive(this.labTxt, false);
            }
        }
    }

    /// <summary>
    /// Buy and MountRide both act on curMountId, so they target whichever mount was selected last.
    /// </summary>
    private void Buy(GameObject obj)
    {
        Singleton<Assets.Scripts.com.game.module.Love.LoveControl>.Instance.BuyMount(this.curMountId);
    }

    private void MountRide(byte grade)
    {
        Singleton<MountControl>.Instance.MountRide(this.curMountId, grade);
    }

    //下一页
    void onBtnRight(GameObject go = null)
    {
        // Paging stays within 1..totalPage, and UpdateMenu redraws the new page.
        if (curPage < totalPage)
        {
            curPage++;
            UpdateMenu();
        }
    }

    //上一页
    void onBtnLeft(GameObject go = null)
    {
        if (curPage > 1)
        {
            curPage--;
            UpdateMenu();
        }
    }

    //设置分页信息
    void setPageInfo()
    {
        //计算总页数
        if (mData.Count > 0)
        {
            // Five slots per page, rounded up: 12 mounts give ceil(2.4) = 3 pages.
            this.totalPage = (int)Math.Ceiling((double)mData.Count / 5);
        }
        else
        {
            this.totalPage = 0;
        }
        //设置当前页
        curPage = 1;
        // Opens on the page holding the selected mount: at sorted index 7 that is 7 / 5 + 1 = page
        // 2. If the mount is not listed, page 1 stays.
        if (curMountId > 0)
        {
            for (int i = 0; i < mData.Count; i++)
            {
                if (mData[i].id == curMountId)
                {
                    curPage = i / 5 + 1;
                }
            }
        }
    }

    /// <summary>
    /// Fills the five slots from CurPageData and hides unused ones. Owned mounts get Color2 names
    /// and a colored icon; others get Color3 names and a gray icon.
    /// </summary>
    private void UpdateMenu()
    {
        this.labelPage.text = (curPage + "/" + totalPage);
        List<SysMount> pageMounts = CurPageData;
        bool noneSelected = true;
        for (int i = 0; i < 5; i++)
        {
            GameObject go = mountToggles[i];
            if (i < pageMounts.Count)
            {
                go.SetActive(true);
                SysMount data = pageMounts[i];
                go.name = i.ToString();
                bool hav = plist.Contains(data.id);
                UILabel labName = NGUITools.FindInChild<UILabel>(go, "name");
                labName.text = data.name;
                labName.color = hav ? ColorConst.Color2_color : ColorConst.Color3_color;
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "head");
                ItemSpriteExt.SetItemIcon(icon, data.head_pic[0]);
                icon.IsGray = !hav;
                UIToggle tg = go.GetComponent<UIToggle>();
                // The handler is rebound on every redraw so it captures this slot's current mount
                // and ownership; the UIToggle.current check makes only the toggle being switched
                // on react.
                tg.onStateChange = delegate (bool state)
                {
                    if (state && UIToggle.current == tg)
                    {
                        OnSlectMountChange(data, hav);
                    }
                };
                if (data.id == curMountId || curMountId == 0)
                {
                    // Setting an NGUI toggle to true when it is already on raises no state change,
                    // so in that case the selection is applied directly.
                    if (tg.value)
                    {
                        OnSlectMountChange(data, hav);
                    }
                    tg.value = true;
                    noneSelected = false;
                }
            }
            else
            {
                go.SetActive(false);
            }
        }
        // If the selected mount is not on this page, the first slot is selected so that the
        // preview matches a visible entry.
        if (noneSelected && pageMounts.Count > 0)
        {
            mountToggles[0].GetComponent<UIToggle>().value = true;
            OnSlectMountChange(pageMounts[0], plist.Contains(pageMounts[0].id));
        }
    }
}
