/*
 * Binds a TianGongItemVO to a slot's labels, lock sprite and trump container, showing the slot
 * locked while the player's level is below the VO's required level. Init finds the child widgets
 * and wires the container's click to raise onSelect with this item. setInfo stores the VO and
 * redraws through reset, and the selected property toggles the highlight sprite. Init must run
 * before setInfo or reset, which use the widgets it finds.
 */
namespace com.game.module.tiangong.view
{
    using com.game.module.test;
    using com.game.vo;
    using System;
    using UnityEngine;

    public class TianGongItem : SimpleView
    {
        /// <summary>
        /// Raised with this item when the trump container is clicked; while null, clicks do
        /// nothing.
        /// </summary>
        public Action<TianGongItem> onSelect;
        private bool _selected;
        private UISprite img_select;
        private UILabel lab_canSelect;
        private UILabel lab_jiesuo;
        private UILabel lab_level;
        private UILabel lab_name;
        private UISprite suo;
        public TrumpContainer trumpItem;

        protected override void Init()
        {
            this.suo = base.FindInChild<UISprite>("suo");
            this.lab_jiesuo = base.FindInChild<UILabel>("suo/lab_jiesuo");
            this.lab_canSelect = base.FindInChild<UILabel>("lab_canSelect");
            this.lab_level = base.FindInChild<UILabel>("lab_level");
            this.lab_name = base.FindInChild<UILabel>("lab_name");
            this.trumpItem = base.FindChild("fabaoItem").AddComponent<TrumpContainer>().initContainer(0.5f);
            // The highlight sprite is a child of the trump container, so it can only be found
            // after the container is added.
            this.img_select = this.trumpItem.FindInChild<UISprite>("img_select");
            this.trumpItem.onClick = new UIWidgetContainer.VoidDelegate(this.onSelectClick);
        }

        private void onSelectClick(GameObject go)
        {
            if (this.onSelect != null)
            {
                this.onSelect(this);
            }
        }

        public void reset()
        {
            this.lab_name.text = this.itemVO.tiangongVO.name;
            this.lab_level.text = "Lv." + this.itemVO.pvo.lvl;
            // Example: at player level 20 with a required lvl of 30, the lock shows and its label
            // reads 30 followed by the localized word.
            if (MeVo.instance.Level < this.itemVO.tiangongVO.lvl)
            {
                NGUITools.SetActive(this.suo, true);
                NGUITools.SetActive(this.lab_name, false);
                NGUITools.SetActive(this.lab_level, false);
                NGUITools.SetActive(this.lab_canSelect, false);
                this.lab_jiesuo.text = this.itemVO.tiangongVO.lvl + LanguageManager.GetWord("TianGongItem_200");
            }
            else
            {
                NGUITools.SetActive(this.suo, false);
                NGUITools.SetActive(this.lab_name, true);
                NGUITools.SetActive(this.lab_level, true);
                // With no trump in the slot, id 0 is passed to clear the container.
                if (this.itemVO.trumpVO == null)
                {
                    NGUITools.SetActive(this.lab_canSelect, true);
                    this.trumpItem.setTrumpId(0);
                }
                else
                {
                    NGUITools.SetActive(this.lab_canSelect, false);
                    this.trumpItem.setTrumpId(this.itemVO.trumpVO.trumpId);
                }
            }
            NGUITools.SetActive(this.img_select, this._selected);
        }

        public void setInfo(TianGongItemVO vo)
        {
            this.itemVO = vo;
            this.reset();
        }

        public TianGongItemVO itemVO { get; set; }

        public bool selected
        {
            get
            {
                return this._selected;
            }
            set
            {
                this._selected = value;
                // Skips the sprite if Init has not found it yet; the stored value is applied on
                // the next reset.
                if (this.img_select)
                {
                    NGUITools.SetActive(this.img_select, this._selected);
                }
            }
        }
    }
}
