/*
 * Shows a tooltip for one monster: its name, level, element type name and description from the
 * monster data table, plus its head icon. openViewByMonsterVo records the monster id, popup rule,
 * click position and target layer, then opens the view. HandleAfterOpenView fills the labels and
 * passes the id and the same layer to a MonsterContainer. The stored layer is shared state: it is
 * both this view's layerType and the layer given to the container.
 */
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using Com.Game.Module.Tips;

namespace Assets.Scripts.com.game.module.Tips
{
    class MonsterTipsView : BaseView<MonsterTipsView>
    {
        private UILabel lblMosterName;
        private UILabel lblMosterLevel;
        private UILabel lblMosterProperty;
        private UILabel lblMosterDescription;
        private MonsterContainer monsterContainer;
        private Button btnClose;
        private UISprite spriteType;
        private uint currentMonsterId;
        private UISprite tipsbg;

        public override string url
        {
            get { return "UI/Tips/MonsterTips/MonsterTipsView.assetbundle"; }
        }
        /// <summary>
        /// Starts at TopUILabyer and then keeps whatever the last openViewByMonsterVo call passed,
        /// because nothing resets it.
        /// </summary>
        private ViewLayer _layerType = ViewLayer.TopUILabyer;
        public override ViewLayer layerType { get { return _layerType; } }
        public virtual bool IsAdaptive
        {
            get { return true; }
        }

        protected override void Init()
        {
            tipsbg = FindInChild<UISprite>("background");
			lblMosterName = FindInChild<UILabel>( "background/label_monster_name_value" );
			lblMosterLevel = FindInChild<UILabel>( "background/label_level_value" );
			lblMosterProperty = FindInChild<UILabel>("background/label_monster_type_value");
			lblMosterDescription = FindInChild<UILabel>("background/label_monster_tip_value");
			btnClose = FindInChild<Button>("background/btn_close");
            spriteType = FindInChild<UISprite>("background/sprite_type");
			btnClose.onClick += (go) => {
                CloseView();
			};

            // The container is added to the icon object only if it is missing, so repeated Init
            // calls reuse the same component.
            GameObject objIcon = FindInChild<Transform>("background/sprite_icon").gameObject;
            monsterContainer = NGUITools.AddMissingComponent<MonsterContainer>(objIcon);
            monsterContainer.Init();
            // The icon child sprite gets the monster head atlas once here, before any monster is
            // shown.
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            UISprite sprite = monsterContainer.FindInChild<UISprite>("icon");
            sprite.atlas = atlas;
        }

        protected override void HandleAfterOpenView()
        {
            // The close button is visible only under the manual popup rule.
            btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            // An id of 0, or one with no data record, leaves the previous monster's text and icon
            // in place.
            if (currentMonsterId != 0)
            {
                var monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(currentMonsterId);
                if (monsterVo != null)
                {
                    // NGUI colour tags wrap the name in one fixed colour, whatever the monster is.
                    lblMosterName.text = string.Format("[ff7000]{0}[-]", monsterVo.name);
                    // For example, a level of 12 is shown as "Lv.12".
                    lblMosterLevel.text = "Lv." + monsterVo.lvl.ToString();
                    lblMosterProperty.text = MonsterConst.GetTypeName(monsterVo.element);
                    lblMosterDescription.text = monsterVo.desc;
                    // The container gets the same layer as this view, as passed in _layerType.
                    monsterContainer.setMonster(currentMonsterId, _layerType, false);
                }
            }
        }
        /// <summary>
        /// The layer is stored before OpenView, so layerType already returns the new layer while
        /// the view opens.
        /// </summary>
        public void openViewByMonsterVo(uint monsterId, PopupRule rule, float clickX = 0, float clickY = 0, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            _layerType = layerType;
            popupRule = rule;
            currentMonsterId = monsterId;
            SetClickWorldPos(clickX, clickY);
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
