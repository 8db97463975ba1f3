/*
 * Shows the player's three currency values in a top-layer bar and offers two add buttons that open
 * other screens. OpenView(GameObject) records the calling panel and opens the view. On open the
 * values are read from MeVo, and the bar is moved to MainTopLeftView.moneyObj's position, or to a
 * fixed point when that object is null. While the view is registered, RoleMode's fortune update
 * code refreshes the values.
 */
using System;
using Com.Game;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.module.Mall;

namespace com.game.module.main
{
    public class MoneyView : BaseView<MoneyView>
    {
        private Button _btnAddJinbi;
        private Button _btnAddLingshi_bd;
        private UILabel _labJinbi;
        private UILabel _labLingshi_bd;
        private UILabel _labLingshi;

        /// <summary>
        /// Set by OpenView(GameObject) and cleared by CloseView together with panel.
        /// </summary>
        private Boolean isOpen = false;
        private GameObject panel;
        

        public override string url
        {
            get { return "UI/Main/MoneyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool waiting
        {
            get { return false;}
        }

        protected override void Init()
        {
            _btnAddJinbi = FindInChild<Button>("huangjin/btn_add");
            _btnAddLingshi_bd = FindInChild<Button>("lingshi_bd/btn_add");
                                         
            _labJinbi = FindInChild<UILabel>("huangjin/value");
            _labLingshi_bd = FindInChild<UILabel>("lingshi_bd/value");
            _labLingshi = FindInChild<UILabel>("lingshi/value");
            _btnAddJinbi.onClick = GoldBoxBtnClick;
            _btnAddLingshi_bd.onClick = AddLsbdBtnClick;
        }

        public void OpenView(GameObject panel)
        {
            this.isOpen = true;
            this.panel = panel;
            Adaptive();
            OpenView();
        }

        /// <summary>
        /// Resets the fields before the base close so a later open does not keep the previous panel
        /// reference.
        /// </summary>
        public override void CloseView()
        {
            isOpen = false;
            panel = null;
            base.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += updateDataHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= updateDataHandler;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateWealth();
            if (Singleton<MainTopLeftView>.Instance.moneyObj != null)
            {
                // Copying the world position places the bar exactly over the placeholder object in
                // the top-left view.
                this.gameObject.transform.position = Singleton<MainTopLeftView>.Instance.moneyObj.transform.position;
            }
            else
            {
                this.gameObject.transform.position = new Vector3(0, 60, 0);   
            }
        }

        private void Adaptive()
        {
            if (Singleton<GoodsView>.Instance.gameObject == panel)
            {
                return;
            }
        }
        public void SetLayer(int layer)
        {
             // Does nothing when the view has no gameObject yet.
             if (gameObject != null)
             {
                NGUITools.SetLayer(gameObject, layer);
             }
        }
        private void updateDataHandler(object sender, int code)
        {
            // Vigour updates require the sender to be RoleMode; the fortune branch compares only
            // the code.
            if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_VIGOUR)
            {
                updateVigour();
            }
            else if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateWealth();
            }
        }
        

        private void updateVigour()
        {

        }
        
        /// <summary>
        /// 更新货币、金币
        /// </summary>
        private void updateWealth()
        {
            // The gold label shows DiamStr, while the two lingshi labels show DiamondStr and
            // BindingDiamondStr.
            this._labJinbi.text = com.game.vo.MeVo.instance.DiamStr;
            this._labLingshi.text = com.game.vo.MeVo.instance.DiamondStr;
            this._labLingshi_bd.text = com.game.vo.MeVo.instance.BindingDiamondStr;
        }

        private void GoldBoxBtnClick(GameObject go)
        {
            // Opens a panel by numeric id through CommonMode.
            Singleton<CommonMode>.Instance.OpenPanel(140);

        }
        public void AddLsbdBtnClick(GameObject go)
        {
            // Closes all views first, passing false, then opens the mall main view.
            ViewManager.CloseAllView(false);
            Singleton<Mall.MallMainView>.Instance.OpenView();
        }

       
    }
}
