/*
 * Fills one suit row with its name, the attribute bonus it grants and one icon per trump in the
 * suit, and works out whether the suit is active. The row counts as active only when
 * TianGongMode.GetHaveTrump finds every trump of the group. TianGongSuitView reads effectActive
 * after setInfo to add up fight points.
 */
using System;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.tiangong.view
{
  public class TianGongSuitItemView : SimpleView
  {
    private UILabel lab_name;
    private UILabel lab_effect;
    private UIGrid grid;
    private GameObject fabaoItemTemplate;
    /// <summary>
    /// Starts true and setInfo can only lower it, so a suit whose group lists no trumps stays
    /// active.
    /// </summary>
    public bool effectActive = true;
    private UILabel lab_fightPoint;
    private UILabel lab_active;

    protected override void Init()
    {
      lab_name = FindInChild<UILabel>("lab_name");
      lab_active = FindInChild<UILabel>("lab_active");
      lab_effect = FindInChild<UILabel>("lab_effect");
      grid = FindInChild<UIGrid>("grid");
      fabaoItemTemplate = FindChild("grid/fabaoItem");
    }

    public void setInfo(com.game.data.SysTianGongSuitVo vo)
    {
      var groupids = StringUtils.GetStringToInt(vo.group);
      var effects = StringUtils.GetStringToInt(vo.effect);
      // effects[0] is an attribute id turned into its name and effects[1] the amount, joined as
      // name+amount.
      lab_effect.text = LanguageManager.GetWord("TianGongSuitItemView_100") + VoUtils.GetRoleAttr(effects[0]) + "+" + effects[1];
      foreach (int trumpId in groupids)
      {
        var hasTrump = Singleton<TianGongMode>.Instance.GetHaveTrump((uint) trumpId);
        // One missing trump makes the whole suit inactive for the rest of the loop.
        effectActive = effectActive && hasTrump != null;
        var itemObj = NGUITools.AddChild(grid.gameObject, fabaoItemTemplate);
        itemObj.SetActive(true);
        var trumpItem = itemObj.transform.Find("item").gameObject.AddComponent<TrumpContainer>().initContainer(0.5f);
        if (hasTrump != null)
        {
          trumpItem.setTrumpVO(hasTrump, false);
        }
        else
        {
          // Trumps that are not held are shown from their id alone and disabled.
          trumpItem.setTrumpId((uint) trumpId);
        }
        trumpItem.setEnabled(hasTrump != null);
      }
      grid.Reposition();
      lab_name.text = String.Format("[1094e9]{0}[-]", vo.name);
      lab_active.text = effectActive
        ? String.Format("[279800]{0}[-]", LanguageManager.GetWord("TianGongSuitItemView_400"))
        : String.Format("[ff0000]{0}[-]", LanguageManager.GetWord("TianGongSuitItemView_500"));
    }
  }
}
