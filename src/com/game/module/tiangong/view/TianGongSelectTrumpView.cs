/*
 * Lets the player choose which trump to inlay into the currently selected TianGong slot, or clear
 * that slot. Init reads the trumps from TrumpMode. It lists the free ones as clickable items and
 * appends the ones held by a conflict group as disabled items that need a confirmation before use.
 * One selection is kept in currSelectTrump, marked by its highlight and by the img_gou tick, which
 * Update keeps on top of it. OnSelectOK compares the selection with the slot's current trump and
 * then sends an inlay or removal request through TianGongControl, or simply closes when nothing
 * changed.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace com.game.module.tiangong.view
{
  public class TianGongSelectTrumpView : BaseView<TianGongSelectTrumpView>
  {
    private Button btn_ok;
    private UIGrid grid;
    private GameObject btn_fabao_Template;
    private UISprite img_gou;
    /// <summary>
    /// Currently chosen item, or null when the slot is to be left empty; shared by the click
    /// handlers, Update and OnSelectOK.
    /// </summary>
    private TrumpContainer currSelectTrump = null;
    /// <summary>
    /// Every shown item keyed by TrumpVo.Id; Init uses it to find the slot's current trump for the
    /// initial highlight.
    /// </summary>
    private System.Collections.Generic.Dictionary<ulong, TrumpContainer> itemList = new Dictionary<ulong, TrumpContainer>();
    /// <summary>
    /// Trumps found in one of the TianGongMode.ConflictGrounTypeList groups; OnSelectOK checks it
    /// to decide whether the trump must first be taken out of those groups.
    /// </summary>
    private Dictionary<ulong, TrumpVo> enabledTrumpDic = new Dictionary<ulong, TrumpVo>();

    public override string url{ get{ return "UI/TianGong/TianGongSelectTrumpView.assetbundle"; } }

    public override bool isDestroy{ get{ return true; } }

    public override ViewLayer layerType{ get { return ViewLayer.MiddleLayer; } }

    public override void CloseView()
    {
      base.CloseView();
    }

    protected override void Init()
    {
      var btn_close = FindInChild<Button>("btn_close");
      btn_close.onClick = delegate(GameObject go)
      {
        this.CloseView();
      };
      grid = FindInChild<UIGrid>("panel/grid");
      btn_fabao_Template = FindChild("panel/grid/btn_fabao");
      img_gou = FindInChild<UISprite>("panel/img_gou");
      btn_ok = FindInChild<Button>("btn_ok");
      btn_ok.onClick = OnSelectOK;
      var trumpList = Singleton<TrumpMode>.Instance.GetAllTrump(true);
      var tianGongVo = Singleton<TianGongMode>.Instance.selectTianGongVO;

      // Both maps are rebuilt here because Destroy clears itemList and sets it to null.
      itemList = new Dictionary<ulong, TrumpContainer>();
      enabledTrumpDic = new System.Collections.Generic.Dictionary<ulong, TrumpVo>();
      for (int i = 0; i < trumpList.Count; i++)
      {
        TrumpVo trumpVo = trumpList[i];
        //被阵法禁用的法宝放到开启列表上
        bool isInConflictGroup = false;
        // The loop breaks on the first group that holds the trump, so it is recorded once per
        // pass; it then skips the remaining checks and is shown later in the disabled section.
        foreach (var grounType in TianGongMode.ConflictGrounTypeList)
        {
          if (Singleton<TrumpChoiceMode>.Instance.checkGrounpListHaveTrump(grounType, (uint) trumpVo.Id))
          {
            enabledTrumpDic.Add(trumpVo.Id, trumpVo);
            isInConflictGroup = true;
            break;
          }
        }
        if (isInConflictGroup)
        {
          continue;
        }
        //天宫已经安装了该法宝，并且不是待选天宫上镶嵌的宝物
        if (Singleton<TianGongMode>.Instance.checkHaveTrump(trumpVo.trumpId) && (tianGongVo.trumpVO == null || tianGongVo.trumpVO.trumpId != trumpVo.trumpId))
        {
          // Skips a trump already inlaid in some TianGong unless it is the one on the slot being
          // edited, so that slot's own trump stays selectable; e.g. with trump A on this slot and
          // B on another, A is listed and B is not.
          continue;
        }
        // Each item is a clone of the template under the grid, made active, with a TrumpContainer
        // added to its "item" child and initialised with 0.5.
        var itemObj = NGUITools.AddChild(grid.gameObject, btn_fabao_Template);
        itemObj.SetActive(true);
        var trumpItem = itemObj.transform.Find("item").gameObject.AddComponent<TrumpContainer>().initContainer(0.5f);
        trumpItem.setTrumpVO(trumpVo, true);
        trumpItem.onClick = delegate(GameObject go)
        {
          OnSelectItemHandler(trumpItem);
        };
        // Indexer assignment rather than Add, so a repeated Id replaces the earlier entry instead
        // of throwing.
        itemList[trumpVo.Id] = trumpItem;
      }
      //显示被阵法禁用的法宝
      foreach (TrumpVo value in enabledTrumpDic.Values)
      {
        // Conflict-group trumps are added after the free ones, disabled, and routed to
        // OnTrumpOutClick instead of direct selection.
        var itemObj = NGUITools.AddChild(grid.gameObject, btn_fabao_Template);
        itemObj.SetActive(true);
        var trumpItem = itemObj.transform.Find("item").gameObject.AddComponent<TrumpContainer>().initContainer(0.5f);
        trumpItem.setTrumpVO(value, true);
        trumpItem.setEnabled(false);
        trumpItem.onClick = OnTrumpOutClick;
        itemList[value.Id] = trumpItem;
      }

      // Lays out all added children in one pass after both loops.
      grid.Reposition();

      //高亮
      uint mapid = Singleton<TianGongMode>.Instance.selectTianGongVO.pvo.trumpId;
      // Preselects the trump already on the slot; pvo.trumpId is looked up among the TrumpVo.Id
      // keys, and when no listed item matches, the tick is hidden.
      if (itemList.ContainsKey(mapid))
      {
        var trumpItem = itemList[mapid];
        OnSelectItemHandler(trumpItem);
      }
      else
      {
        NGUITools.SetActive(img_gou, false);
      }
    }

    private void OnTrumpOutClick(GameObject go)
    {
      var trumpItem = go.GetComponent<TrumpContainer>();
      uint coldTime = 0;
      if (ServerTime.Instance.Timestamp - coldTime < 30 * 60)
      {
        MessageManager.Show(LanguageManager.GetWord("TianGongSelectTrumpView_200"), MessageManager.ShowType.NORMAL);
        return;
      }
      // On confirmation the item is enabled, its click handler is swapped to normal selection so
      // later clicks skip the prompt, and it is selected at once.
      ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TianGongSelectTrumpView_300"), "OK_CANCEL", delegate()
      {
        trumpItem.setEnabled(true);
        trumpItem.onClick = delegate(GameObject obj)
        {
          OnSelectItemHandler(trumpItem);
        };
        OnSelectItemHandler(trumpItem);
      }, NGUIText.Alignment.Automatic);
    }

    private void OnSelectItemHandler(TrumpContainer item)
    {
      // Toggle logic: the old highlight is cleared first; clicking the selected item again
      // deselects it and hides the tick, while any other item becomes the only selection.
      if (currSelectTrump != null)
      {
        NGUITools.SetActive(currSelectTrump.highLight, false);
      }
      if (currSelectTrump == item)
      {
        NGUITools.SetActive(img_gou, false);
        currSelectTrump = null;
        return;
      }
      currSelectTrump = item;
      NGUITools.SetActive(currSelectTrump.highLight, true);
      NGUITools.SetActive(img_gou, true);
    }

    public override void Update()
    {
      // Each frame the tick is moved onto the selected item so it follows the item if the grid
      // moves.
      if (img_gou != null && currSelectTrump != null)
      {
        img_gou.transform.position = currSelectTrump.transform.position;
      }
    }

    private void OnSelectOK(GameObject go)
    {
      var pos = Singleton<TianGongMode>.Instance.selectTianGongVO.pvo.id;
      var trumpId = Singleton<TianGongMode>.Instance.selectTianGongVO.pvo.trumpId;
      // No change: closes when nothing is selected and the slot is empty, or when the selected
      // trump is already the slot's trump.
      if ((currSelectTrump == null && trumpId == 0) || (currSelectTrump != null && currSelectTrump.trumpVo.Id == trumpId))
      {
        CloseView();
        return;
      }
      if (currSelectTrump != null)
      {
        // A waiting view is opened before the request; this method does not close it.
        Singleton<WaitingView>.Instance.OpenView();
        //发送镶嵌法宝的请求
        if (enabledTrumpDic.ContainsKey(currSelectTrump.trumpVo.Id))
        {
          var currSelectTrumpVo = currSelectTrump.trumpVo;
          // A conflict-group trump is removed, by pTrump.id, from every conflict group that
          // contains it before the inlay request is sent.
          foreach (var type in TianGongMode.ConflictGrounTypeList)
          {
            var groundVo = Singleton<LingBaoGroupMode>.Instance.groupDic[type];
            if (groundVo.CheckTrumpByID(currSelectTrumpVo.pTrump.id))
            {
              groundVo.RemoveTrumpID(currSelectTrumpVo.pTrump.id);
            }
          }
        }
        // The selected trump's ulong Id is passed through TrumpVo.long2int together with the slot
        // position.
        Singleton<TianGongControl>.Instance.TiangongInlayTrump(pos, TrumpVo.long2int(currSelectTrump.trumpVo.Id));
      }
      else if (trumpId != 0)
      {
        // Nothing selected while the slot holds a trump means the selection was cleared, so a
        // removal request for this slot position is sent.
        Singleton<WaitingView>.Instance.OpenView();
        //发送卸下宝物的请求
        Singleton<TianGongControl>.Instance.TiangongRemoveTrump(pos);
      }
    }

    protected override void HandleAfterOpenView()
    {

    }

    protected override void HandleBeforeCloseView()
    {
    }

    public override void Destroy()
    {
      // Empties the item map and drops it; Init builds a new one on the next open.
      itemList.Clear();
      itemList = null;
    }
  }
}
