/*
 * Shows a tip panel for one Ruin item or monster id. OpenView with an id stores the layer, popup
 * rule, id and click position, then opens the view. HandleAfterOpenView looks the id up first in
 * the Ruin item table and falls back to the monster table, filling name, description and icon from
 * whichever row is found. The panel size that is reported comes from the background sprite.
 */
using Com.Game.Module.Tips;
using Com.Game.Module.Manager;
using com.game.manager;

using com.game.module.test;
using Proto;
using com.net;
using com.game.module.Bag;
using com.game.utils;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.data;
using UnityEngine;

namespace com.game.module.Ruin
{
    class RuinTipsView : BaseView<RuinTipsView>
    {
        const int m_TipsPanelMaxWidth = 260;
        UILabel lblMosterName;
        UILabel lblMosterLevel;
        UILabel lblMosterProperty;
        UILabel lblMosterDescription;
        //类型-装备还是道具
        UISprite spriteType;

        //关闭按钮
        Button btnClose;
        UISprite m_GoodsIcon;
        uint currentGoodsID;//装备/道具ID

        UISprite tipsbg;


        /// <summary>
        /// Returned by layerType, so each OpenView call can put the panel on a different layer.
        /// </summary>
        ViewLayer _layerType = ViewLayer.TopUILabyer;
        public override string url
        {
            get { return @"UI/Ruin/RuinTipsView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return _layerType; }
        }
        public virtual bool IsAdaptive
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            tipsbg = FindInChild<UISprite>("background");
            lblMosterName = FindInChild<UILabel>("background/label_monster_name_value");
            lblMosterLevel = FindInChild<UILabel>("background/label_level_value");
            lblMosterProperty = FindInChild<UILabel>("background/label_monster_type_value");
            lblMosterDescription = FindInChild<UILabel>("background/label_monster_tip_value");
    
            btnClose = FindInChild<Button>("background/btn_close");
            spriteType = FindInChild<UISprite>("background/sprite_type");  
            btnClose.onClick += delegate(GameObject go)
            {
                CloseView();
            };
            GameObject goIcon = FindInChild<Transform>("background/sprite_icon").gameObject;
            m_GoodsIcon = goIcon.FindInChild<UISprite>("icon");
            // Item icons are drawn from this atlas; spriteName is set per id when the view opens.
            m_GoodsIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon1");
            UIAtlas monsterAtlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");

        }
        protected override void HandleAfterOpenView()
        {
            //主菜单的模式：手动模式，要显示关闭按钮
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);

            // An id of 0, or one found in neither table, leaves the labels with their previous
            // contents.
            if (currentGoodsID != 0)
            {
                SysRuinItemVo temgoodsvo = BaseDataMgr.instance.GetDataById<SysRuinItemVo>(currentGoodsID);//废墟各个道具数据
                if (temgoodsvo != null)
                {
                    lblMosterName.text = string.Format("[ff7000]{0}[-]", temgoodsvo.name);
                    lblMosterDescription.text = temgoodsvo.desc;
                    m_GoodsIcon.spriteName = temgoodsvo.icon;
                    // An item match ends the lookup, so an id found in both tables shows the item.
                    return;
                }
                SysRuinMonsterVo temvo = BaseDataMgr.instance.GetDataById<SysRuinMonsterVo>(currentGoodsID);
                if (temvo != null)//废墟怪物装备数据
                {
                    lblMosterName.text = string.Format("[ff7000]{0}[-]", temvo.name);
                    lblMosterDescription.text = temvo.explain;
                    m_GoodsIcon.spriteName = temvo.res_id;
                }
            }
        }
        public void OpenView(uint goodsID, PopupRule rule = PopupRule.A_AutoRule, float clickX = 0, float clickY = 0, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            _layerType = layerType;
            popupRule = rule;
            currentGoodsID = goodsID;
            // The click position is stored before opening, so it is already set when the view
            // opens.
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }
        public override float GetPanelWidth()
        {
            // Both size getters read the background sprite, so they follow its current size.
            return tipsbg.width;
        }


        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }

    }
}
