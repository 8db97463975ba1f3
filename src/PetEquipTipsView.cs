/*
 * Tooltip for one pet equipment item, with equip, remove and smelt actions sent through
 * TrumpControl or ContractControl. OpenViewById loads the item record and stores the pet id, the
 * bag item id and a state. HandleAfterOpenView fills the name, slot, first attribute, description
 * and owned count, then UpdateBtnGroup picks the visible buttons from the state.
 * PetEquipTipsCompareView also uses this class: it sets openCallBack to place the tip, and it
 * receives the close request while it is open. Each action closes the tip after sending its
 * request.
 */
using System.Collections.Generic;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.display.character;
using UnityEngine;
using Com.Game.Module.Trump;
using PCustomDataType;
using com.game.module.Contract;

class PetEquipTipsView : BaseView<PetEquipTipsView>
{
    /** 当前装备信息 */
    private SysItemVo _itemVo;
    private uint itemId;
    /// <summary>
    /// Chooses which buttons UpdateBtnGroup shows. It is set on every OpenViewById call.
    /// </summary>
    public EquiptTipsState State;

    #region 按钮
    public Button btn_equip;
    public Button btn_remove;
    public Button btn_melting;
    public Button btn_close;
    #endregion

    private GameObject baseAttrGo;

    private ItemContainer item;//道具

    private UILabel lab_name;//名称
    private UILabel lab_parts;//部位

    private UILabel lab_val;//属性值
    private UILabel lab_num;//拥有数量
    private UILabel lab_cur;//当前装备标签
    private UILabel lab_desc;//道具描述

    private UIGrid btnGrid;//按钮容器

    uint trumpId;

    /// <summary>
    /// Runs once, at the end of the next HandleAfterOpenView, and is then cleared.
    /// </summary>
    public System.Action openCallBack;
    public override string url
    {
        get { return "UI/Tips/PetEquipTips/PetEquipTipsView.assetbundle"; }
    }
    public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

    protected override void Init()
    {
        btn_close = FindInChild<Button>("btn_close");
        btn_close.onClick = delegate(GameObject e)
        {
            CloseView();
        };

        // initContainer returns the container itself, which allows the assignment in one chained
        // call.
        item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
        lab_name = FindInChild<UILabel>("lab_name");
        lab_parts = FindInChild<UILabel>("lab_parts");
        lab_val = FindInChild<UILabel>("baseAttr/lab_value");
        lab_num = FindInChild<UILabel>("num");
        lab_cur = FindInChild<UILabel>("lab_cur");
        lab_desc = FindInChild<UILabel>("desc");
        btnGrid = FindInChild<UIGrid>("btnGrid");
        btn_equip = FindInChild<Button>("btnGrid/btn_equip");
        btn_equip.onClick = OnEquipBtnClick;
        btn_remove = FindInChild<Button>("btnGrid/btn_remove");
        btn_remove.onClick = OnRemoveBtnClick;
        btn_melting = FindInChild<Button>("btnGrid/btn_melting");
        btn_melting.onClick = OnMeltingClick;
    }

    protected override void HandleAfterOpenView()
    {
        item.setGoods((uint)_itemVo.id);
        item.updateGoodsSprite();

        string s = GoodsConst.ConvertColorFormat(_itemVo.color);
        lab_name.text = string.Format(s,_itemVo.name);
        
        // The slot text is a localized prefix followed by the position name for the item's
        // subtype.
        lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetPetEquipPosName(_itemVo.subtype);

        // The attribute string is parsed into integer arrays, and only the first pair is shown:
        // element 0 is the property type and element 1 its value.
        int[][] _attrArray = StringUtils.GetArrayStringToInt2(_itemVo.attr);
        lab_val.text = VoUtils.RoleAttrFormat((PropertyConst)_attrArray[0][0],
            (uint)_attrArray[0][1], false, true, true, "：");
        
        lab_desc.text = _itemVo.desc;
                
        // The owned count comes from TrumpEquipMode's count for this goods id.
        lab_num.text = Singleton<TrumpEquipMode>.Instance.GetPetEquipCount((uint)_itemVo.id).ToString();

        UpdateBtnGroup();

        if (btn_close != null)
        {
            // While the compare view is open, the right-hand tip hides its close button because
            // closing goes through the compare view. In every other case the button shows.
            if (State == EquiptTipsState.BagShowCompare
                && Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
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
            // Clearing the callback keeps a later open of the same instance from moving the tip
            // again.
            openCallBack = null;
        }
    }
   
    /// <summary>
    /// 熔炼 
    /// </summary>
    /// <param name="go"></param>
    private void OnMeltingClick(GameObject go)
    {
        if (_itemVo != null)
        {
            // A worn item, listed in EquipListShow, is smelted through TrumpControl along with its
            // pet id. Any other state sends a one-entry composite request through ContractControl.
            if(State==EquiptTipsState.EquipListShow)
            {
                // The composite relations table is looked up by this item's goods id, and the
                // value it maps to is what gets sent.
                var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
                Singleton<TrumpControl>.Instance.SendMelting(trumpId, (uint)_itemVo.id, compositeRelations[(uint)_itemVo.id]);
            }
            else
            {
                var compositeRelations = BaseDataMgr.instance.getCompositeRelations();
                List<POneKeyGemUpgrade> _gemsUpList = new List<POneKeyGemUpgrade>();
                POneKeyGemUpgrade _one = new POneKeyGemUpgrade();
                PKeyValue _gems = new PKeyValue();
                _gems.key = compositeRelations[(uint)_itemVo.id];
                // The request asks for one unit of the mapped id, wrapped in a single
                // POneKeyGemUpgrade entry.
                _gems.val = 1;
                _one.gems.Add(_gems);
                _gemsUpList.Add(_one);
                Singleton<ContractControl>.Instance.ReqComposite(_gemsUpList);
            }
            CloseView();
        }
    }

    private void OnRemoveBtnClick(GameObject go)
    {
        if (_itemVo != null)
        {
            // Removal identifies the equipment by its goods id.
            Singleton<TrumpControl>.Instance.SendRemovePetEquip(trumpId, (uint)_itemVo.id);
            CloseView();
        }
    }

    private void OnEquipBtnClick(GameObject go)
    {
        if (_itemVo != null)
        {
            // Equipping sends the bag item id, not the goods id. It is 0 when the tip was opened
            // with no bag item, as in the compare view's right tip.
            Singleton<TrumpControl>.Instance.SendWearPetEquip(trumpId, itemId);
            CloseView();
        }
    }
    public void OpenViewById(uint trumpId, uint goodsId, uint itemId, EquiptTipsState state)
    {
        this.trumpId = trumpId;
        this.itemId = itemId;
        this._itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        State = state;
        OpenView();
    }

    public void UpdateBtnGroup()
    {
        // Every grid child is hidden first, so each state only has to turn on its own buttons.
        HideBtns();
        // NoBtns returns here with every grid button hidden, so the effect handling and grid
        // layout below are not run.
        if (State == EquiptTipsState.NoBtns) return;
        switch (State)
        {
            case EquiptTipsState.EquipListShow:
                btn_equip.SetActive(false);
                btn_remove.SetActive(true);
                NGUITools.SetActive(lab_cur, false);
                // The smelt button shows only when TrumpEquipMode reports a composite for this
                // item.
                btn_melting.SetActive(Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite((uint)_itemVo.id, false) != null);
                break;
            case EquiptTipsState.NoBtns:
                btn_equip.SetActive(false);
                btn_remove.SetActive(false);
                NGUITools.SetActive(lab_cur, false);
                btn_melting.SetActive(false);
                break;
            case EquiptTipsState.BagShowCompare://背包显示对比
                btn_equip.SetActive(false);
                btn_remove.SetActive(false);
                NGUITools.SetActive(lab_cur, true);
                btn_melting.SetActive(false);
                break;
            // Covers BagShow and any other state: equip is offered, and smelting is offered when
            // TrumpEquipMode reports a composite.
            default:
                btn_equip.SetActive(true);
                btn_remove.SetActive(false);
                NGUITools.SetActive(lab_cur, false);
                btn_melting.SetActive(Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite((uint)_itemVo.id, true) != null);
                break;
        }

        // The effect child named "30053" is hidden in every state. It comes back only for a worn
        // item whose smelt button is visible.
        GameObject gemEffect = NGUITools.FindChild(btn_melting.gameObject, "30053");
        if (gemEffect != null)
        {
            gemEffect.SetActive(false);
        }
        if (btn_melting.gameObject.activeSelf && State == EquiptTipsState.EquipListShow)
        {
            // The first time, the effect is loaded asynchronously; after that the existing child
            // is reused.
            if (gemEffect == null)
                loadEffect(btn_melting.gameObject);
            else
                gemEffect.SetActive(true);
        }

        // The grid is laid out again after the visibility changes.
        btnGrid.Reposition();
    }
    private void loadEffect(GameObject parent)
    {
        string path = UrlUtils.GetUIEffectUrl("30053");
        AssetManager.Instance.LoadAsset<GameObject>(path, (effectPrefab) =>
        {
            // Unity's bool check on the parent is false once it has been destroyed. Either that or
            // a closed view drops the loaded effect.
            if (!parent || !IsOpened)
            {
                return;
            }
            if (effectPrefab != null)
            {
                // An effect from an earlier load may already hang under the parent, so it is
                // destroyed first and only one copy remains.
                GameObject oldEffect = NGUITools.FindChild(parent, "30053");
                if (oldEffect != null)
                {
                    GameObject.Destroy(oldEffect);
                    oldEffect = null;
                }
                GameObject effectObject = GameObject.Instantiate(effectPrefab) as GameObject;
                CommonEffectControler.DoGameObject(effectObject, path);
                // A parent on the NGUI layer gets an effect on the Viewport layer. Any other
                // parent gets the TopUI layer.
                switch (LayerMask.LayerToName(parent.layer))
                {
                    case "NGUI":
                        NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("Viewport"));
                        break;
                    default:
                        NGUITools.SetLayer(effectObject, LayerMask.NameToLayer("TopUI"));
                        break;
                }
                effectObject.SetActive(false);//解决资源异步加载后特效默认自动run 
                effectObject.name = "30053";
                effectObject.transform.parent = parent.transform;
                effectObject.transform.localPosition = Vector3.zero;
                // The effect is stretched 1.3 times horizontally to fit the button.
                effectObject.transform.localScale = new Vector3(1.3f, 1f, 1f);
                effectObject.transform.localEulerAngles = Vector3.zero;
                effectObject.SetActive(true);
            }
        }, null, true, true, true);
    }
    /// <summary>
    /// 隐藏按钮
    /// </summary>
    private void HideBtns()
    {
        int length = btnGrid.transform.childCount;
        // Children are visited from childCount - 1 down to 0. With no children the loop body never
        // runs.
        while ((--length)>-1)
        {
            btnGrid.transform.GetChild(length).gameObject.SetActive(false);
        }
    }

    public override void CloseView()
    {
        // While the compare view is open, closing is handed to it, and its ClearAll closes both
        // tips.
        if (Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
        {
            Singleton<PetEquipTipsCompareView>.Instance.CloseView();
        }
        else
        {
            base.CloseView();
        }
    }

    /// <summary>
    /// Closes this tip directly, skipping the redirect above. Used by the compare view.
    /// </summary>
    public void BaseCloseView()
    {
        base.CloseView();
    }

    /// <summary>A compare view's own instance keeps its object when it closes; this destroys it.</summary>
    public void DestoryHelp()
    {
        if (gameObject != null) GameObject.Destroy(gameObject);
        gameObject = null;
    }
}
