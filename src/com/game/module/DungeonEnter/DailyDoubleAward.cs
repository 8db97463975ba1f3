/*
 * Small confirmation dialog that shows a diamond amount, a content text and a title. The caller's
 * OpenView overload stores the texts, the amount and two callbacks in fields and then opens the
 * view. Once open, the stored values are copied into the labels. Each button closes the dialog
 * first and then runs its own callback if one was given: OK runs rightCallBack and Cancel runs
 * leftCallBack.
 */
using System;
using com.game;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.DungeonEnter
{
    public class DailyDoubleAward : BaseView<DailyDoubleAward>
    {
        private UILabel lab_diam;
        private UILabel lab_content;
        private UILabel lab_title;
        private Button btn_queding;
        private Button btn_quxiao;
        private Action leftCallBack;
        private Action rightCallBack;
        private string contentStr;
        private string titleStr;
        private uint diamVal;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDoubleAward.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            lab_diam = FindInChild<UILabel>("lab_diam");
            lab_content = FindInChild<UILabel>("lab_content");
            lab_title = FindInChild<UILabel>("lab_title");
            btn_queding = FindInChild<Button>("btn_queding");
            btn_queding.onClick = OKHandler;
            btn_quxiao = FindInChild<Button>("btn_quxiao");
            btn_quxiao.onClick = CancelHandler;
        }

        /// <summary>
        /// Runs after Init has found the labels, which is why the texts are kept in fields until
        /// now.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            lab_diam.text = diamVal.ToString();
            lab_content.text = contentStr;
            lab_title.text = titleStr;
        }

        /// <summary>
        /// diamVal defaults to 30 when not given. Both callbacks may be null, in which case the
        /// buttons only close the dialog.
        /// </summary>
        public void OpenView(string content,string title, Action rightCallBack = null, Action leftCallBack = null, uint diamVal = 30)
        {
            this.contentStr = content;
            this.titleStr = title;
            this.rightCallBack = rightCallBack;
            this.leftCallBack = leftCallBack;
            this.diamVal = diamVal;
            OpenView();
        }

        void OKHandler(GameObject go)
        {
            // The dialog is closed before the callback runs.
            CloseView();
            if (rightCallBack != null)
            rightCallBack();
        }

        void CancelHandler(GameObject go)
        {
            CloseView();
            if (leftCallBack != null)
            leftCallBack();
        }
    }
}
