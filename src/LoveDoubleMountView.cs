/*
 * Lists every double-seat mount in a single grid, previews the selected one on the player's model
 * and drives its buy or ride button. A LoveMode code-18 event with the owned-id list sorts
 * mountList in place and refills the grid, creating slot objects as needed. Code 19 redraws the
 * selected mount as owned. Any selection runs through OnSlectMountChange, which sets curMountId
 * for later refills, Buy and MountRide.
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

internal class LoveDoubleMountView : BaseView<LoveDoubleMountView>
{
    /// <summary>
    /// All double mounts from the table; code 18 sorts this list in place, so its order is the one
    /// left by the last sort.
    /// </summary>
    private List<SysMount> mountList;

    private UIGrid grid;

    private GameObject modelPoint;

    private UILabel labMoney;

    private UILabel labTxt;

    private UILabel labEnd;

    private Button btnBuy;

    private UILabel labelAttr;

    public RoleDisplay RoleModel;

    /// <summary>
    /// Selected mount id; it stays 0 until a slot is selected, which lets the refill loop treat any
    /// slot as the selected one.
    /// </summary>
    private uint curMountId;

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
    protected override void Init()
    {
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
    /// Orders the grid: the currently ridden mount first, then ids in LoveMode.mountInfo, then
    /// descending id. Comparing md2 to md1 puts true before false. For example, ids 4 and 9,
    /// neither ridden nor owned, return 9.CompareTo(4) = 1, so 9 comes first.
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
            // Code 19 passes a mount id; only when it is the selected mount are its buttons
            // redrawn, treated as owned.
            uint mouid = (uint)param;
            if (this.curMountId == mouid)
            {
                SysMount data = this.mountList.Find((SysMount mu) => mu.id == mouid);
                this.OnSlectMountChange(data, true);
            }
        }
        else if (code == 18)
        {
            // Flags MountMode and refreshes the visibility of whichever of MountView or
            // LoveMountView is open before rebuilding the grid.
            Singleton<MountMode>.Instance.DoubleMountDataReps = true;
            if (Singleton<MountView>.Instance.IsOpened)
            {
                Singleton<MountView>.Instance.SetVisible();
            } else if (Singleton<Assets.Scripts.com.game.module.Love.LoveMountView>.Instance.IsOpened)
            {
                Singleton<Assets.Scripts.com.game.module.Love.LoveMountView>.Instance.SetVisible();
            }
            List<uint> plist = param as List<uint>;
            // The last existing slot seen in the loop; it serves as the template when a later
            // index has no slot yet.
            GameObject original = null;
            mountList.Sort(new Comparison<SysMount>(this.CompareMountData));
            // Runs to the larger of the slot count and the mount count, so surplus slots are
            // hidden and missing ones are created.
            for (int i = 0; i < this.grid.transform.childCount || i < this.mountList.Count; i++)
            {
                GameObject go = this.FindChild("list/grid/" + i);
                if (i < this.mountList.Count)
                {
                    SysMount data = this.mountList[i];
                    // A hidden mount leaves its slot index inactive; slots are named after the
                    // mount's list index, so the visible sequence can have gaps.
                    if (GameConfig.IsDisplayClose(data.id, DisplayCloseType.Mount))
                    {
                        if (go != null)
                        {
                            go.SetActive(false);
                        }
                        continue;
                    }
                    if (go == null)
                    {
                        // Creates the slot under the grid by cloning the template; renaming it to
                        // the index below lets later refills find it by path.
                        go = NGUITools.AddChild(this.grid.gameObject, original);
                    }
                    else
                    {
                        original = go;
                    }
                    go.SetActive(true);
                    go.name = i.ToString();
                    // plist is read with no null check, so code 18 must carry a List<uint>.
                    bool hav = plist.Contains(data.id);
                    UILabel labName = NGUITools.FindInChild<UILabel>(go, "name");
                    labName.text = data.name;
                    labName.color = hav ? ColorConst.Color2_color:ColorConst.Color3_color;
                    UISprite icon = NGUITools.FindInChild<UISprite>(go, "head");
                    ItemSpriteExt.SetItemIcon(icon, data.head_pic[0]);
                    icon.IsGray = !hav;
                    UIToggle tg = go.GetComponent<UIToggle>();
                    // Rebound on each refill to capture this slot's mount and ownership; only the
                    // toggle being switched on, UIToggle.current, reacts.
                    tg.onStateChange = delegate(bool state)
                    {
                        if (state && UIToggle.current == tg)
                        {
                            OnSlectMountChange(data, hav);
                        }
                    };
                    if (data.id == this.curMountId || this.curMountId == 0)
                    {
                        // A toggle that is already on raises no change when set to true again, so
                        // the selection is applied directly.
                        if (tg.value)
                        {
                            OnSlectMountChange(data, hav);
                        }
                        tg.value = true;
                    }
                }
                else
                {
                    // Slots beyond the mount list are hidden.
                    go.SetActive(false);
                }
            }
            // Lays out the grid after slots have been shown, hidden or added.
            this.grid.Reposition();
        }
    }

    public override void Clear()
    {
        base.Clear();
        // Disposing and clearing the model lets loadRoleModel create a new one next time.
        if (this.RoleModel != null)
        {
            this.RoleModel.Dispose();
            this.RoleModel = null;
        }
    }

    private void loadRoleModel()
    {
        // A model is built only if none exists or its root is gone; LoadRoleCallBack receives the
        // loaded object.
        if (this.RoleModel == null || this.RoleModel.GoBase == null)
        {
            this.RoleModel = new RoleDisplay();
            this.RoleModel.CreateRole(MeVo.instance.job, 0u, 0, 0u, 0, 0u, 0, this.LoadRoleCallBack, 1);
        }
    }

    public void LoadRoleCallBack(GameObject go)
    {
        // A model that finishes loading after the view has closed is destroyed rather than
        // attached.
        if (!this.IsOpened && go != null)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        if (this.RoleModel != null && this.RoleModel.GoBase != null)
        {
            // The model is placed at the anchor's origin, rotated 225 degrees about Y, at unit
            // scale; the cloth collider is disabled and every cloth child hidden.
            this.RoleModel.GoBase.transform.parent = this.modelPoint.transform;
            NGUITools.SetActive(this.RoleModel.GoBase, true);
            this.RoleModel.GoBase.transform.localPosition = Vector3.zero;
            this.RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(225f, Vector3.up);
            this.RoleModel.GoBase.transform.localScale = Vector3.one;
            this.RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < this.RoleModel.GoCloth.transform.childCount; i++)
            {
                this.RoleModel.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores the selection, swaps the model's mount and fills the price and attribute lines, then
    /// binds the button: ride for owned mounts (hav), buy otherwise.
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
            Array.ForEach<uint[]>(mountData.fixed_att, delegate(uint[] attr)
            {
                attrText = attrText + VoUtils.GetAttrStr(attr, false) + "\n";
            });
            this.labelAttr.text = attrText;
        }

        if (hav)
        {
            // isMy is captured at selection time: ride sends grade 0 if this mount is already
            // ridden, else 1.
            bool isMy = MeVo.instance.MountId == this.curMountId;
            this.btnBuy.label.text = (isMy ? LanguageManager.GetWord("DoubleMountView_100") : LanguageManager.GetWord("DoubleMountView_200"));
            this.btnBuy.onClick = delegate (GameObject o)
            {
                MountRide(isMy?(byte)0:(byte)1);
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
            // For an unowned mount, the price shows only when the loveId friend exists with
            // intimate of at least 1314; otherwise labTxt replaces it. Buy is bound either way.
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
    /// Buy and ride both act on curMountId, the last selected mount.
    /// </summary>
    private void Buy(GameObject obj)
    {
        Singleton<Assets.Scripts.com.game.module.Love.LoveControl>.Instance.BuyMount(this.curMountId);
    }

    private void MountRide(byte grade)
    {
        Singleton<MountControl>.Instance.MountRide(this.curMountId, grade);
    }
}
