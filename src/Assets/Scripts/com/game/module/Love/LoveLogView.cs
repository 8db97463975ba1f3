/*
 * Lists lover log entries. On open, the view draws whatever LoveMode.listLog already holds, then
 * requests a fresh log through LoveControl and shows WaitingView; when LoveMode reports code 6,
 * the list is redrawn. Rows are pooled: the hidden template is reused as the first row, clones are
 * added only when entries outnumber rows, and surplus rows are hidden rather than destroyed. The
 * "none" marker shows only when the list is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Love
{
    public class LoveLogView : BaseView<LoveLogView>
    {
        //======================UI操作显示相关===================
        private Button btnClose;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject itemObj;
        private List<GameObject> itemList;
        private GameObject noneObj;

        //======================UI操作显示相关===================


        public LoveLogView() : base()
        {
 
        }

        public override string url
        {
            get { return "UI/Love/LoveLogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject go) { CloseView(); };
            grid = FindInChild<UIGrid>("loglist/ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("loglist/ScrolView");
            // Each grid reposition also resets the scroll view, so the list jumps back to its
            // start after a redraw.
            grid.onReposition = scrollView.ResetPosition;

            itemObj = grid.transform.Find("item").gameObject;
            itemObj.SetActive(false);

            noneObj = FindChild("none");
            noneObj.SetActive(false);
            
            itemList = new List<GameObject>();
            // The template counts as the first pooled row, so entry 0 reuses it instead of a
            // clone.
            itemList.Add(itemObj);
        }

        protected override void HandleAfterOpenView()
        {
            // The cached log is drawn before the request is sent, so old entries appear while the
            // fresh data loads.
            UpdateLogInfo();
            Singleton<LoveControl>.Instance.RequestLoveLog();
            Singleton<WaitingView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated += UpdateLogHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdated -= UpdateLogHandle;
        }

        private void UpdateLogHandle(object sender ,int type)
        {
            if (type == 6)
            {
                UpdateLogInfo();
            }
        }

        /// <summary>
        /// Builds "date, spaces, text" with a coloured yyyy-MM-dd date. The description template is
        /// filled with both params when param2 is set, with param1 alone when only param1 is set,
        /// and is otherwise used as is.
        /// </summary>
        private string GetLogContent(PCustomDataType.PLoveLog data)
        {
            DateTime time = TimeUtil.GetTime(data.time);
            string dateStr = string.Format("{0:yyyy-MM-dd}", time);
            SysLoveFirstVo first = BaseDataMgr.instance.GetDataById<SysLoveFirstVo>(data.id); 
            string logText = first.desc;
            if (!StringUtils.isEmpty(data.param2))
            {
                logText = string.Format(first.desc, data.param1, data.param2);
            }
            else if(!StringUtils.isEmpty(data.param1))
            {
                logText = string.Format(first.desc, data.param1);
            }
            return ColorConst.Color2Text(dateStr) +"      "+ logText;
        }

        private void UpdateLogInfo()
        {
            List<PCustomDataType.PLoveLog> items = Singleton<LoveMode>.Instance.listLog;
            int dataLength = items.Count;
            int oldLength = itemList.Count;
            // Adds only the shortfall; for example, 5 entries and 3 pooled rows give 2 clones,
            // while a larger pool runs the loop zero times.
            for (int i = 0; i < dataLength - oldLength; i++)
            {
                GameObject go = GameObject.Instantiate(itemObj) as GameObject;
                go.gameObject.name = itemObj.gameObject.name;
                go.transform.parent = itemObj.transform.parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                itemList.Add(go);
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                if (i < dataLength)
                {
                    itemList[i].SetActive(true);
                    UILabel label = NGUITools.FindInChild<UILabel>(itemList[i], "text");
                    label.text = GetLogContent(items[i]);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }

            grid.Reposition();
            noneObj.SetActive(dataLength == 0);
        }


    }
}
