/*
 * Shows a panel whose title and rules come from the SysGuideLimitVo with the id given to OpenView.
 * Its Go button either runs a supplied callback or auto-routes to a map. One OpenView overload
 * stores a map id and the other a callback; both set panelId before opening so HandleAfterOpenView
 * can look it up, and closing resets all three. After Go, every view is closed whichever path ran.
 */
using System;
using UnityEngine;

using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.autoroad;
using com.game.Public.Message;

using com.u3d.bases.display;

namespace com.game.module.ResourceFight
{
    class TreasureRobView : BaseView<TreasureRobView>
    {
        private Button btnGo;
        private uint mapId;
        private UILabel lbl_title;
        private UILabel lbl_desc;
        private int panelId;
        private Action goBack;

        public override string url
        {
            get { return "UI/ResourceFight/TreasureRobView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            // Comes from the last OpenView call and is 0 after closing.
            get { return panelId; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = (GameObject o) =>
            {
                CloseView();
            };

            lbl_title = FindInChild<UILabel>("bgs/Sprite/Label");
            lbl_desc = FindInChild<UILabel>("Label");
            btnGo = FindInChild<Button>("btnGo");
            btnGo.onClick = OnGo;
        }

        protected override void HandleAfterOpenView()
        {
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelId);
            // An unknown id leaves the labels as they were.
            if (vo != null)
            {
                lbl_desc.text = vo.rules;
                lbl_title.text = vo.name;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            panelId = 0;
            mapId = 0;
            goBack = null;
        }

        private void OnGo(GameObject obj)
        {
            // A callback takes precedence over mapId.
            if (goBack != null)
            {
                goBack
                    .Invoke()
                    ;
            }
            else
            {
                // Without a callback, a map id of 0 shows an error instead of routing.
                if (mapId == 0)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("TreasureRobView_200"));
                }
                else
                {
                    AutoRoad.intance.moveTo(new RunPathVo(mapId), null, false, false);
                }
            }
            ViewManager.CloseAllView(false);
        }

        public void OpenView(uint panelId, uint mapId)
        {
            this.panelId = (int)panelId;
            this.mapId = mapId;
            // State is set before opening, since opening reads panelId.
            OpenView();
        }

        public void OpenView(uint panelId, Action goBack)
        {
            // mapId is not set here and keeps the value left by the last close, which is 0.
            this.goBack = goBack;
            this.panelId = (int)panelId;
            OpenView();
        }
    }
}
