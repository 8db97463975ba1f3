/*
 * Shows one trump (TrumpVo) in a selection list. Init finds the row's widgets, attaches an
 * ItemContainer to the "wupin" child with an empty icon and hooks its click, and SetTrumpInfo then
 * fills the row or hides it. A click forwards the trump's id to TrumpSelectView only when the row
 * was filled in RentSelectVieMode.
 */
using com.game.consts;

using com.game.Public.Message;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Guild
{
    public class TrumpSelectItem
    {
        public GameObject trumpExpGameObejct;
        private TrumpVo trumpInfo;

        private ItemContainer item;
        private UILabel labName;
        private UILabel labLevel;
        private UISprite fiveIcon;
        private List<UISprite> starIcons;
        private UISlider sldExp;
        private UILabel labFight;
        /// <summary>
        /// Mode from the last SetTrumpInfo; it decides whether the name is shown and whether a
        /// click does anything.
        /// </summary>
        private SelectFromMode fromMode;

        private UILabel labLevelUp;

        private int num;

        private bool isPress;
        private int totalExp;

        public TrumpSelectItem()
        {

        }

        public void Init(GameObject itemObj)
        {
            this.trumpExpGameObejct = itemObj;
            initView();
        }

        private void initView()
        {
            fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/icon");
            starIcons = new List<UISprite>();
            // Expects children star0, star1 and star2 under "yuankuang/stars".
            for (int i = 0; i < 3; i++)
            {
                UISprite star = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/stars/star" + i);
                starIcons.Add(star);
            }
            labName = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "name");
            labFight = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "fight");
            labLevel = NGUITools.FindInChild<UILabel>(trumpExpGameObejct, "level");
            fiveIcon = NGUITools.FindInChild<UISprite>(trumpExpGameObejct, "yuankuang/icon");
            sldExp = NGUITools.FindInChild<UISlider>(trumpExpGameObejct, "psb_exp");

            GameObject go = NGUITools.FindChild(trumpExpGameObejct, "wupin");
            // AddMissingComponent reuses an ItemContainer already on "wupin" or adds one; it then
            // shows the empty icon until SetTrumpInfo supplies a trump.
            item = NGUITools.AddMissingComponent<ItemContainer>(go) as ItemContainer;
            item.initContainer();
            Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            item.onClick = FaboOnClick;
        }

        private void FaboOnClick(GameObject go)
        {
            // Clicks in any other mode are ignored.
            if (fromMode == SelectFromMode.RentSelectVieMode)
            {
                Singleton<TrumpSelectView>.Instance.trumpOnClick(trumpInfo.pTrump.id);
            }
        }

        /// <summary>
        /// 更新该item的宝具经验信息
        /// </summary>
        public void SetTrumpInfo(TrumpVo info, SelectFromMode mode)
        {
            this.fromMode = mode;
            this.trumpInfo = info;
            // A null info hides the row and returns before any widget is touched, so the widgets
            // keep their old content while hidden.
            if (trumpInfo == null)
            {
                trumpExpGameObejct.SetActive(false);
                return;
            }
            Singleton<ItemManager>.Instance.InitItem(item, trumpInfo.SysTrump.id, ItemType.Trump);

            // default(SelectFromMode) is the enum's zero value; in that mode the name is left
            // blank, and in every other mode it shows trumpInfo.Name.
            if (fromMode == default(SelectFromMode))
            {
                labName.text = string.Empty;
            }
            else
            {
                labName.text = trumpInfo.Name.ToString();
            }
            // The fight text is the localized prefix followed by StringUtils' formatting of the
            // fight value.
            labFight.text = LanguageManager.GetWord("TrumpSelectItem_100") + StringUtils.formatFight(trumpInfo.fight);
            fiveIcon.spriteName = UIUtils.GetAttTypeImageName(trumpInfo.SysTrump.type);
            for (int i = 0; i < 3; i++)
            {
                if (i < 0)
                {
                    starIcons[i].spriteName = "star02";
                }
                else
                {
                    starIcons[i].spriteName = "star01";
                }
            }
            trumpExpGameObejct.SetActive(true);
        }
    }
}
