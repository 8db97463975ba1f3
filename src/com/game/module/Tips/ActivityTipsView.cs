/*
 * Popup describing one daily activity. openViewByVO stores the activity record, positions the
 * popup from the click point and opens it. Once it is open, HandleAfterOpenView fills the name,
 * time, level, reward-count and description labels and adds an icon for each reward item id.
 * Clicking the mask closes the popup, and the background sprite's size is reported as the panel's
 * size.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System;
using UnityEngine;

namespace com.game.module.Tips
{
    public class ActivityTipsView : BaseView<ActivityTipsView>
    {
        private UISprite background;
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel lab_level;
        private UILabel lab_activeReward;
        private UILabel lab_Desc;
        private SysDailyActivityVo actVO;
        private ItemAsynCreater itemList;

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Tips/ActivityTips/ActivityTipsView.assetbundle"; }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e) =>
            {
                CloseView();
            };
            background = FindInChild<UISprite>("bg");
            lab_name = FindInChild<UILabel>("lab_name");
            lab_time = FindInChild<UILabel>("lab_time");
            lab_level = FindInChild<UILabel>("lab_level");
            lab_activeReward = FindInChild<UILabel>("lab_activeReward");
            lab_Desc = FindInChild<UILabel>("lab_Desc");
            // Reward icons are cloned from grid/item by this creator.
            itemList = FindChild("grid").AddComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("grid/item");
        }

        /// <summary>
        /// Relies on actVO having been set by openViewByVO; the null check there keeps this from
        /// running without a record.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            lab_name.text = actVO.name;
            // An info value of "0" selects a fixed message instead of time text. Any other value
            // is shown after a prefix, with line breaks turned into spaces.
            if (actVO.info.Equals("0"))
            {
                lab_time.text = LanguageManager.GetWord("ActivityTipsView_100");
            }
            else
            {
                lab_time.text = LanguageManager.GetWord("ActivityTipsView_200") + actVO.info.Replace("\n", " ");
            }

            // The required level comes from the guide-limit table under the activity's id. Level 0
            // uses a separate message; any other level is formatted into a template.
            SysGuideLimitVo guideVO = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)actVO.id);
            lab_level.text = guideVO.lvl == 0
                ? LanguageManager.GetWord("ActivityTipsView_500")
                : string.Format(LanguageManager.GetWord("ActivityTipsView_300"), guideVO.lvl);
            // A max of 0 shows a language word instead of a number.
            lab_activeReward.text = LanguageManager.GetWord("ActivityTipsView_400") + (actVO.max == 0 ? LanguageManager.GetWord("ActivityTipsView_600") : actVO.max.ToString());
            lab_Desc.text = actVO.des;

            // rewards is parsed into item ids. Each id becomes an ItemContainer that is added to
            // the grid and set up before Reposition lays them out.
            int[] items = StringUtils.GetStringToInt(actVO.rewards);
            for (int i = 0; i < items.Length; i++)
            {
                ItemContainer item = itemList.Add<ItemContainer>();
                item.initContainer();
                item.setGoods((uint)items[i]);
                item.updateGoodsSprite();
            }
            itemList.Reposition();
        }

        /// <summary>
        /// actVO is overwritten before the null check, so a null record clears it and the view does
        /// not open. The click coordinates default to 0, 0.
        /// </summary>
        public void openViewByVO(SysDailyActivityVo vo, float clickX = 0, float clickY = 0)
        {
            actVO = vo;
            if (actVO == null)
            {
                return;
            }
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        /// <summary>
        /// Together with GetPanelHeight, this reports the background sprite's size as the panel's
        /// size.
        /// </summary>
        public override float GetPanelWidth()
        {
            return background.width;
        }

        public override float GetPanelHeight()
        {
            return background.height;
        }
    }
}
