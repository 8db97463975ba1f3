/*
 * Lists every TianGong suit with its trumps and shows the total fight points of the active ones.
 * On open, the suit list from BaseDataMgr is sorted by how much of each suit is installed. Each
 * entry is cloned from a template row and filled by a TianGongSuitItemView, and the fight_point of
 * each row whose effectActive is true is summed into lab_power.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.tiangong.view
{
  public class TianGongSuitView : BaseView<TianGongSuitView>
  {
    public UILabel lab_power;
    public Button btn_close;
    public GameObject suitItemTemplate;
    public UIGrid suitGrid;

    public override string url
    {
      get { return "UI/TianGong/TianGongSuitView.assetbundle"; }
    }

    public override bool isDestroy
    {
      get { return true; }
    }

    public override ViewLayer layerType
    {
      get { return ViewLayer.MiddleLayer; }
    }

    public override void CloseView()
    {
      base.CloseView();
    }

    protected override void Init()
    {
      lab_power = FindInChild<UILabel>("lab_power");
      btn_close = FindInChild<Button>("btn_close");
      btn_close.onClick = delegate(GameObject go) { this.CloseView(); };
      suitGrid = FindInChild<UIGrid>("suitPanel/grid");
      suitItemTemplate = FindChild("suitPanel/grid/SuitItem");
    }

    protected override void HandleAfterOpenView()
    {
      List<SysTianGongSuitVo> suitVos = BaseDataMgr.instance.GetTianGongSuitList();
      // Sorts the list in place, most complete suits first.
      suitVos.Sort(SuitListSort);
      int totalPower = 0;
      foreach (var suitVo in suitVos)
      {
        var suitItemObj = NGUITools.AddChild(suitGrid.gameObject, suitItemTemplate);
        suitItemObj.SetActive(true);
        // A fresh item view is bound to each clone and filled before its effectActive is read.
        var suitItemView = new TianGongSuitItemView();
        suitItemView.buildView(suitItemObj);
        suitItemView.setInfo(suitVo);
        if (suitItemView.effectActive)
        {
          totalPower += suitVo.fight_point;
        }
      }
      lab_power.text = LanguageManager.GetWord("TianGongSuitView_100") + totalPower;
      suitGrid.Reposition();
    }

    private int SuitListSort(SysTianGongSuitVo vo1, SysTianGongSuitVo vo2)
    {
      // vo2 minus vo1 gives descending order by weight; equal weights fall back to ascending id.
      // For example, weights 66 and 100 put the 100 first, and two suits at 50 come smaller id
      // first.
      int weight2 = getSuitVOWeight(vo2) - getSuitVOWeight(vo1);
      if (weight2 == 0)
      {
        return vo1.id - vo2.id;
      }
      return weight2;
    }

    private int getSuitVOWeight(SysTianGongSuitVo vo)
    {
      var groupids = StringUtils.GetStringToInt(vo.group);
      var weight = 0.0f;
      foreach (int trumpId in groupids)
      {
        bool hasTrump = Singleton<TianGongMode>.Instance.checkHaveTrump((uint)trumpId);
        if (hasTrump)
        {
          weight+= 1;
        }
      }
      // Weight is the installed share as a whole percent, truncated by the int cast: 2 of 3 trumps
      // give 2/3*100 = 66.67, returned as 66.
      weight /= groupids.Length;
      weight *= 100;
      return (int)weight;
    }

    protected override void HandleBeforeCloseView()
    {
    }

    public override void Destroy()
    {
    }
  }
}
