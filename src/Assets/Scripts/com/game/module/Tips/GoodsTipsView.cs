/*
 * Shows a tooltip for one item looked up by id in the item data table, with an optional extra
 * action button whose click handler and caption come from the caller. openViewByGoodsId stores the
 * id, popup rule, click position, handler and caption, then opens the view. Once the view is open,
 * HandleAfterOpenView fills the name, description and icon from the data, and shows the action
 * button only when a handler was given. The close button and the background widget both close the
 * view, and the panel size is taken from the background sprite.
 */
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Tips;
using com.game.manager;

namespace Assets.Scripts.com.game.module.Tips {
	class GoodsTipsView : BaseView<GoodsTipsView> {
       private UILabel lblGoodsName;
       private UILabel lblRequiredLevel;
       private UILabel lblGoodsTip;
       private ItemContainer goodsIcon;
       private uint currentGoodsId;
        private Button btnClose;
        private Button btnFun;
       private UISprite tipsbg;
       private UIWidgetContainer.VoidDelegate function;
       private string label;

        public override string url
        {
            get { return "UI/Tips/GoodsTips/GoodsTipsView.assetbundle"; }
        }
        public override bool IsAdaptive
        {
            get { return true; }
        }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        protected override void Init() {
            tipsbg = FindInChild<UISprite>("background");
			lblGoodsName = FindInChild<UILabel>( "background/label_goods_name_value" );
			lblRequiredLevel = FindInChild<UILabel>( "background/label_level_requried_value" );
			// The required-level label is hidden once here, and nothing in this class turns it
			// back on.
			NGUITools.SetActive(lblRequiredLevel, false);
			lblGoodsTip = FindInChild<UILabel>("background/label_goods_tip");
            GameObject objIcon = FindChild("background/sprite_icon");
            goodsIcon = NGUITools.AddMissingComponent<ItemContainer>(objIcon);
            goodsIcon.initContainer();
            btnClose = FindInChild<Button>("background/btn_close");
            btnClose.onClick += CloseView;
            FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;
            btnFun = FindInChild<Button>("background/btnFun");
            // The handler is bound once and reads the function field when clicked, so each
            // openViewByGoodsId call can swap the callback without rebinding; with a null callback
            // a click does nothing.
            btnFun.onClick = (o) => {
                if (function != null)
                    function(o);
            };
            btnFun.SetActive(false);
		}

        protected override void HandleAfterOpenView() {
            // The close button is visible only under the manual popup rule.
            btnClose.SetActive(popupRule==PopupRule.B_ManualRule);
            // An id of 0, or an id with no data record, leaves the labels and icon showing
            // whatever the previous opening wrote.
            if (currentGoodsId != 0) {
				var goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>( currentGoodsId );
				if (goodsVo != null) {
                    // The colour-grade conversion gives a format string, and the item name is its
                    // only argument.
                    lblGoodsName.text = string.Format(GoodsConst.ConvertColorFormat((int)goodsVo.color), goodsVo.name);
					lblGoodsTip.text = goodsVo.desc;

					goodsIcon.setGoods( currentGoodsId );
					goodsIcon.updateGoodsSprite();
                    goodsIcon.setGemEffect(currentGoodsId);
				}
			}
            // The button's visibility and caption are set on every open, even when no item was
            // found.
            btnFun.SetActive(function!=null);
            btnFun.label.text = label;
		}

		private void CloseView(GameObject go) {
            CloseView();
		}

        /// <summary>
        /// The handler and caption default to null and empty, which hides the action button. All
        /// state is stored before OpenView so HandleAfterOpenView sees it.
        /// </summary>
        public void openViewByGoodsId(uint goodsId,PopupRule rule, float clickX = 0, float clickY = 0, UIWidgetContainer.VoidDelegate function=null, string label = "") {
            this.function = function;
            this.label = label;
            this.popupRule = rule;
			currentGoodsId = goodsId;
            this.SetClickWorldPos(clickX, clickY);
			OpenView();
		}

        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }
        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
	}
}
