/*
 * Shows one equipment item in a popup that closes by itself. OpenView stores the item before
 * opening; ShowBetterEquip, called from Init, draws it and sets a 10-second deadline that Update
 * checks each frame. The equip button closes every view, opens the identify view for this item and
 * then the main view. The checkbox state is copied to a static field on close.
 */
# pragma warning disable 1591

namespace com.game.module.Role.Equip
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.module.Role;
    using com.game.utils;
    using Proto;
    using UnityEngine;
    using Assets.Scripts.com.game.module.Identify;

    public class EquipIdentifyView : BaseView<EquipIdentifyView> {
        private ItemContainer ic;
        private global::Button btnEquip;
        private UILabel txtEquipName;
        private PCustomDataType.PGoods tipsEquip;
        private UIToggle checkBox;
        private float closeTime;
        /// <summary>
        /// Static so it outlives this view, which is destroyed on close; written in
        /// HandleBeforeCloseView.
        /// </summary>
        public static bool defultCkbValue;

        public override string url
        {
            get { return "UI/Equip/EquipIdentifyView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            (this.FindInChild<global::Button>("anchor/btn_close")).onClick = delegate (GameObject o)
            {
                this.CloseView();
            };
            this.ic = NGUITools.AddMissingComponent<ItemContainer>(base.FindChild("anchor/item")).initContainer();
            this.btnEquip = this.FindInChild<global::Button>("anchor/btn_equip");
            this.txtEquipName = this.FindInChild<UILabel>("anchor/name");
            this.checkBox = NGUITools.FindInChild<UIToggle>(base.gameObject, "anchor/notTips/ckb_danxuan_gou");
            this.btnEquip.onClick = new UIWidgetContainer.VoidDelegate(this.OnEquipClick);
            this.ShowBetterEquip();
        }

        protected override void HandleBeforeCloseView()
        {
            defultCkbValue = this.checkBox.value;
        }

        public override void Update()
        {
            // Example: opened at Time.time 50, closeTime is 60, and the view closes on the first
            // frame after 60.
            if (Time.time > this.closeTime)
            {
                CloseView();
            }
        }

        /// <summary>
        /// The item is stored first because ShowBetterEquip reads tipsEquip.
        /// </summary>
        public void OpenView(PCustomDataType.PGoods pgoods)
        {
            this.tipsEquip = pgoods;
            base.OpenView();
        }

        private void ShowBetterEquip()
        {
            this.closeTime = Time.time + 10f;
            SysEquipVo dataById = BaseDataMgr.instance.GetDataById<SysEquipVo>(this.tipsEquip.goodsId);
            this.ic.setGoods(this.tipsEquip.goodsId, this.tipsEquip.id, true);
            this.ic.updateGoodsSprite();
            // The name is coloured by the item's configured colour.
            this.txtEquipName.text = ColorUtils.GetEquipColor(dataById.color, dataById.name);
        }

        private void OnEquipClick(GameObject go)
        {
            // Every view is closed first, then the identify view is opened with this item's id,
            // followed by the main view.
            ViewManager.CloseAllView(false, null);
            Singleton<IdentifyMainView>.Instance.OpenIdentifyView(IdentifyView.IdentifyViewType.first, this.tipsEquip.id);
            Singleton<com.game.module.main.MainView>.Instance.OpenView();
        }
    }
}

# pragma warning restore 1591
