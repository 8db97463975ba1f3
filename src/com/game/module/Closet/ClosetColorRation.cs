/*
 * Shows the dye panel for one wardrobe item: a preview model wearing it, icons for its two dye
 * cost goods, and a slider that picks a multiplier for the dye request. openView stores the item
 * config before opening. HandleAfterOpenView builds the preview and resets the multiplier to 1.
 * Slider changes recompute multi and the labels, onDrop snaps the slider to the chosen multiplier,
 * and the button sends requestDye with the item id and multi. Closing makes ClosetView's dye mode
 * visible again and drops the model reference.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public class ClosetColorRation : BaseView<ClosetColorRation>
    {
        private SysWardrobeVo vo;
        private SpinWithMouse modelSpin;
        public RoleDisplay RoleModel;
        private GameObject modelContianer;
        private UISprite icon1;
        private UISprite icon2;
        List<UISprite> icons;
        private UILabel label;
        private UILabel value;
        private UILabel label1;
        private UILabel label2;
        private UISlider slider;
        /// <summary>
        /// Dye multiplier; onSliderChange only produces 1, 2, 3, 4, 6 or 8, all divisors of 24.
        /// </summary>
        private Int32 multi;
        public ClosetColorRation()
        {
          
        }
        public override string url
        {
            get { return "UI/Closet/ClosetColorRation.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override Boolean IsShowMoney { get { return true; } }
        public override Boolean isDestroy
        {
            get { return true; }
        }




        protected override void Init()
        {

            modelContianer = NGUITools.FindChild(gameObject, "left/modelContianer");
            modelSpin = NGUITools.FindInChild<SpinWithMouse>(gameObject, "left/modelContianer");
            FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                CloseView();
            };

            icon1 = FindInChild<UISprite>("panel/item1/icon");
            icon2 = FindInChild<UISprite>("panel/item2/icon");
            icons = new List<UISprite >();
            icons.Add(icon1);
            icons.Add(icon2);
            label1 = FindInChild<UILabel>("panel/item1/label");
            label2 = FindInChild<UILabel>("panel/item2/label");
            label = FindInChild<UILabel>("panel/label");
            value = FindInChild<UILabel>("panel/value");
            slider = FindInChild<UISlider>("panel/slider");
            slider.onChange.Add(new EventDelegate(onSliderChange));
            slider.onDrop = this.onDrop;
            FindInChild<Button>("panel/btn").onClick = this.onClick;
        }

        private void onClick(GameObject go)
        {
            // Sends the current multiplier, which is 1 after opening until the slider moves.
            Singleton<ClosetControl>.Instance.requestDye(vo.id,(byte)multi);

        }

        /// <summary>
        /// Snaps the slider to the position of the chosen multiplier: 1 goes to the left end,
        /// others to multi / 8, e.g. 6 gives 0.75.
        /// </summary>
        private void onDrop(GameObject go,GameObject go2)
        {
            if (multi == 1)
            {
                slider.value = 0;
            }
            else
            {
                slider.value = multi / 8f;
            }
        }

        /// <summary>
        /// Scales the slider to 0..8, rounds it, then pushes 5 and 7 to neighbours and 0 up to 1.
        /// Examples: 0.6 gives 4.8, rounds to 5, and since 4.8 is not above 5 the result is 4; 0.9
        /// gives 7.2, rounds to 7, then 8; 0.05 gives 0.4, then 0, then 1.
        /// </summary>
        private void onSliderChange()
        {
            var value = slider.value;
            value *= 8;
            Int32 newMulti = (int)Math.Round(value);
            if (newMulti == 5)
            {
                newMulti = value>5?6:4;
            }
            if (newMulti == 7)
            {
                newMulti = value > 7 ? 8 : 6;
            }
            if (newMulti == 0)
            {
                newMulti = 1;
            }
            changeMulti(newMulti);

        }

        public void openView(SysWardrobeVo vo)
        {
            // vo must be set before OpenView, because HandleAfterOpenView and changeMulti read it.
            this.vo = vo;
            base.OpenView();

        }

        /// <summary>
        /// Needs at least two dye_cost entries, each as [goods id, amount per multiplier step]. The
        /// first label shows bag count over total cost, red when short and green otherwise; e.g.
        /// amount 3, value 4 and 10 owned gives a red "10/12". The value label shows value * att[1]
        /// and 24 / value, which divides exactly for every allowed multiplier.
        /// </summary>
        private void changeMulti(Int32 value)
        {
            multi = value;
            Int32 cost = (int)vo.dye_cost[0][1]*value;
            Int32 own = Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.dye_cost[0][0]); ;
            label1.text = (cost>own?string.Format("[ff0000]{0}[-]",own):string.Format("[279800]{0}[-]",own))+"/"+cost;
            cost = (int)vo.dye_cost[1][1]*value;
            label2.text = cost.ToString();
            this.value.text = value*vo.att[1] + "\n" + 24/value +LanguageManager.GetWord("ClosetColorRation_100");
        }

        protected override void  HandleAfterOpenView()
        {
            updateView();
            changeMulti(1);
        }

        /// <summary>
        /// Fills one icon per dye_cost entry, so there can be at most two entries, matching the two
        /// icon sprites.
        /// </summary>
        private void updateView()
        {
            loadRoleMode(vo.id);
            Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(gameObject,"left/item"), vo.id, ItemType.Wardrobe);
            FindInChild<UILabel>("left/label").text = vo.name;
            for (int i = 0; i < vo.dye_cost.Length; i++)
            {
                System.UInt32 goodsId = vo.dye_cost[i][0];
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                icons[i].atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)itemVo.icon);
                icons[i].spriteName = itemVo.icon.ToString();

            }
            label.text = VoUtils.GetRoleAttr((int)vo.att[0])+":\n" + LanguageManager.GetWord("ClosetColorRation_200");

        }

        /// <summary>
        /// Builds the preview only when RoleModel is null; HandleBeforeCloseView clears it, so each
        /// opening builds a model wearing the item it was opened with.
        /// </summary>
        private void loadRoleMode(uint fashion)
        {
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole((byte)MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, fashion, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
        }

        /// <summary>
        /// Places the model under the container on the "Mode" layer at the local origin, turned 180
        /// degrees about the vertical axis, and disables the BoxCollider on its cloth object.
        /// </summary>
        private void SetModel()
        {
            if (RoleModel != null && RoleModel.GoBase != null)
            {
                RoleModel.GoBase.transform.parent = modelContianer.transform;
                NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = Vector3.zero;
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<ClosetView>.Instance.setDyeModeVisible(true);
            RoleModel = null;
        }
    }
}
