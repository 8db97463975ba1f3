/*
 * Builds the daily notice panel from the notice config. Init looks up the widgets and sets the
 * localized title and close-button text. It then hides the template row, adds one row per config
 * entry using the text for today's weekday, and wires the close button. Rows whose text for today
 * is empty stay hidden.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.manager;
namespace com.game.module.DailyNotice
{
    /// <summary>
    /// 每日说明
    /// 
    /// 从UIPath已自动创建
    /// 
    /// 2016-12-19 从配置文件加载
    /// </summary>
	public class DailyNoticeView : BaseView<DailyNoticeView> 
	{
        /// <summary>
        /// 资源名字
        /// </summary>
        public override string url { get { return "UI/DailyNotice/DailyNoticeView.assetbundle"; } }

        /// <summary>
        /// UI显示层级
        /// </summary>
        public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }

        /// <summary>
        /// UI类型
        /// </summary>
        public override ViewType viewType { get { return ViewType.NormalView; } }
        /// <summary>
        /// Template row that is cloned once per config entry and is never shown itself.
        /// </summary>
        private GameObject getItemObj;
        private GameObject itemParent;
        public Button btnClose;
        public UILabel notice;
        public UILabel title;
        public UILabel btn_cancel;

        /// <summary>
        /// UI关闭后是否进行销毁
        /// </summary>
        public override bool isDestroy { get { return true; } }
        /// <summary>
        /// 打开面板的ID
        /// </summary>
        public override int panelID
        {
            get { return 258; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DailyNoticeView()
        {

        }
        /// <summary>
        /// 初始化 
        /// </summary>
        protected override void Init()
        {
            title = this.FindInChild<UILabel>("BG/title_bg/title");
            notice = this.FindInChild<UILabel>("contents/grid/item/notice");
            btn_cancel = this.FindInChild<UILabel>("btn_close/labl");
            itemParent = this.FindChild("contents/grid");
            title.text = LanguageManager.GetWord("DailyNoticeView_100");
            btn_cancel.text = LanguageManager.GetWord("DailyNoticeView_200");
            getItemObj = this.FindChild("contents/grid/item");
            // Hidden before cloning so that every clone starts inactive, and only rows with text
            // are switched on.
            getItemObj.SetActive(false);
            SetPanelView();
            btnClose = this.FindInChild<Button>("btn_close");
            btnClose.onClick = (go) =>
            {
                CloseView();
            };
        }

        /// <summary>
        /// 设置界面
        /// </summary>
        private void SetPanelView()
        {
            List<SysDailyNoticeVo> noticeVos = BaseDataMgr.instance.GetSysDailyNoticeVoList();
            // Every config entry gets a row, including entries with no text for today. Those rows
            // stay inactive under the grid.
            foreach (SysDailyNoticeVo vo in noticeVos)
            {
                GameObject row  = NGUITools.AddChild(this.itemParent, this.getItemObj);
                UILabel lab = NGUITools.FindInChild<UILabel>(row, "notice");
                // The weekday comes from the local clock as an English enum name, and each case
                // picks that day's column from the entry.
                switch (DateTime.Now.DayOfWeek.ToString())
                {
                    case "Monday":
                        // The [8f602f] … [-] pair is NGUI markup that colours the text and then
                        // restores the previous colour.
                        lab.text = "[8f602f]" + vo.monday + "[-]";
                        break;
                    case "Tuesday":
                        lab.text = "[8f602f]" + vo.tuesday + "[-]";
                        break;
                    case "Wednesday":
                        lab.text = "[8f602f]" + vo.wednesday + "[-]";
                        break;
                    case "Thursday":
                        lab.text = "[8f602f]" + vo.thursday + "[-]";
                        break;
                    case "Friday":
                        lab.text = "[8f602f]" + vo.friday + "[-]";
                        break;
                    case "Saturday":
                        lab.text = "[8f602f]" + vo.saturday + "[-]";
                        break;
                    case "Sunday":
                        lab.text = "[8f602f]" + vo.sunday + "[-]";
                        break;
                    default:
                        break;
                }
                // A null or empty column concatenates to just the colour tags, so this test keeps
                // such rows hidden.
                if (lab.text != "[8f602f][-]")
                {
                    row.SetActive(true);
                }
            }
         }

	}
}
