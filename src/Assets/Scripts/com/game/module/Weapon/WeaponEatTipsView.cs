/*
 * Shows a tip popup for one item bound to a weapon, either to consume it into the weapon or to
 * take it back off a slot. OpenTheView stores the weapon id, item id, mode byte and slot index,
 * then opens the view. Init looks up the widgets and calls SetMessage, so those fields must be set
 * before Init runs. SetMessage picks the action button by mode and fills the name, the base
 * attribute from the item's attr string, and the set section from the SysWeaponEat row that
 * GetTitleByte finds.
 */
namespace Assets.Scripts.com.game.module.Weapon
{
    using global::com.game.data;
    using global::com.game.manager;
    using global::com.game.module.test;
    using global::com.game.utils;
    using Com.Game.Module.Role;
    using System;
    using UnityEngine;

    public class WeaponEatTipsView : BaseView<WeaponEatTipsView>
    {
        private Button btn;
        private Button btn2;
        private UILabel name;
        private UILabel title_attr;
        private UILabel title_name;
        private UILabel title_goods;
        private Button btnClose;
        private UILabel attrdesc;
        private uint WeaponID;
        private uint GoodsID;
        /// <summary>
        /// 1 selects the consume layout; any other value selects the take-off layout.
        /// </summary>
        private byte TypeNum;
        /// <summary>
        /// Slot index passed through to TakeOff.
        /// </summary>
        private byte Index;

        public override string url
        {
            get
            {
                return "UI/Weapon/WeaponEatTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }

        /// <summary>
        /// True, so the popup is destroyed on close and Init runs again on the next open with the
        /// new fields.
        /// </summary>
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.btn = NGUITools.FindInChild<Button>(base.gameObject, "tips/btn_shiwu");
            this.btn2 = NGUITools.FindInChild<Button>(base.gameObject, "tips/btn_takeOff");
            this.name = NGUITools.FindInChild<UILabel>(base.gameObject, "tips/name");
            this.title_attr = NGUITools.FindInChild<UILabel>(base.gameObject, "tips/title_attr");
            this.title_name = NGUITools.FindInChild<UILabel>(base.gameObject, "tips/title_name");
            this.title_goods = NGUITools.FindInChild<UILabel>(base.gameObject, "tips/title_goods");
            this.btnClose = NGUITools.FindInChild<Button>(base.gameObject, "tips/btnclose");
            this.attrdesc = NGUITools.FindInChild<UILabel>(base.gameObject, "tips/attrdesc");
            this.btnClose.onClick = (UIWidgetContainer.VoidDelegate)(e =>
            {
                this.CloseView();
            });
            this.SetMessage();
        }

        private void SetMessage()
        {
            if (this.TypeNum == 1)
            {
                this.btn2.SetActive(false);
                this.btn.onClick = (UIWidgetContainer.VoidDelegate)(o =>
                {
                    this.OnClick(GoodsID, this.WeaponID);
                });
                // The consume button appears only when at least one of the item is in the bag;
                // OnClick checks the count again on press.
                if (GoodsMode.Instance.getGoodsCountInBag(this.GoodsID) > 0)
                {
                    this.btn.SetActive(true);
                }
                else
                {
                    this.btn.SetActive(false);
                }
            }
            else
            {
                this.btn2.SetActive(true);
                this.btn.SetActive(false);
                this.btn2.onClick = (UIWidgetContainer.VoidDelegate)(o =>
                {
                    this.TakeOffClick(this.WeaponID, this.Index);
                });
            }
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsID);
            this.name.text = itemVo.name;
            // The item's attr string is parsed into integers, with the attribute type at index 0
            // and its value at index 1.
            int[] data = StringUtils.GetArrayStringToInt(itemVo.attr);
            string baseAttrText = string.Format("{0}：+{1}", VoUtils.GetRoleAttr(data[0]), data[1]);
            this.attrdesc.text = "基础属性：" + baseAttrText;
            SysWeaponEat eatVo = this.GetTitleByte(GoodsID);
            // Items that map to no set row get only the name and base attribute; the set labels
            // keep their previous text.
            if (eatVo == null)
            {
                return;
            }
            this.title_name.text = "契约：" + eatVo.name;
            string setAttrText = string.Empty;
            // Each entry holds an attribute type, a format flag and a value. The results are
            // joined without a separator.
            foreach (uint[] attrPair in eatVo.attr)
            {
                setAttrText = setAttrText + string.Format("{0}：+{1}", VoUtils.GetRoleAttr((int)attrPair[0]), this.GetAttr(attrPair));
            }
            this.title_attr.text = setAttrText;
            // Only the first two entries of goods_list are named, joined with a separator
            // character.
            string setGoodsText = GoodsMode.Instance.GetItemName((uint)eatVo.goods_list[0]) + "、" + GoodsMode.Instance.GetItemName((uint)eatVo.goods_list[1]);
            this.title_goods.text = setGoodsText;
        }

        public void OpenTheView(uint weaponID, uint id, byte type, byte index)
        {
            this.WeaponID = weaponID;
            this.GoodsID = id;
            this.TypeNum = type;
            this.Index = index;
            base.OpenView();
        }

        /// <summary>
        /// A format flag of 1 or 2 sends the value through the percent formatter; any other flag
        /// prints the raw number.
        /// </summary>
        private string GetAttr(uint[] attr)
        {
            if ((attr[1] == 1) || (attr[1] == 2))
            {
                return VoUtils.GetAttrPercent(attr[2]);
            }
            return attr[2].ToString();
        }

        /// <summary>
        /// The bag count is checked again so the request is not sent for an item that has run out
        /// since the popup opened.
        /// </summary>
        public void OnClick(uint id, uint weaponId)
        {
            if (GoodsMode.Instance.getGoodsCountInBag(id) > 0)
            {
                WeaponControl.Instance.EatWeapon(weaponId, id);
                this.CloseView();
                this.CloseView();
            }
        }

        private void TakeOffClick(uint weaponId, byte index)
        {
            WeaponControl.Instance.TakeOff(weaponId, index);
            this.CloseView();
            this.CloseView();
        }

        /// <summary>
        /// Maps each of six pairs of item ids to set rows 1 to 6. An id outside every pair looks up
        /// row 0.
        /// </summary>
        private SysWeaponEat GetTitleByte(uint id)
        {
            uint titleByteId = 0;
            if ((id == 0x494c6) || (id == 0x494c8))
            {
                titleByteId = 1;
            }
            else if ((id == 0x494c7) || (id == 0x494ca))
            {
                titleByteId = 2;
            }
            else if ((id == 0x494c9) || (id == 0x494cb))
            {
                titleByteId = 3;
            }
            else if ((id == 0x494cc) || (id == 0x494ce))
            {
                titleByteId = 4;
            }
            else if ((id == 0x494cd) || (id == 0x494d0))
            {
                titleByteId = 5;
            }
            else if ((id == 0x494cf) || (id == 0x494d1))
            {
                titleByteId = 6;
            }
            return BaseDataMgr.instance.GetDataById<SysWeaponEat>(titleByteId);
        }
    }
}
