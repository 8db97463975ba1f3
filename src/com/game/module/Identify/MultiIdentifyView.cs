/*
 * Drives repeated identification of one piece of gear, in a normal or holy mode chosen by _isHoly.
 * Slot 0 of the grid shows the gear's current attributes, and the later slots show candidate
 * attribute sets held in IdentifyMode; the player picks one and submits to save it. A run sends
 * identify requests one after another, with each AUTO_APPRAISE_SUCCESS event triggering the next
 * while isRunning is set. The run stops when candidates reach identifyItemNum, gold or material
 * runs short, a failure event arrives, the stop button is pressed or the view closes.
 */
using Assets.Scripts.com.game.module.Identify;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Identify
{
  internal class MultiIdentifyView : BaseView<com.game.module.Identify.MultiIdentifyView>
  {
    /// <summary>
    /// Candidate count at which an automatic run stops on its own.
    /// </summary>
    private int identifyItemNum = 9;
    private bool isMulti = true;
    private List<com.game.module.Identify.MultiIdentifyView.Item> listItem;
    private UISprite spItemCost;
    private UILabel labelItemCost;
    private UILabel labelGoldCost;
    private uint equipId;
    private com.game.module.Identify.MultiIdentifyView.Item itemSelect;
    /// <summary>
    /// True during an automatic run. It gates the success and failure events and decides which
    /// buttons are shown.
    /// </summary>
    private bool isRunning;
    private Button btnSubmit;
    private Button btnIdentify;
    private Button btnStop;
    /// <summary>
    /// Set by OpenViewAndIdentify and cleared after one use when the view opens, so a run starts
    /// only for that open.
    /// </summary>
    private bool needIdentify;
    private bool _isHoly;

    public override string url
    {
      get
      {
        return "UI/Identify/MultiIdentifyView.assetbundle";
      }
    }

    public override bool isDestroy
    {
      get
      {
        return true;
      }
    }

    public override ViewLayer layerType
    {
      get
      {
        return ViewLayer.MiddleLayer;
      }
    }

    public override bool IsShowMoney
    {
      get
      {
        return true;
      }
    }

    protected override void Init()
    {
      base.Init();
      this.listItem = new List<com.game.module.Identify.MultiIdentifyView.Item>();
      int index = 0;
      // Slot index follows child order, and onItem finds slots by parsing each child's name, so
      // the children must be named by their index.
      foreach (Transform child in this.FindInChild<Transform>("grid"))
      {
        com.game.module.Identify.MultiIdentifyView.Item slot = new com.game.module.Identify.MultiIdentifyView.Item();
        slot.Init(child.gameObject, new UIWidgetContainer.VoidDelegate(this.onItem), index);
        this.listItem.Add(slot);
        ++index;
      }
      this.spItemCost = this.FindInChild<UISprite>("itemCost/icon");
      // The cost icon comes from the material item for the mode in effect when Init runs: one item
      // id for holy, another for normal.
      SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(this._isHoly ? 100050U : 100077U);
      string name = dataById.icon.ToString();
      this.spItemCost.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(name);
      this.spItemCost.spriteName = name;
      this.labelItemCost = this.FindInChild<UILabel>("itemCost/cost");
      this.labelGoldCost = this.FindInChild<UILabel>("goldCost/cost");
      this.FindInChild<Button>("btnClose").onClick = (UIWidgetContainer.VoidDelegate) (o => this.CloseView());
      this.btnSubmit = this.FindInChild<Button>("btnSubmit");
      this.btnIdentify = this.FindInChild<Button>("btnIdentify");
      this.btnStop = this.FindInChild<Button>("btnStop");
      this.btnSubmit.onClick = new UIWidgetContainer.VoidDelegate(this.onSubmit);
      this.btnIdentify.onClick = new UIWidgetContainer.VoidDelegate(this.onIdentify);
      this.btnStop.onClick = new UIWidgetContainer.VoidDelegate(this.onStop);
    }

    private void onStop(GameObject go)
    {
      this.stopIdentify();
    }

    private void onIdentify(GameObject go)
    {
      if (!Singleton<IdentifyMode>.Instance.isEnoughCost(this.equipId, this._isHoly))
        return;
      // When the no-more-tip flag for the current mode is set, the run restarts here directly;
      // otherwise IdentifySelectView opens for this gear and mode.
      if (Singleton<IdentifyMode>.Instance.nomoreTip && !this._isHoly || Singleton<IdentifyMode>.Instance.nomoreTipHoly && this._isHoly)
        Singleton<MultiIdentifyView>.Instance.OpenViewAndIdentify(this.equipId, this._isHoly);
      else
        Singleton<IdentifySelectView>.Instance.OpenView(this.equipId, this._isHoly);
    }

    private void onSubmit(GameObject go)
    {
      // Slot 0 holds the current attributes, so submitting it, or submitting with nothing
      // selected, does nothing. Any other slot sends its index as the choice to save.
      if (this.itemSelect == null || this.itemSelect.Index == 0)
        return;
      if (this._isHoly)
        Singleton<IdentifyControl>.Instance.HolyAppraiseSave(GoodsConst.GetEquipPGoodsInfoById(this.equipId), (byte) this.itemSelect.Index);
      else
        Singleton<IdentifyControl>.Instance.AppraiseSave(GoodsConst.GetEquipPGoodsInfoById(this.equipId), (byte) this.itemSelect.Index);
    }

    public override void RegisterUpdateHandler()
    {
      base.RegisterUpdateHandler();
      Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
      Singleton<IdentifyMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
      base.CancelUpdateHandler();
      Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
      Singleton<IdentifyMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
    }

    public override void DataUpdated(object sender, int code)
    {
      base.DataUpdated(sender, code);
      if (sender == Singleton<GoodsMode>.Instance)
      {
        if (code != Singleton<GoodsMode>.Instance.UPDATE_GOODS)
          return;
        this.setCost();
      }
      else
      {
        if (sender != Singleton<IdentifyMode>.Instance)
          return;
        // Attribute updates redraw the slots. A success during a run requests the next
        // identification, and a failure during a run ends it.
        if (code == IdentifyMode.UPDATE_APPRAISE_INFO)
          this.setIdentifyInfo();
        else if (code == IdentifyMode.AUTO_APPRAISE_SUCCESS)
        {
          if (!this.isRunning)
            return;
          this.doIdentify(false);
        }
        else
        {
          if (code != IdentifyMode.AUTO_APPRAISE_FAIL || !this.isRunning)
            return;
          this.stopIdentify();
        }
      }
    }

    private void setCost()
    {
      int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this._isHoly ? 100050U : 100077U);
      uint itemCost = Singleton<Assets.Scripts.com.game.module.Identify.IdentifyMode>.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(this.equipId));
      // Each count is drawn in the first color when the player has enough and in the second when
      // short. For example, 3 held against a cost of 5 shows 3 in the second color followed by /5.
      string color = goodsCountInBag >= itemCost ? "[279800]" : "[ff0000]";
      this.labelItemCost.text = ColorUtils.GetColorText(color, goodsCountInBag.ToString()) + "/" + itemCost;
      uint goldCost = Singleton<IdentifyMode>.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(this.equipId), this._isHoly ? IdentifyView.IdentifyViewType.holy : IdentifyView.IdentifyViewType.again);
      color = MeVo.instance.gold >= goldCost ? "[279800]" : "[ff0000]";
      this.labelGoldCost.text = ColorUtils.GetColorText(color, goldCost.ToString());
    }

    private void onItem(GameObject go)
    {
      // byte.Parse throws on a name that is not a number from 0 to 255. Clicks on empty slots are
      // ignored; otherwise the highlight moves from the old selection to the clicked slot.
      com.game.module.Identify.MultiIdentifyView.Item clickedItem = this.listItem[byte.Parse(((Object) go).name)];
      if (clickedItem.isNull)
        return;
      if (this.itemSelect != null)
        this.itemSelect.Choose(false);
      this.itemSelect = clickedItem;
      this.itemSelect.Choose();
    }

    protected override void HandleBeforeCloseView()
    {
      base.HandleBeforeCloseView();
      // Clearing isRunning on close makes any later success event return without sending a
      // request.
      this.stopIdentify();
    }

    protected override void HandleAfterOpenView()
    {
      base.HandleAfterOpenView();
      this.setIdentifyInfo();
      this.setCost();
      if (this.needIdentify)
      {
        this.starIdentify();
        this.needIdentify = false;
      }
      else
        this.stopIdentify();
    }

    private void setIdentifyInfo()
    {
      // Attributes come from the gear's first equip entry, using the holy or normal list according
      // to the mode.
      List<PEquipAppraise> currentAttrs = (this._isHoly ? GoodsConst.GetEquipPGoodsInfoById(this.equipId).equip[0].holyAppraiseAttr : GoodsConst.GetEquipPGoodsInfoById(this.equipId).equip[0].appraiseAttr);
      if (this.itemSelect != null)
        this.itemSelect.Choose(false);
      this.listItem[0].SetInfo(currentAttrs);
      this.itemSelect = this.listItem[0];
      this.itemSelect.Choose();
      List<PEquipAppraiseArray> peEquipList;
      Singleton<IdentifyMode>.Instance.GetNewAppraiseAttrs(this._isHoly).TryGetValue(this.equipId, out peEquipList);
      for (int index = 1; index < this.listItem.Count; ++index)
      {
        // Slot i shows candidate i - 1, or nothing when there are fewer candidates. With 3
        // candidates, slots 1 to 3 are filled and later slots stay empty and unclickable.
        this.listItem[index].SetInfo((peEquipList != null && peEquipList.Count >= index ? peEquipList[index - 1].list : (List<PEquipAppraise>) null));
        this.listItem[index].Choose(false);
      }
    }

    public void OpenView(uint equipId, bool isHoly)
    {
      this.equipId = equipId;
      this._isHoly = isHoly;
      this.OpenView();
    }

    public void OpenViewAndIdentify(uint equipId, bool isHoly)
    {
      this.needIdentify = true;
      this.OpenView(equipId, isHoly);
    }

    private void starIdentify()
    {
      this.isRunning = true;
      this.changeBtnState();
      // The first request of a run passes isClear as true.
      this.doIdentify(true);
    }

    private void doIdentify(bool isClear)
    {
      List<PEquipAppraiseArray> peEquipList;
      Singleton<IdentifyMode>.Instance.GetNewAppraiseAttrs(this._isHoly).TryGetValue(this.equipId, out peEquipList);
      // The full-list check is skipped when isClear is set, so a new run can start even with
      // identifyItemNum or more candidates stored. Later calls stop once that count is reached.
      if (peEquipList != null && peEquipList.Count >= this.identifyItemNum && !isClear)
      {
        this.stopIdentify();
      }
      else
      {
        if (!GoodsConst.isGoldEnough((int) Singleton<IdentifyMode>.Instance.GetGoldCost(GoodsConst.GetEquipPGoodsInfoById(this.equipId), this._isHoly ? IdentifyView.IdentifyViewType.holy : IdentifyView.IdentifyViewType.again), null))
        {
          this.stopIdentify();
        }
        else
        {
          uint materialId = (uint) (this._isHoly ? 100050 : 100077);
          int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialId);
          uint itemCost = Singleton<IdentifyMode>.Instance.GetItemCost(GoodsConst.GetEquipPGoodsInfoById(this.equipId));
          // When the material is short, the guide for getting it opens and the run ends without a
          // request. Otherwise both calls send the mode's auto-identify count and quality settings
          // along with isClear, and only the normal call also passes isMulti.
          if (goodsCountInBag < itemCost)
          {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(materialId);
            this.stopIdentify();
          }
          else if (this._isHoly)
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyControl>.Instance.IdentifyHoly(GoodsConst.GetEquipPGoodsInfoById(this.equipId), false, Singleton<IdentifyMode>.Instance.GetAutoIdentifyNum(this._isHoly), Singleton<IdentifyMode>.Instance.GetAutoIdentifyQuality(this._isHoly), isClear);
          else
            Singleton<Assets.Scripts.com.game.module.Identify.IdentifyControl>.Instance.Identify(GoodsConst.GetEquipPGoodsInfoById(this.equipId), false, this.isMulti, Singleton<IdentifyMode>.Instance.GetAutoIdentifyNum(this._isHoly), Singleton<IdentifyMode>.Instance.GetAutoIdentifyQuality(this._isHoly), isClear);
        }
      }
    }

    private void changeBtnState()
    {
      this.btnStop.SetActive(this.isRunning);
      this.btnSubmit.SetActive(!this.isRunning);
      this.btnIdentify.SetActive(!this.isRunning);
    }

    private void stopIdentify()
    {
      this.isRunning = false;
      this.changeBtnState();
    }

    /// <summary>
    /// One grid slot: its background sprite and tick mark show selection, and its label shows an
    /// attribute set.
    /// </summary>
    private class Item
    {
      private GameObject go;
      private GameObject gou;
      private UILabel labelAttr;
      private UISprite spBg;
      public int Index;
      public bool isNull;

      public void Init(GameObject go, UIWidgetContainer.VoidDelegate onClick, int index)
      {
        this.go = go;
        this.gou = NGUITools.FindChild(go, "gou");
        this.labelAttr = NGUITools.FindInChild<UILabel>(go, "attr");
        this.spBg = go.GetComponent<UISprite>();
        go.GetComponent<UIWidgetContainer>().onClick = onClick;
        this.Index = index;
      }

      public void Choose(bool value = true)
      {
        this.spBg.spriteName = value ? "diban07" : "diban06";
        this.gou.SetActive(value);
      }

      public void SetInfo(List<PEquipAppraise> attrs)
      {
        this.labelAttr.text = attrs != null ? GoodsConst.getEquipAttrStr(attrs) : string.Empty;
        // A null or empty set marks the slot as empty, which onItem uses to ignore clicks on it.
        this.isNull = attrs == null || attrs.Count == 0;
      }
    }
  }
}
