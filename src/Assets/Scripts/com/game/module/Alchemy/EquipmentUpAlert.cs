/*
 * Shows a before-and-after popup when an equipment piece is upgraded. setViweData snapshots the
 * item in a slot before the upgrade. On open, the view compares that snapshot with the item now
 * held under the same id and fills fight value, coloured names, icons and attribute values for
 * both sides. The snapshot is a new PGoods read back from the serialized bytes of the live item,
 * so later changes to the live object don't reach it. A particle effect is loaded asynchronously
 * in Init and attached when it arrives, and a click on the mask closes the view.
 */
using System.IO;
using System;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game;
using com.game.module.effect;
using com.game.Public.UICommon;
using com.game.vo;
using com.game.utils;
using com.game.sound;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class EquipmentUpAlert : BaseView<EquipmentUpAlert>
    {
        private UISprite bg;
        private UIWidgetContainer mask;    // 屏蔽背景  将此界面以下的界面隐藏掉
        private UILabel txtName1;
        private UILabel txtName2;
        private PGoods equipmentOld;        // 老的装备数据
        /// <summary>
        /// Set in setViweData. Refine shows the item names on both sides; any other type shows the
        /// colour's effect percentage instead.
        /// </summary>
        private EquipmentUpType viewType;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }

        protected override void Init()
        {
            this.bg = FindInChild<UISprite>("info/background");
            this.mask = FindInChild<UIWidgetContainer>("mask");
            // Any click on the mask closes the alert, so the backdrop works as a
            // tap-outside-to-dismiss area.
            this.mask.onClick = delegate(UnityEngine.GameObject go) 
            {
                this.CloseView();
            };
            // The asset arrives through a callback, so BgEffectCreatedCallback may run after the
            // view has been torn down.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"),BgEffectCreatedCallback);
            txtName1 = NGUITools.FindInChild<UILabel>(this.gameObject, "info/name/label1");
            txtName2 = NGUITools.FindInChild<UILabel>(this.gameObject, "info/name/label2");
        }

        private void BgEffectCreatedCallback(GameObject effectPrefab)
        {
            // Guards against the view being destroyed before the asset finished loading; nothing
            // is attached in that case.
            if (this.gameObject == null)
            {
                return;
            }
            GameObject goEffect = NGUITools.AddChild(this.gameObject, effectPrefab);
            CommonEffectControler.DoGameObject(goEffect, UrlUtils.GetUIEffectUrl("30017"));
            goEffect.transform.localPosition = new Vector3(-12.5f, 200);
            ParticleSystem[] particles = goEffect.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0; i < particles.Length; i++)
            {
                // Every particle system, including inactive ones because of the true argument, has
                // its start size and speed scaled by 1.2. For example, a start size of 2 becomes
                // 2.4.
                particles[i].startSize *= 1.2f;
                particles[i].startSpeed *= 1.2f;
            }

            // NGUITools.SetLayer moves the effect and all its children onto the TopUI layer.
            NGUITools.SetLayer(goEffect, LayerMask.NameToLayer("TopUI"));
        }

        /** 
         * 外部调用接口，请在使用前先调用此函数 
         * @param pos 装备位置
         * @param type 升级类型
        */
        public void setViweData(byte pos, EquipmentUpType type)
        {
            // Must run before the view opens, because HandleAfterOpenView reads equipmentOld. pos
            // selects the slot within the player's current equip set.
            PGoods equipment = RoleMode.Instance.getEquipByPos(pos, MeVo.instance.EquipSet);
            this.viewType = type;
            // Round-tripping through a MemoryStream gives equipmentOld its own copy of the
            // pre-upgrade state. Keeping the reference instead would make both sides show the
            // upgraded values.
            MemoryStream stream = new MemoryStream();
            equipment.write(stream);
            // Rewinds so that read starts at the first written byte rather than at the end of the
            // stream.
            stream.Position = 0;
            this.equipmentOld = new PGoods();
            this.equipmentOld.read(stream);
        }

        /// <summary>
        /// Takes the first number from each of att_p_max, def_p and hp, or 0 when a string yields
        /// none. For each non-zero one, it appends the getEquipAdditionProperty result as text. The
        /// pieces are joined with no separator, and the result is an empty string when all three
        /// are zero.
        /// </summary>
        private string getEquipmentAttrValue(SysEquipVo info, PEquipPos equipPos)
        {
            int[] equipProsA = StringUtils.GetStringToInt(info.att_p_max);
            int[] equipProsB = StringUtils.GetStringToInt(info.def_p);
            int[] equipProsC = StringUtils.GetStringToInt(info.hp);
            // Convert.ToUInt32 throws OverflowException if a first value is negative.
            uint eqProA = Convert.ToUInt32(equipProsA.Length > 0 ? equipProsA[0] : 0);
            uint eqProB = Convert.ToUInt32(equipProsB.Length > 0 ? equipProsB[0] : 0);
            uint eqProC = Convert.ToUInt32(equipProsC.Length > 0 ? equipProsC[0] : 0);
            string attValue = string.Empty;
            if (eqProA != 0)
            {
                attValue = GoodsConst.getEquipAdditionProperty(eqProA, info, equipPos).ToString();
            }
            if (eqProB != 0)
            {
                attValue += GoodsConst.getEquipAdditionProperty(eqProB, info, equipPos).ToString();
            }
            if (eqProC != 0)
            {
                attValue += GoodsConst.getEquipAdditionProperty(eqProC, info, equipPos).ToString();
            }

            return attValue;
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3001");
            // Puts the mask on the Viewport layer.
            NGUITools.SetLayer(this.mask.gameObject, LayerMask.NameToLayer("Viewport"));
            // When the alchemy view shows the money bar, the mask's panel depth becomes one above
            // the money panel so it draws over it. For example, money depth 40 gives mask depth
            // 41.
            if (Singleton<AlchemyView>.Instance.IsShowMoney && Singleton<global::com.game.module.main.MoneyView>.Instance.gameObject != null)
            {
                this.mask.GetComponent<UIPanel>().depth = Singleton<global::com.game.module.main.MoneyView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            // The current item is found by the snapshot's id, not its goodsId. goodsId may differ
            // between the two, which is why old and new each get their own SysEquipVo.
            PGoods curEquipment = RoleMode.Instance.getEquipById(this.equipmentOld.id);
            SysEquipVo equipOld = BaseDataMgr.instance.GetDataById<SysEquipVo>(this.equipmentOld.goodsId);
            SysEquipVo equipCur = BaseDataMgr.instance.GetDataById<SysEquipVo>(curEquipment.goodsId);
            // Fight value.
            NGUITools.FindInChild<UILabel>(gameObject, "info/fightValue/label1").text = LanguageManager.GetWord("EquipmentUpAlert_100") + this.equipmentOld.equip[0].fightPoint;
            NGUITools.FindInChild<UILabel>(gameObject, "info/fightValue/label2").text = curEquipment.equip[0].fightPoint.ToString();
            // Equipment name.
            this.txtName1.color = GoodsConst.ConvertColor(equipOld.color, false);
            this.txtName2.color = GoodsConst.ConvertColor(equipCur.color, false);
            if (this.viewType == EquipmentUpType.Refine)
            {
                this.txtName1.text = ColorUtils.GetEquipColor(equipOld.color, equipOld.name);
                this.txtName2.text = ColorUtils.GetEquipColor(equipCur.color, equipCur.name);
            }
            else
            {
                // Non-refine upgrades show the colour's effect minus 100 as a percentage, followed
                // by a different localized suffix per side. For example, effect 130 shows "30%".
                this.txtName1.text = ColorUtils.GetEquipColor(equipOld.color, (BaseDataMgr.instance.getColorVo((uint)equipOld.color).effect - 100) + "%" + LanguageManager.GetWord("EquipmentUpAlert_200"));
                this.txtName2.text = ColorUtils.GetEquipColor(equipCur.color, (BaseDataMgr.instance.getColorVo((uint)equipCur.color).effect - 100) + "%" + LanguageManager.GetWord("EquipmentUpAlert_300"));
            }
            
            // Equipment rhombus icon.
            ItemContainer itemContainOld = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/1")).initContainer();
            // Both icons are set up the same way: no tooltip, goods id taken from the equip
            // config, frame sprite chosen by the item colour, and setItemCount(0, false).
            itemContainOld.setTipsActive(false);
            itemContainOld.setGoods((uint)equipOld.id, 0, true);
            itemContainOld.updateGoodsSprite();
            itemContainOld.FindInChild<UISprite>(global::ItemContainer.IC_COLOR_BORDER).spriteName = global::com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(equipOld.color);
            itemContainOld.setItemCount(0, false);

            ItemContainer itemContainCur = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/2")).initContainer();
            itemContainCur.setTipsActive(false);
            itemContainCur.setGoods((uint)equipCur.id, 0, true);
            itemContainCur.updateGoodsSprite();
            itemContainCur.FindInChild<UISprite>(global::ItemContainer.IC_COLOR_BORDER).spriteName = global::com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(equipCur.color);
            itemContainCur.setItemCount(0, false);

            // The attribute name comes from the old item's first stren_type entry and is written
            // once, before the old value.
            int attrId = StringUtils.GetStringToInt(equipOld.stren_type)[0];
            String attrName = Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById((Assets.Scripts.com.game.consts.PropertyConst)attrId, false);
            // The slot state is derived from the snapshot's pos and fed to both attribute
            // calculations, so old and new values use the same slot.
            PEquipPos equipPos = RoleMode.Instance.GetEquipPos(this.equipmentOld.pos);
            // Equipment attribute.
            NGUITools.FindInChild<UILabel>(gameObject, "info/attrValue/label1").text = attrName + "：" + getEquipmentAttrValue(equipOld, equipPos);
            NGUITools.FindInChild<UILabel>(gameObject, "info/attrValue/label2").text = getEquipmentAttrValue(equipCur, equipPos);

            // 打开覆盖先设置为false，初次设置数据时infoTable为空，内部排序不执行，打开时会有bug
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
        }

        public override void CloseView()
        {
            base.CloseView();
        }


    }
}
