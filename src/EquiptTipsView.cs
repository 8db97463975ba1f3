/*
 * Shows a tooltip panel for one equipment item. OpenViewByVo or OpenViewById first stores the
 * goods record, the equip-slot data, the display state and the owner id. HandleAfterOpenView then
 * fills the header labels, starts the InitAttr coroutine that builds and stacks the attribute
 * sections, and builds the button row for the current State. The shared fields (_pGoodsInfo,
 * _equipPos, _equipVo, State and the parsed attribute arrays) are set before opening and reset by
 * ClearData when the panel closes or is reopened. A global click handler closes the panel on
 * outside clicks, and praise changes arrive through the ChatMode event subscribed in
 * RegisterUpdateHandler.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Closet;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquiptTipsView : BaseView<EquiptTipsView>
{
    /// <summary>
    /// Separator placed between a property name and its value in every attribute line built below.
    /// </summary>
    private readonly string AttrGap = "：";
    public ItemAsynCreater btnGrid;
    public Button btn_identify;
    public Button btn_show;
    public Button btn_equip;
    public Button btn_streng;
    public Button btn_Praise;
    public Button btn_close;
    public UILabel lab_loveName;
    public UILabel lab_Prasie;
    public UILabel lab_name;
    public UILabel lab_parts;
    public UISprite spr_background;
    public UILabel lab_quality;
    public UILabel lab_fightPoint;
    public UILabel lab_job;
    public UILabel lab_lv;
    public UILabel lab_cur;
    public ItemContainer item;
    /// <summary>
    /// Header labels that are raised by 10 units when the refine-star row is hidden; see
    /// moveUIlabel.
    /// </summary>
    private UILabel[] needMoveLableArray;
    /// <summary>
    /// Holds the original y of lab_lv, taken in Init, as the common baseline for the labels in
    /// needMoveLableArray.
    /// </summary>
    private Vector3 needMovePiont;

    public GameObject refineStarGo;
    public GameObject baseAttrGo;
    public GameObject equipSkillGo;
    public GameObject insertAttrGo;
    public GameObject refineAttrGo;
    public GameObject strengthenAttrGo;
    public GameObject marrryRingStrenAttrGo;
    public GameObject superAttrGo;
    public GameObject holyAttrGo;
    public GameObject xiLianAttrGo;
    public GameObject luckAttrGo;

    private PCustomDataType.PGoods _pGoodsInfo;
    private PCustomDataType.PEquipPos _equipPos;
    /// <summary>
    /// Config id of the shown item; set by OpenViewByVo and used in HandleAfterOpenView to look up
    /// _equipVo.
    /// </summary>
    uint _goodsId = 0;
    /// <summary>
    /// Static config for the item, looked up from _goodsId each time the view opens; most Init*
    /// methods read it without a null check.
    /// </summary>
    private SysEquipVo _equipVo;
    /// <summary>
    /// Parsed from the config strings in HandleAfterOpenView; each row of stren_att and refine_att
    /// is read as [unlock level, property id, value].
    /// </summary>
    private int[] advanced_att = null; //进阶
    private int[][] stren_att = null;   //熔炼
    private int[][] refine_att = null;  //洗炼
    private UISprite[] Stars;
    /// <summary>
    /// Decides which buttons UpdateBtnGroup shows and how CloseView and SelfAdaptive behave;
    /// ClearData resets it to NoBtns.
    /// </summary>
    public EquiptTipsState State = EquiptTipsState.NoBtns;
    public UIScrollView scrollView;
    private UISprite spFlash;
    /// <summary>
    /// Reused between opens: the wing path clears and refills it, and the other path replaces it
    /// with a new dictionary.
    /// </summary>
    Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
    /// <summary>
    /// Number of rows in the luck table, used as the cap for the next luck level; it is read when
    /// the view object is constructed, so the table must already be loaded.
    /// </summary>
    private readonly int LUCK_MAX = BaseDataMgr.instance.GetDataListByType<SysLuckyExpVo>().Count;

    /// <summary>
    /// Handle to the running InitAttr coroutine so ClearData can stop a layout pass that belongs to
    /// a previous open.
    /// </summary>
    CoroutineTask _task;
    /// <summary>
    /// Invoked once at the end of HandleAfterOpenView and then cleared, so it fires for a single
    /// open only.
    /// </summary>
    public Action openCallBack;
    /// <summary>
    /// Fight point of the shown item, computed in InitAttr and kept public for other code to read.
    /// </summary>
    public ulong FightPoint;
    private bool isChatShow;
    private ulong roleId;
    /// <summary>
    /// True when RoleMode finds the item's id among the equipped items; decides the compare-state
    /// buttons and the close button.
    /// </summary>
    private bool isEquiped;

    public EquiptTipsView()
    {
    }

    public override string url
    {
        get { return "UI/Tips/EquipmentTips/EquiptTipsView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    /// <summary>
    /// Buttons queued by AddFuncBtns; they are shown only when State is FuncBtns, and ShowFuncBtns
    /// empties the list after showing them, so callers must queue buttons before the view opens.
    /// </summary>
    private List<com.game.Public.core.Tuple<String, UIWidgetContainer.VoidDelegate>> funcBtnsData = new List<com.game.Public.core.Tuple<String, UIWidgetContainer.VoidDelegate>>();

    public override bool IsAdaptive
    {
        get { return true; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.SCALE; }
    }

    /// <summary>
    /// Binds the child widgets, wires the fixed buttons and builds the row of refine stars by
    /// cloning one template star.
    /// </summary>
    protected override void Init()
    {
        spr_background = FindInChild<UISprite>("spr_background");
        scrollView = FindInChild<UIScrollView>("panel");
        lab_name = FindInChild<UILabel>("lab_name");
        lab_parts = FindInChild<UILabel>("lab_parts");
        lab_quality = FindInChild<UILabel>("lab_quality");
        lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");
        lab_job = FindInChild<UILabel>("lab_job");
        lab_lv = FindInChild<UILabel>("lab_lv");
        lab_Prasie = FindInChild<UILabel>("praise");
        lab_loveName = FindInChild<UILabel>("labLoveName");
        lab_cur = FindInChild<UILabel>("lab_cur");
        // The baseline uses lab_lv's y before any move, so moveUIlabel can switch between two
        // fixed heights instead of piling offsets.
        needMovePiont = new Vector3(0, lab_lv.transform.localPosition.y, 0);
        needMoveLableArray = new UILabel[] { lab_parts, lab_job, lab_lv };
        item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
        // The grid creates pooled function buttons from btn_temp; the fixed buttons bound below
        // are children of the same grid.
        btnGrid = FindChild("btnGrid").AddComponent<ItemAsynCreater>();
        btnGrid.itemTemplete = FindChild("btnGrid/btn_temp");
        btn_equip = FindInChild<Button>("btnGrid/btn_equip");
        btn_equip.onClick = OnEquipBtnClick;
        btn_streng = FindInChild<Button>("btnGrid/btn_streng");
        btn_streng.onClick = OnStrengBtnClick;
        btn_identify = FindInChild<Button>("btnGrid/btn_identify");
        btn_identify.onClick = OnIdentifyBtnClick;
        btn_show = FindInChild<Button>("btnGrid/btn_show");
        btn_show.onClick = OnShowEquip;
        btn_Praise = FindInChild<Button>("btn_praise");
        btn_Praise.onClick = OnPraiseClick;
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = (e) => { CloseView(); };
        refineStarGo = FindChild("refineStar");
        baseAttrGo = FindChild("panel/baseAttr");
        equipSkillGo = FindChild("panel/equipSkill");
        insertAttrGo = FindChild("panel/insertAttr");
        refineAttrGo = FindChild("panel/refineAttr");
        strengthenAttrGo = FindChild("panel/strengthenAttr");
        marrryRingStrenAttrGo = FindChild("panel/marrryRingStrenAttrGo");
        superAttrGo = FindChild("panel/superAttr");
        holyAttrGo = FindChild("panel/holyAttr");
        xiLianAttrGo = FindChild("panel/xiLianAttr");
        luckAttrGo = FindChild("panel/luckAttr");
        // 特效
        spFlash = FindInChild<UISprite>("panel/superAttr/flash");
        // The flash stays hidden until Flash is called, and ClearData hides it again.
        NGUITools.SetActive(spFlash, false);

        // 初始化星星
        Stars = new UISprite[12];
        GameObject star = FindChild("refineStar/star");
        UISprite starSprite = star.GetComponent<UISprite>();
        starSprite.spriteName = "star01";

        // Index 0 reuses the template and every other index is a clone under the same parent; star
        // i sits at template x + 15 * i, so the twelfth star is 165 units right of the first.
        for (int i = 0; i < Stars.Length; i++)
        {
            GameObject starGo = star;
            if (i > 0)
            {
                starGo = GameObject.Instantiate(star) as GameObject;
                starGo.transform.parent = star.transform.parent;
                starGo.transform.localScale = Vector3.one;
            }
            starGo.transform.localPosition = new Vector3(star.transform.localPosition.x + i * 15, star.transform.localPosition.y);

            starSprite = starGo.GetComponent<UISprite>();
            Stars[i] = starSprite;
        }
    }

    /// <summary>
    /// Fills the panel for the data stored by OpenViewByVo; every section below depends on
    /// _equipVo, so _goodsId must name an equipment config entry.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        SetToLayerTopUI();

        _equipVo = BaseDataMgr.instance.getEquipVo(_goodsId);

        advanced_att = StringUtils.GetStringToInt(_equipVo.advanced_att);
        stren_att = StringUtils.GetArrayStringToInt2(_equipVo.stren_att);
        refine_att = StringUtils.GetArrayStringToInt2(_equipVo.refine_att);
        // One color format string is shared by the quality line and the item name, so both use the
        // item's color.
        string colorFormat = GoodsConst.ConvertColorFormat(_equipVo.color, true);
        
        lab_quality.text = string.Format(colorFormat, (LanguageManager.GetWord("EquiptTipsView_2800") + _equipVo.goods_price));

        if (_equipVo.job == 0)
        {
            lab_job.text = LanguageManager.GetWord("EquiptTipsView_2900");
        }
        else
        {
            // The required job is red when it differs from the player's job and white otherwise;
            // job 0 takes the branch above instead.
            lab_job.text = LanguageManager.GetWord("EquiptTipsView_3000") + string.Format((_equipVo.job != MeVo.instance.job) ? "[ff0000]{0}[-]" : "[FFFFFF]{0}[-]",
                Assets.Scripts.com.game.consts.PlayerConst.getJobNameById((Assets.Scripts.com.game.consts.PlayerConst.PlayerJobConst)_equipVo.job));
        }
        lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetEquipPosName(_equipVo.pos);

        // The partner-name line appears only for position 13 items that are not single rings. With
        // no otherAttr entries it uses the player's own partner; otherwise it uses the first
        // otherAttr entry.
        if (_equipVo.pos == 13 && !GoodsConst.isSingleMarryRing(_goodsId))
        {
            if (Singleton<RoleMode>.Instance.otherAttr == null || Singleton<RoleMode>.Instance.otherAttr.Count == 0)
            {
                if (MeVo.instance.loveId > 0)
                {
                    lab_loveName.text = "[1094e9]" + MeVo.instance.loveName + LanguageManager.GetWord("EquiptTipsView_3200");
                }
                else
                {
                    lab_loveName.text = "[1094e9]" + LanguageManager.GetWord("EquiptTipsView_3300");
                }
            }
            else if (Singleton<RoleMode>.Instance.otherAttr[0].loveId > 0)
            {
                lab_loveName.text = "[1094e9]" + Singleton<RoleMode>.Instance.otherAttr[0].loveName + LanguageManager.GetWord("EquiptTipsView_3400");
            }
            else
            {
                lab_loveName.text = "[1094e9]" + LanguageManager.GetWord("EquiptTipsView_3500");
            }

            NGUITools.SetActive(lab_loveName, true);
        }
        else
        {
            NGUITools.SetActive(lab_loveName, false);
        }

        // Praise is shown for common equipment, for both bag states and for chat display; every
        // other case hides both the button and the count.
        if (GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0]) || State == EquiptTipsState.BagShow ||
            State == EquiptTipsState.BagShowCompare || isChatShow)
        {
            btn_Praise.SetActive(true);
            NGUITools.SetActive(lab_Prasie, true);
            lab_Prasie.text = _pGoodsInfo.praise.ToString();
        }
        else
        {
            btn_Praise.SetActive(false);
            NGUITools.SetActive(lab_Prasie, false);
        }

        lab_lv.text = LanguageManager.GetWord("EquiptTipsView_3600") + _equipVo.lvl;
        lab_lv.color = ColorConst.WHITE_COLOR;
        // The level requirement turns red when it is above the player's level.
        if (_equipVo.lvl > MeVo.instance.Level)
            lab_lv.color = ColorConst.red;

        // The attribute sections are built in a coroutine because InitAttr waits one frame before
        // it lays the sections out.
        _task = CoroutineManager.StartCoroutine(InitAttr());

        UpdateBtnGroup();
        item.setTipsActive(false);
        // When no goods record was supplied, the item container builds one from _goodsId and that
        // record is adopted for the name and later lookups.
        if (_pGoodsInfo != null)
        {
            item.setGoods(_pGoodsInfo.goodsId, _pGoodsInfo.id);
        }
        else
        {
            item.setGoods(_goodsId);
            _pGoodsInfo = item.GoodsInfo;
        }
        lab_name.text = string.Format(colorFormat, VoUtils.GetEquipNameShow(_pGoodsInfo));
        item.updateGoodsSprite();
        item.setMaskColor(Color.white);
        CoroutineManager.StartCoroutine(AddGlobalClick());//防止鼠标点击直接关闭界面
        if (btn_close != null)
        {
            // In the compare view, the side showing the equipped item hides its close button.
            if (State == EquiptTipsState.BagShowCompare && this.isEquiped)
            {
                btn_close.SetActive(false);
            }
            else
            {
                btn_close.SetActive(true);
            }
        }
        if (openCallBack != null)
        {
            openCallBack();
            openCallBack = null;
        }
    }

    /// <summary>
    /// Compare state leaves the position untouched, bag state uses a fixed x offset of -276, and
    /// every other state uses the base placement.
    /// </summary>
    public override void SelfAdaptive()
    {
        //此处不作处理
        if (State == EquiptTipsState.BagShowCompare) //装备比较
        {
            
        }
        else if (State == EquiptTipsState.BagShow)
        {
            transform.localPosition = new Vector3(-276, 0, 0);
        }
        else
        {
            base.SelfAdaptive();
        }
    }

    /// <summary>
    /// A click outside the panel closes it unless a guide is being shown; clicks inside register
    /// the handler again for the next click.
    /// </summary>
    void OnGlobalClickHandler(GameObject e)
    {
        if (!IsOpened || e == null) return;

        if (!CommonMode.IsChild(this.gameObject, e) && !Singleton<GuideModel>.Instance.IsShowGuide)
        {
            CloseView();
        }
        else
        {
            CoroutineManager.StartCoroutine(AddGlobalClick());
        }

    }

    /// <summary>
    /// Waits one frame before registering, so the click that opened the panel is not delivered to
    /// the new handler.
    /// </summary>
    private IEnumerator AddGlobalClick()
    {
        yield return 1;
        UICamera.SetUIGlobalClickHandler(OnGlobalClickHandler);
    }

    /// <summary>
    /// Rebuilds the button row from scratch: every grid child and the current-item label are hidden
    /// first, so NoBtns leaves no buttons at all.
    /// </summary>
    public void UpdateBtnGroup()
    {
        HideBtns();
        NGUITools.SetActive(lab_cur, false);

        if (State == EquiptTipsState.NoBtns)
            return;

        //时装,各类装备也可以作为道具使用
        if (_equipVo.type == (int)MainProto.EPackageType.PACK_FASHIONSEQUIPBAG)
        {
            // Items of the fashion bag type get two navigation buttons, and State becomes FuncBtns
            // so the normal buttons are skipped.
            AddFuncBtns(LanguageManager.GetWord("EquiptTipsView_3700"), (o) =>
            {
                ViewManager.CloseAllView();
                Singleton<ClosetView>.Instance.OpenView(ClosetSubViewType.huanhua);
            });
            AddFuncBtns(LanguageManager.GetWord("EquiptTipsView_3800"), (o) =>
            {
                ViewManager.CloseAllView();
                Singleton<RoleView>.Instance.OpenWing();
            });
            State = EquiptTipsState.FuncBtns;
        }

        if (State == EquiptTipsState.FuncBtns)
        {
            ShowFuncBtns();
            return;
        }

        // An identifiable but unidentified common item shows only the identify button; equip,
        // strengthen and show are not offered in that case.
        bool isNotIdentify = IdentifyPGoods.CanIdentify(_pGoodsInfo) && !IdentifyPGoods.IsIdentify(_pGoodsInfo);
        bool isCommonEquip = GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0]);

        if (isNotIdentify && isCommonEquip)
        {
            btn_identify.SetActive(true);
        }
        else
        {
            if (State == EquiptTipsState.BagShowCompare)
            {//比较
                // In compare state the equipped side shows the current-item label instead of the
                // equip button.
                this.btn_equip.SetActive(!isEquiped);
                NGUITools.SetActive(this.lab_cur, isEquiped);
            
            }
            else if (State == EquiptTipsState.BagShow)
            {//可穿戴
                btn_equip.SetActive(true);
            }
            else if (State == EquiptTipsState.EquipListShow)
            {//已装备
                // Strengthen appears for common equipment, or for position 13 when function 229 is
                // open.
                if (isCommonEquip ||
                    (_equipVo.pos == 13 && GameConfig.isFuncOpen(229)))
                {
                    btn_streng.SetActive(true);
                }
            }

            // Show is offered for color 5 and above outside position 13, and never while the
            // current-item label is visible, so the equipped side of a compare never gets it.
            if (_equipVo.color >= 5 && _equipVo.pos != 13
                && !lab_cur.gameObject.activeSelf)
            {
                btn_show.SetActive(true);
            }

        }

        btnGrid.Reposition();
    }

    /// <summary>
    /// Counts down from the last child and deactivates every child, pooled buttons included.
    /// </summary>
    private void HideBtns()
    {
        int i = btnGrid.transform.childCount;
        while (--i > -1)
        {
            btnGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Searches the active children from last to first and returns the first Button whose label
    /// text matches exactly, or null when none does.
    /// </summary>
    public Button GetActiveBtnByLabel(string labelText)
    {
        int childIndex = btnGrid.transform.childCount;
        while (--childIndex > -1)
        {
            GameObject btnObject = btnGrid.transform.GetChild(childIndex).gameObject;
            if (!btnObject.activeSelf)
                continue;
            Button btn = btnObject.GetComponent<Button>();
            if (btn == null)
                continue;
            if (btn.label.text == labelText)
                return btn;
        }
        return null;
    }

    /// <summary>
    /// Only queues the label and handler; nothing appears until ShowFuncBtns runs during
    /// UpdateBtnGroup with State set to FuncBtns.
    /// </summary>
    public void AddFuncBtns(string lab, UIWidgetContainer.VoidDelegate handler)
    {
        com.game.Public.core.Tuple<String, UIWidgetContainer.VoidDelegate> btnData = new com.game.Public.core.Tuple<String, UIWidgetContainer.VoidDelegate>(lab, handler);
        funcBtnsData.Add(btnData);
    }

    /// <summary>
    /// Takes pooled button i for each queued entry, overwrites its label and click handler, then
    /// clears the queue so each batch is shown only once.
    /// </summary>
    private void ShowFuncBtns()
    {
        if (funcBtnsData.Count == 0 || State != EquiptTipsState.FuncBtns)
        {
            return;
        }

        int i = 0;
        while (i < funcBtnsData.Count)
        {
            com.game.Public.core.Tuple<String, UIWidgetContainer.VoidDelegate> btnData = funcBtnsData[i];
            Button btn = btnGrid.GetPoolItem<Button>(i);
            btn.SetActive(true);
            btn.label.text = btnData.item1;
            btn.onClick = btnData.item2;
            i += 1;
        }
        btnGrid.Reposition();
        funcBtnsData.Clear();
    }

    /// <summary>
    /// Fills every section's text at once, then waits one frame before reading label heights and
    /// stacking the active sections top to bottom.
    /// </summary>
    private IEnumerator InitAttr()
    {
        // 顶部星星
        InitRefineStar();
        // 基础属性
        InitBaseAttr();
        // 镶嵌
        InitInsertAttr();
        // 熔炼
        InitStrengthenAttr();
        // 定情信物熔炼【屠戮大师】
        InitMarryRingStrengthenAttr();
        // 洗炼
        InitRefineAttr();
        // 鉴定
        InitSuperAttr();
        // 特殊
        InitHolyAttr();

        //洗炼
        InitXiLian();

        // 天生技能
        InitEquipSkill();

        // 幸运值
        InitLuckAttr();

        // 计算装备的战斗力
        this.FightPoint = GoodsConst.CalcEquipFightPoint(_pGoodsInfo, _equipPos);
        // Fight point comes from the goods record together with the slot data, so the same item
        // can show a different value depending on _equipPos.
        lab_fightPoint.text = LanguageManager.GetWord("EquiptTipsView_3900") + this.FightPoint;
        yield return 1;

        // Layout order: base, polish and gems, then the skill when there is one. Next come
        // appraisal and holy when the item is identifiable, then luck, strengthen, ring and
        // refine. The skill and appraisal sections follow last when they did not qualify earlier.
        bool CanIdentify = IdentifyPGoods.CanIdentify(_pGoodsInfo);
        List<GameObject> goList = new List<GameObject>();
        goList.Add(baseAttrGo);
        goList.Add(xiLianAttrGo);
        goList.Add(insertAttrGo);
        if (HaveEquiptSkill)
            goList.Add(equipSkillGo);

        // This overrides the visibility InitHolyAttr set: the holy section shows only for
        // identifiable items that carry holy attributes.
        holyAttrGo.SetActive(false);
        if (CanIdentify)
        {
            goList.Add(superAttrGo);
            if (_pGoodsInfo.equip != null && _pGoodsInfo.equip[0].holyAppraiseAttr != null &&
                _pGoodsInfo.equip[0].holyAppraiseAttr.Count > 0)
            {
                goList.Add(holyAttrGo);
                holyAttrGo.SetActive(true);
            }
        }

        goList.Add(luckAttrGo);
        goList.Add(strengthenAttrGo);
        goList.Add(marrryRingStrenAttrGo);
        goList.Add(refineAttrGo);

        if (!HaveEquiptSkill)
            goList.Add(equipSkillGo);

        if (!CanIdentify)
            goList.Add(superAttrGo);

        // Each active section is placed at pos_y, then pos_y drops by the value label's height
        // minus its local y plus the 5-unit gap. Example: base at y 0 with lab_value at y -20 and
        // height 60 puts the next section at 0 - (60 + 20 + 5) = -85.
        float pos_y = baseAttrGo.transform.localPosition.y;
        float gap = 5;  // 控件间距

        for (int i = 0; i < goList.Count; i++)
        {
            GameObject go = goList[i];
            // Hidden sections are skipped and take no vertical space.
            if (!go.activeSelf)
                continue;
            Vector3 pos = go.transform.localPosition;
            pos.y = pos_y;
            go.transform.localPosition = pos;
            UILabel lab = NGUITools.FindInChild<UILabel>(go, "lab_value");
            pos_y -= lab.height - lab.transform.localPosition.y + gap;
        }

        scrollView.ResetPosition();
    }

    /// <summary>
    /// Builds the base stats, one per line: wings read the item's wingAttr pairs, and other
    /// equipment reads GoodsConst's property table for the item and slot.
    /// </summary>
    private void InitBaseAttr()
    {
        string content = string.Empty;
        if (_equipVo != null)
        {
            bool isWing = _equipVo.type == (int)MainProto.EPackageType.PACK_FASHIONSEQUIPBAG;
            if (isWing)
            {
                attrDic.Clear();
                foreach (PCustomDataType.PKeyValue kvData in _pGoodsInfo.equip[0].wingAttr)
                {
                    attrDic.Add((PropertyConst)kvData.key, (int)kvData.val);
                }
            }
            else
            {
                attrDic = GoodsConst.GetEquipPropertyInt(_pGoodsInfo, _equipPos);
            }

            foreach (PropertyConst key in attrDic.Keys)
            {
                // Zero values are dropped, and the four min/max attack keys are left out of the
                // loop because they are merged into one range line below.
                if (attrDic[key] == 0 ||
                    key == PropertyConst.att_p_max ||
                    key == PropertyConst.att_p_min ||
                    key == PropertyConst.att_m_max ||
                    key == PropertyConst.att_m_min)
                {
                    continue;
                }

                // The listed keys are stored in hundredths of a percent and shown with up to two
                // decimals: 1250 becomes 12.5%.
                if (key == PropertyConst.ring_hp || key == PropertyConst.hurt_re || key == PropertyConst.ratio_thunder
                    || key == PropertyConst.ratio_ice_frost || key == PropertyConst.hurt_fire_wall || key == PropertyConst.hurt_ice_frost
                    || key == PropertyConst.hurt_element || key == PropertyConst.def_element || key == PropertyConst.hurt_add
                    || key == PropertyConst.ratio_element || key == PropertyConst.hurt_thunder || key == PropertyConst.ratio_fire_wall
                    || key == PropertyConst.hurt_final)
                    content += PlayerConst.getPropertyNameById(key, true) + AttrGap + ((float)attrDic[key] / 100).ToString("0.##") + "%\n";
                else
                    content += PlayerConst.getPropertyNameById(key, false) + AttrGap + attrDic[key] + "\n";
            }

            string percentAttr = string.Empty;
            // Physical attack is checked before magic, so only one "min-max" range line is
            // produced, for example "name：120-180". The non-wing table must hold all four keys,
            // because indexing a missing key throws.
            if (!isWing)
            {
                if (attrDic[PropertyConst.att_p_max] != 0 || attrDic[PropertyConst.att_p_min] != 0)
                {
                    percentAttr = PlayerConst.getPropertyNameById(PropertyConst.att_p_max, true) + AttrGap +
                        attrDic[PropertyConst.att_p_min] + "-" + attrDic[PropertyConst.att_p_max];
                }
                else if (attrDic[PropertyConst.att_m_max] != 0 || attrDic[PropertyConst.att_m_min] != 0)
                {
                    percentAttr = PlayerConst.getPropertyNameById(PropertyConst.att_m_max, true) + AttrGap +
                        attrDic[PropertyConst.att_m_min] + "-" + attrDic[PropertyConst.att_m_max];
                }
            }
            else
            {
                // Wings add a strengthen line taken from the slot, showing 0 when there is no slot
                // data.
                content += LanguageManager.GetWord("EquiptTipsView_4000") + AttrGap + ((_equipPos == null) ? 0 : _equipPos.stren);
            }

            /*攻击类属性,放在最上面*/
            if (!string.IsNullOrEmpty(percentAttr))
            {
                content = percentAttr + "\n" + content;
            }
        }

        // The trailing newline is trimmed, and empty content hides the section through
        // SetAttrValue.
        SetAttrValue(baseAttrGo, SubStringEndBr(content));
    }

    /// <summary>
    /// Lists the gem properties that RuneMode reports for the slot, skipping zero values.
    /// </summary>
    private void InitInsertAttr()
    {
        string content = string.Empty;
        Dictionary<PropertyConst, int> insertAttrDic = Singleton<RuneMode>.Instance.getEquiptGemProperDic(_equipPos);
        if (insertAttrDic.Count > 0)
        {
            foreach (PropertyConst key in insertAttrDic.Keys)
            {
                if (insertAttrDic[key] == 0)
                    continue;
                content += PlayerConst.getPropertyNameById(key, false) + AttrGap + insertAttrDic[key] + "\n";
            }
        }

        SetAttrValue(insertAttrGo, SubStringEndBr(content));
    }

    /// <summary>
    /// Each refine row unlocks at its level. Rows at or below the slot's refine level are shown in
    /// green, and the rest are shown in grey with their unlock level through a localized format.
    /// </summary>
    private void InitRefineAttr()
    {
        string content = string.Empty;
        int refine = 0;

        if (_equipVo != null && _pGoodsInfo != null && _pGoodsInfo.equip.Count > 0 && refine_att != null && _equipPos != null)
        {
            refine = _equipPos.refine;
            for (int i = 0; i < refine_att.Length; i++)
            {
                int[] att = refine_att[i];
                int level = att[0];
                string add = att[2].ToString();
                string attr = PlayerConst.getPropertyNameById((PropertyConst)att[1], false);

                // Cooldown rows hold thousandths of a second shown with one decimal (1500 becomes
                // 1.5). The skill name for the item's job and skill slot 1 to 4 is inserted into
                // the property name.
                if (att[1] == (int)PropertyConst.cd_reduce_1)
                {
                    attr = string.Format(attr, Singleton<SkillMode>.Instance.GetSkillName((byte)(_equipVo.job), 1));
                    add = (att[2] / 1000f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4100");
                }
                else if (att[1] == (int)PropertyConst.cd_reduce_2)
                {
                    attr = string.Format(attr, Singleton<SkillMode>.Instance.GetSkillName((byte)(_equipVo.job), 2));
                    add = (att[2] / 1000f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4200");
                }
                else if (att[1] == (int)PropertyConst.cd_reduce_3)
                {
                    attr = string.Format(attr, Singleton<SkillMode>.Instance.GetSkillName((byte)(_equipVo.job), 3));
                    add = (att[2] / 1000f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4300");
                }
                else if (att[1] == (int)PropertyConst.cd_reduce_4)
                {
                    attr = string.Format(attr, Singleton<SkillMode>.Instance.GetSkillName((byte)(_equipVo.job), 4));
                    add = (att[2] / 1000f).ToString("0.0") + LanguageManager.GetWord("EquiptTipsView_4400");
                }
                else if (att[1] == (int)PropertyConst.hit || att[1] == (int)PropertyConst.dodge || att[1] == (int)PropertyConst.crit
                    || att[1] == (int)PropertyConst.flex || att[1] == (int)PropertyConst.hurt_re_p || att[1] == (int)PropertyConst.hurt_re_m
                    || att[1] == (int)PropertyConst.def_ignore || att[1] == (int)PropertyConst.hurt_add_p || att[1] == (int)PropertyConst.hurt_add_m)
                    add = (att[2] / 100) + "%";

                string attr_str = attr + AttrGap + add;

                if (refine >= level)
                {
                    content += string.Format("[00ff00]{0}[-]\n", attr_str);
                }
                else
                {
                    content += string.Format("[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_4500"), attr_str, level);
                }
            }
        }

        // The title shows the current refine level when it is above zero and a fixed text
        // otherwise.
        SetAttrValue(refineAttrGo, SubStringEndBr(content),
            (refine > 0) ? string.Format(LanguageManager.GetWord("EquiptTipsView_4600"), refine) : LanguageManager.GetWord("EquiptTipsView_4700"));
    }

    /// <summary>
    /// Shows ring bonuses only for position 13 when viewing oneself (roleId 0 or the player's own
    /// id). It reads the player's equipped position 13 item in the active equip set, not the item
    /// in _pGoodsInfo.
    /// </summary>
    private void InitMarryRingStrengthenAttr()
    {
        string content = string.Empty;
        PCustomDataType.PGoods goodsInfo = null;

        if (_equipVo.pos == 13)
        {
            if (roleId == 0 || roleId == MeVo.instance.Id)
            { 
                goodsInfo = Singleton<RoleMode>.Instance.getEquipByPos(13u,
                    MeVo.instance.EquipSet);
            }
        }

        PCustomDataType.PEquip equip = (goodsInfo != null) ? goodsInfo.equip[0] : null;
        List<PCustomDataType.PRingAttr> ringAttr = (equip != null) ? equip.ringAttr : null;

        if (ringAttr != null && ringAttr.Count > 0)
        {
            // Sorts the equipped item's own ringAttr list in place before listing it.
            SortUtils.sortPRingAttrList(ringAttr);
            marrryRingStrenAttrGo.SetActive(true);
            foreach (PCustomDataType.PRingAttr attr in ringAttr)
            {
                string attrName = PlayerConst.getPropertyNameById((PropertyConst)attr.type, false);
                string attrStr = null;
                string valueStr = null;

                // An entry can add two lines, one for the percent value and one for the fixed
                // value; zero parts are skipped, and if all are zero the section is hidden.
                if (attr.percVal != 0)
                {
                    valueStr = VoUtils.GetAttrPercent(attr.percVal);
                    attrStr = attrName + AttrGap + valueStr;
                    content += string.Format("[ffffff]{0}[-]\n", attrStr);
                }
                if (attr.fixedVal != 0)
                {
                    valueStr = attr.fixedVal.ToString();
                    attrStr = attrName + AttrGap + valueStr;
                    content += string.Format("[ffffff]{0}[-]\n", attrStr);
                }
            }
        }

        SetAttrValue(marrryRingStrenAttrGo, SubStringEndBr(content));
    }

    /// <summary>
    /// Same rule as InitRefineAttr but against the slot's grade: rows at or below the grade are
    /// green and the others are grey with their unlock level.
    /// </summary>
    private void InitStrengthenAttr()
    {
        string content = string.Empty;
        int strengthen = 0;

        if (_equipVo != null && _pGoodsInfo != null && _pGoodsInfo.equip.Count > 0 && stren_att != null && _equipPos != null)
        {
            strengthen = _equipPos.grade;
            for (int i = 0; i < stren_att.Length; i++)
            {
                int[] att = stren_att[i];
                int level = att[0];
                string attr = PlayerConst.getPropertyNameById((PropertyConst)att[1], false) + AttrGap + att[2];

                if (strengthen >= level)
                {
                    content += string.Format("[00ff00]{0}[-]\n", attr);
                    continue;
                }
                content += string.Format("[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_4800"), attr, level);
            }
        }

        SetAttrValue(strengthenAttrGo, SubStringEndBr(content),
            (strengthen > 0) ? string.Format(LanguageManager.GetWord("EquiptTipsView_4900"), strengthen) : LanguageManager.GetWord("EquiptTipsView_5000"));
    }

    /// <summary>
    /// Outside position 13 there are three cases: not identifiable, not yet identified (both grey
    /// notices), or the list of appraisal attributes colored by each attribute's own color.
    /// </summary>
    private void InitSuperAttr()
    {
        string content = string.Empty;

        if (_equipVo.pos != 13 && _equipVo != null)
        {
            if (!IdentifyPGoods.CanIdentify(_pGoodsInfo))
                content = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5100");
            else if (!IdentifyPGoods.IsIdentify(_pGoodsInfo))
                content = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5200");
            else
            {
                List<PCustomDataType.PEquipAppraise> appraise = _pGoodsInfo.equip[0].appraiseAttr;
                foreach (PCustomDataType.PEquipAppraise attr in appraise)
                {
                    // Percent values are divided by 100 before the % sign is added.
                    string value = attr.isPerc ? (attr.val / 100) + "%" : attr.val.ToString();

                    string abstr = PlayerConst.getPropertyNameById((PropertyConst)attr.type, false) + AttrGap + value;

                    content += ColorUtils.GetEquipColor(attr.color, abstr) + "\n";
                }
            }
        }

        SetAttrValue(superAttrGo, SubStringEndBr(content));
    }

    /// <summary>
    /// Lists holy appraisal attributes in the same format as InitSuperAttr; InitAttr later decides
    /// whether the section is actually shown.
    /// </summary>
    private void InitHolyAttr()
    {
        string content = string.Empty;

        if (_equipVo.pos != 13 && _equipVo != null && _pGoodsInfo.equip[0].holyAppraiseAttr != null && _pGoodsInfo.equip[0].holyAppraiseAttr.Count > 0)
        {
            List<PCustomDataType.PEquipAppraise> appraise = _pGoodsInfo.equip[0].holyAppraiseAttr;
            foreach (PCustomDataType.PEquipAppraise attr in appraise)
            {
                string value = attr.isPerc ? (attr.val / 100) + "%" : attr.val.ToString();

                string abstr = PlayerConst.getPropertyNameById((PropertyConst)attr.type, false) + AttrGap + value;

                content += ColorUtils.GetEquipColor(attr.color, abstr) + "\n";
            }
        }

        SetAttrValue(holyAttrGo, SubStringEndBr(content));
    }

    /// <summary>
    /// When the slot has polish attributes, shows the first polish property defined for the item's
    /// position with the total that GoodsConst sums from the slot.
    /// </summary>
    private void InitXiLian()
    {
        string content = string.Empty;
        if (_equipPos != null)
        {
            if (_equipPos.attrs.Count > 0)
            {
                PropertyConst type = (PropertyConst)Singleton<PolishMode>.Instance.getPlishAttrArray((byte)_equipVo.pos)[0];
                string attr = PlayerConst.getPropertyNameById(type, true);
                uint polishValue = GoodsConst.GetPolishAttrSum(_equipPos);
                content = attr + AttrGap + polishValue;
            }
        }

        SetAttrValue(xiLianAttrGo, SubStringEndBr(content));
    }

    /// <summary>
    /// Set by InitEquipSkill and read by InitAttr after that call to choose where the skill section
    /// is placed.
    /// </summary>
    private bool HaveEquiptSkill = false;

    /// <summary>
    /// Shows the skill name and description when the item has a skill, and a grey notice otherwise;
    /// position 13 clears the text so the section is hidden.
    /// </summary>
    private void InitEquipSkill()
    {
        string content = string.Empty;
        HaveEquiptSkill = false;
        uint skillId = VoUtils.GetEquiptSkillID(_pGoodsInfo);

        if (skillId > 0)
        {
            HaveEquiptSkill = true;
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillId);
            content = skillVo.name + AttrGap + skillVo.desc;
        }
        else
        {
            content = "[a0a0a0]" + LanguageManager.GetWord("EquiptTipsView_5300");
        }

        if (_equipVo.pos == 13)
        {
            content = string.Empty;
        }

        SetAttrValue(equipSkillGo, SubStringEndBr(content));
    }

    /// <summary>
    /// The luck section appears only for slot position 1. The bar measures current experience
    /// against the requirement of the next level, capped at LUCK_MAX: level 3 with a cap of 10
    /// looks up level 4, and at the cap it looks up the cap again.
    /// </summary>
    private void InitLuckAttr()
    {
        bool isShow = _equipPos != null && _equipPos.pos == 1;
        if (isShow)
        {
            byte curLuck = _equipPos.luck;
            float exp = _equipPos.luckExp;

            byte nextLuck = curLuck;
            if (curLuck < LUCK_MAX)
                nextLuck += 1;

            uint nextExp = BaseDataMgr.instance.GetDataById<SysLuckyExpVo>(nextLuck).exp;
            UIProgressBar bar = NGUITools.FindInChild<UIProgressBar>(luckAttrGo, "bar_exp");
            UILabel lab_exp = NGUITools.FindInChild<UILabel>(luckAttrGo, "lab_exp");
            lab_exp.text = exp + "/" + nextExp;
            // Example: 30 experience toward 120 fills the bar to 0.25.
            bar.value = exp / nextExp;
            SetAttrValue(luckAttrGo, LanguageManager.GetWord("EquiptTipsView_5400") + curLuck, string.Empty);
        }

        // Set after SetAttrValue, so this decides the final visibility of the luck section.
        luckAttrGo.SetActive(isShow);
    }

    /// <summary>
    /// Writes the value and an optional title, then shows the section only when the value is
    /// non-empty.
    /// </summary>
    private void SetAttrValue(GameObject go, string value, string title = "")
    {
        UILabel lab_value = NGUITools.FindInChild<UILabel>(go, "lab_value");
        lab_value.text = value;
        if (!string.IsNullOrEmpty(title))
        {
            UILabel title_lab = NGUITools.FindInChild<UILabel>(go, "title");
            if (title_lab != null)
            {
                title_lab.text = title;
            }
        }

        //时装类头饰,武器,翅膀属性单独处理
        if (_equipVo.type == (int)MainProto.EPackageType.PACK_FASHIONSEQUIPBAG)
        {
            refineStarGo.SetActive(false);
            equipSkillGo.SetActive(false);
            insertAttrGo.SetActive(false);
            refineAttrGo.SetActive(false);
            strengthenAttrGo.SetActive(false);
            marrryRingStrenAttrGo.SetActive(false);
            superAttrGo.SetActive(false);
            holyAttrGo.SetActive(false);
            xiLianAttrGo.SetActive(false);
            luckAttrGo.SetActive(false);
            return;
        }

        go.SetActive(!string.IsNullOrEmpty(value));
    }

    /// <summary>
    /// Removes one trailing newline when the string is longer than one character: "a\n" becomes
    /// "a", while a lone "\n" is kept.
    /// </summary>
    private string SubStringEndBr(string str)
    {
        if (!string.IsNullOrEmpty(str) && str.Length > 1)
        {
            if (str[str.Length - 1].Equals('\n'))
            {
                return str.Substring(0, str.Length - 1);
            }
        }
        return str;
    }

    /// <summary>
    /// Stores everything HandleAfterOpenView needs and opens the view. If it is already open, the
    /// old data is cleared first so the new item replaces it. The goods record must be non-null.
    /// </summary>
    public void OpenViewByVo(PCustomDataType.PGoods equip, EquiptTipsState state = EquiptTipsState.NoBtns, PopupRule rule = PopupRule.A_AutoRule, GameObject container = null, 
        ulong roleId = 0, bool isChatShow = false, PCustomDataType.PEquipPos equipPos = null)
    {
        if(IsOpened)
        {
            ClearData();
        }
        popupRule = rule;
        this._pGoodsInfo = equip;
        this._equipPos = equipPos;
        // In equipped and compare states, missing slot data is taken from RoleMode for the item's
        // own position.
        if (this._equipPos == null && equip.equip.Count > 0)
        { 
            if(state == EquiptTipsState.EquipListShow || state == EquiptTipsState.BagShowCompare)
            {
                this._equipPos = Singleton<RoleMode>.Instance.GetEquipPos(equip.equip[0].pos);
            }
        }

        _goodsId = _pGoodsInfo.goodsId;
        State = state;
        this.roleId = roleId;
        this.isChatShow = isChatShow;

        if (container != null)
        {
            SetClickWorldPos(container.transform.position.x, container.transform.position.y);
        }

        // isEquiped is true when the item id is found among the equipped items; it drives the
        // compare buttons and the close button.
        this.isEquiped = Singleton<RoleMode>.Instance.getEquipById(_pGoodsInfo.id) != null;
        OpenView();

    }

    /// <summary>
    /// Builds a goods record from the config id alone, so the owner, chat flag and slot data keep
    /// their defaults.
    /// </summary>
    public void OpenViewById(uint goodsId, EquiptTipsState state, PopupRule rule = PopupRule.A_AutoRule, GameObject container = null)
    {
        this._pGoodsInfo = GoodsConst.BuildEquipPGoodsInfo(goodsId);
        OpenViewByVo(_pGoodsInfo, state, rule, container);
    }
    
    public override float GetPanelWidth()
    {
        return spr_background.width;
    }

    public override float GetPanelHeight()
    {
        // The reported height is 50 units taller than the background sprite.
        return spr_background.height + 50;
    }

    /// <summary>
    /// Requests wearing the item in the equip set selected in EquipSetView when that view is open,
    /// otherwise in the player's current set, and closes at once without waiting for a reply.
    /// </summary>
    private void OnEquipBtnClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            Singleton<Equip1Control>.Instance.requestTakeOnEquip(_pGoodsInfo.id, Singleton<GoodsMode>.Instance.GOODS_REPOS,
                Singleton<EquipSetView>.Instance.IsOpened ? Singleton<EquipSetView>.Instance.curEquipSet : MeVo.instance.EquipSet);
            CloseView();
        }
    }

    /// <summary>
    /// Closes all views, then opens guide 227 for position 13 or guide 2 with the item's slot
    /// preselected.
    /// </summary>
    private void OnStrengBtnClick(GameObject go)
    {
        ViewManager.CloseAllView();
        if (_equipVo.pos == 13)
        {
            UIGuideConst.openByUIGuideID(227);
        }
        else
        {
            Singleton<SimpleEquipList>.Instance.preSelectPos = _equipVo.pos;
            UIGuideConst.openByUIGuideID(2);
        }

    }

    private void OnIdentifyBtnClick(GameObject go)
    {
        // The id is read before CloseAllView because, if this view is closed there, ClearData
        // nulls _pGoodsInfo.
        uint equipId = _pGoodsInfo.id;
        ViewManager.CloseAllView();
        Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, equipId);
    }

    /// <summary>
    /// Guild members choose between world and guild chat in a confirm dialog; others share to world
    /// chat directly.
    /// </summary>
    private void OnShowEquip(GameObject go)
    {
        uint goodsId = _pGoodsInfo.id;
        if (MeVo.instance.guildId > 0)
        {
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), () =>
            {
                Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World); 
            }, LanguageManager.GetWord("TrumpInfoView_1900"), () =>
            {
                Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.Guild); 
            }, LanguageManager.GetWord("TrumpInfoView_1800"));
        }
        else
        {
            Singleton<ChatControl>.Instance.ReqShowEquip(goodsId, ChatType.World);
        }
    }

    private void OnPraiseClick(GameObject go)
    {
        if (_pGoodsInfo != null)
        {
            // roleId 0 means the item belongs to the player, so the player's id is sent.
            if (roleId == 0)
                roleId = MeVo.instance.Id;
            //点赞
            Singleton<ChatControl>.Instance.ReqParise(roleId, 1, _pGoodsInfo.id);
        }
    }

    /// <summary>
    /// Pairs with RegisterUpdateHandler so praise events stop reaching this view while it is not
    /// registered.
    /// </summary>
    public override void CancelUpdateHandler()
    {
        Singleton<ChatMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<ChatMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
    }

    /// <summary>
    /// param is read as a uint array of [type, goods id], and only type 1 is handled.
    /// UPDATE_PRAISE2 shows the stored praise plus one, while UPDATE_PRAISE reloads the count from
    /// the goods record for that id.
    /// </summary>
    private void DataHandlerParm(object sender, int code, object param)
    {
        uint[] int_param = param as uint[];
        if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE2 && int_param[0] == 1)
        {
            if (_pGoodsInfo.id == int_param[1])
            {
                lab_Prasie.text = (_pGoodsInfo.praise + 1).ToString();
            }
        }
        else if (code == Singleton<ChatMode>.Instance.UPDATE_PRAISE && int_param[0] == 1)
        {
            PCustomDataType.PGoods goodsInfo = GoodsConst.GetEquipPGoodsInfoById(int_param[1]);
            if (_pGoodsInfo.id == int_param[1])
            {
                lab_Prasie.text = goodsInfo.praise.ToString();
            }
        }
    }

    protected override void HandleBeforeCloseView()
    {
        ClearData();
    }

    /// <summary>
    /// Resets the per-open data. _equipPos, _equipVo and isEquiped are not reset here and are
    /// overwritten by the next open. The running InitAttr coroutine is stopped so it cannot lay out
    /// sections for a new item.
    /// </summary>
    private void ClearData()
    {
        openCallBack = null;
        isChatShow = false;
        roleId = 0;
        _goodsId = 0;
        _pGoodsInfo = null;

        advanced_att = null;
        stren_att = null;
        refine_att = null;

        //切换装备tips的时候，这里要复原
        State = EquiptTipsState.NoBtns;

        if (_task != null)
        {
            CoroutineManager.StopCoroutine(_task);
        }

        NGUITools.SetActive(spFlash, false);
    }

    /******************星星*******************/
    private void InitRefineStar()
    {
        // Stars show only for common equipment with a positive position that is not a fashion
        // item; when they are hidden the header labels move up.
        bool isShowRefineStar = _pGoodsInfo.equip[0].pos > 0 && GoodsConst.IsCommonEquip(_pGoodsInfo.equip[0])
            && !(_equipVo.type == (int)MainProto.EPackageType.PACK_FASHIONSEQUIPBAG);

        refineStarGo.SetActive(isShowRefineStar);
        moveUIlabel(!isShowRefineStar);

        if (!isShowRefineStar)
            return;

        if (_equipPos == null)
            return;
        // 洗练星级
        int refine = _equipPos.refine;
        // 淬炼星星数
        int extract = _equipPos.extractLvl;

        // Total stars are refine plus extract level, counted in tiers of 12. Example: 15 gives
        // tier 1 with 3 lit, so the first three stars use star05 and the other nine use star02. At
        // 36 or more every star is star07.
        int starsNum = refine + extract;

        for (int i = 0; i < Stars.Length; i++)
        {
            int tier = starsNum / 12;
            int litCount = starsNum % 12;
            string spriteName = null;
            switch (tier)
            {
                case 0:
                    spriteName = (litCount <= i ? "star01" : "star02");
                    break;
                case 1:
                    spriteName = (litCount <= i ? "star02" : "star05");
                    break;
                case 2:
                    spriteName = (litCount <= i ? "star05" : "star07");
                    break;
                default:
                    spriteName = "star07";
                    break;
            }
            Stars[i].spriteName = spriteName;
            float scale = 1;
            // The star05 and star07 sprites are drawn at 0.68 scale, and the other sprites at full
            // size.
            if(spriteName == "star07" || spriteName == "star05")
                scale = 0.68f;

            Stars[i].transform.localScale = Vector3.one * scale;
        }
    }

    /// <summary>
    /// Sets every listed label to the baseline y, or 10 units above it when isMove is true, keeping
    /// each label's x.
    /// </summary>
    private void moveUIlabel(bool isMove)
    {
        if (isMove)
        {
            for (int i = 0; i < needMoveLableArray.Length; i++)
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(needMoveLableArray[i].transform.localPosition.x, needMovePiont.y + 10, 0);
            }
        }
        else
        {
            for (int i = 0; i < needMoveLableArray.Length; i++)
            {
                needMoveLableArray[i].transform.localPosition = new Vector3(needMoveLableArray[i].transform.localPosition.x, needMovePiont.y, 0);
            }
        }
    }

    
    protected override void AddOpenTween()
    {
        showTween = Singleton<CommonMode>.Instance.GetOpenViewAlphaTween(gameObject);
    }

    /// <summary>
    /// 重写此方法，因为EquiptTipsCompareView是EquiptTipsView的子类,重新处理
    /// </summary>
    public override void CloseView()
    {
        // In compare state the close request goes to the compare view so both panels close
        // together; every other state closes normally.
        if (State == EquiptTipsState.BagShowCompare)
        {
            Singleton<EquiptTipsCompareView>.Instance.CloseView();
        }
        else 
        {
            base.CloseView(); 
        }        
    }

    /// <summary>
    /// Closes through the base class and skips the compare routing in CloseView.
    /// </summary>
    public void BaseCloseView()
    {
        base.CloseView();
    }

    /// <summary>A compare view's own instance keeps its object when it closes; this destroys it.</summary>
    public void DestoryHelp()
    {
        // Clears the reference after destroying it, so later checks see no object.
        if (gameObject != null) GameObject.Destroy(gameObject);
        gameObject = null;
    }

    protected void SetToLayerTopUI()
    {
        // Puts the panel and its children on the TopUI layer; HandleAfterOpenView calls this on
        // every open.
        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
    }

    public void SetToLayerViewport()
    {
        // Moves the panel and its children to the Viewport layer; HandleAfterOpenView moves it
        // back to TopUI on the next open.
        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Viewport"));
    }

    public void Flash()
    {
        // Shows the flash sprite on the superAttr section; it stays visible until ClearData hides
        // it.
        NGUITools.SetActive(spFlash, true);
    }

    public void Flash(Vector3 pos, int width, int height)
    {
        // Places and sizes the flash in the section's local space before showing it.
        spFlash.transform.localPosition = pos;
        spFlash.width = width;
        spFlash.height = height;
        Flash();
    }
}
