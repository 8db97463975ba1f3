/*
 * Builds the left-hand equipment panel used by the role, alchemy, polish, refine and king screens.
 * The panel has eleven slot containers, labels for name, VIP, fight point and experience, and a
 * rotatable 3D role model. A host calls setParent with its transform and mode before opening.
 * HandleAfterOpenView then docks the panel above the host, fills the labels and slots, and creates
 * or reuses the model. Slot data comes from RoleMode, or from KingMode's info in king mode, and is
 * refreshed through the RoleMode dataUpdated event. Clicks open tips in role and king mode; in the
 * three upgrade modes they select a slot and raise AlchemyEquipSelected.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Game.Module.Role.Equip;
using com.game.module.test;
using com.game.module.Role.Equip;
using com.game.consts;
using Com.Game.Module.Tips;
using com.game.module.Tips;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.data;
using com.game;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.vo;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.VIP;
using com.game.Public.UICommon;
using Assets.Scripts.com.game.module.Alchemy.Refine;
using com.game.module.RoleReborn;
using Assets.Scripts.com.game.module.King;
using Assets.Scripts.com.game.module.Equip.MarryRing;

namespace Com.Game.Module.Role.Equip
{
    /// <summary>
    /// 左侧装备列表
    /// </summary>
    public class EquipList : BaseView<EquipList>
    {
        /// <summary>
        /// Raised with the clicked slot when a selectable equipment slot is picked in alchemy,
        /// polish or refine mode.
        /// </summary>
        public static event AlchemyEquipNotification AlchemyEquipSelected = null;
        /// <summary>
        /// Raised with a null argument at the end of each UpdateEquipInfo, after every slot has
        /// been filled.
        /// </summary>
        public static event UIWidgetContainer.VoidDelegate EquipListLoadFinished = null;

        /// <summary>
        /// Decides where the panel docks, whose data it shows (MeVo or KingMode) and what a slot
        /// click does.
        /// </summary>
        public enum OpenMode
        {
            RoleViewMode = 0,
            AlchemyViewMode = 1,
            PolishMode = 2,
            RefineMode = 3,
            KingMode = 4
        }

        /// <summary>
        /// This is the slot count and also the 1-based number of the last slot, which is the slot
        /// matched against ring clicks in role mode.
        /// </summary>
        private const int MarryRingItemPos = 11;

        public RoleDisplay RoleModel;
        /// <summary>
        /// When true, the next HandleAfterOpenView disposes the existing model, builds a new one
        /// and resets the flag.
        /// </summary>
        public bool ReLoginTag = false;

        private SpinWithMouse modelSpin;
        private GameObject roleBackground;

        private UILabel lab_rname;
        private UILabel zhanLi;
        private UILabel lab_jy;
        private UISlider sld_jy;
        private UILabel labVip;
        private Button btn_vip;

        private OpenMode _openMode;

        public override string url
        {
            get { return "UI/Role/EquipList.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public Transform parent;

        /// <summary>
        /// Slot containers in child-name order 1 to 11, so index i holds the child named i+1.
        /// </summary>
        private List<ItemContainer> equipList = new List<ItemContainer>();
        private bool _firstLoadEquipments = true;

        /// <summary>
        /// The slot last passed to SetSelectItem; it is highlighted again after each
        /// UpdateEquipInfo.
        /// </summary>
        public ItemContainer currentSelectedItem;
        /// <summary>
        /// Caches the widgets by child path, wires the VIP button, and builds the eleven slots
        /// through GetLeftItemList.
        /// </summary>
        protected override void Init()
        {
            zhanLi = FindInChild<UILabel>("Background/zl");
            lab_rname = FindInChild<UILabel>("Background/rname");

            roleBackground = FindChild("rolebackground");
            sld_jy = FindInChild<UISlider>("Background/sld_jy");
            lab_jy = FindInChild<UILabel>("Background/sld_jy/label");
            btn_vip = FindInChild<Button>("Background/btn_vip");
            labVip = FindInChild<UILabel>("Background/btn_vip/label");
            btn_vip.onClick = OpenVIPView;

            modelSpin = NGUITools.FindInChild<SpinWithMouse>(roleBackground, "rolebackgroundl");
            GetLeftItemList();

        }

        /// <summary>
        /// Disposes the model and nulls the field, so the next HandleAfterOpenView creates a fresh
        /// one.
        /// </summary>
        public void DestroyRole()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            DestroyRole();
        }

        /// <summary>
        /// Must be called before opening, because HandleAfterOpenView reparents under this
        /// transform and branches on this mode.
        /// </summary>
        public void setParent(Transform transform, OpenMode openMode)
        {
            parent = transform;
            _openMode = openMode;
        }

        public OpenMode GetOpenMode()
        {
            return _openMode;
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so the handler is attached only between those two
        /// calls.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated += this.UpdateInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleMode>.Instance.dataUpdated -= this.UpdateInfoHander;
        }

        //数据更新处理,此处作委托处理
        private void UpdateInfoHander(object sender, int code)
        {
            // Attribute and level-up codes only refresh the text, while the equipment code
            // rebuilds every slot.
            if (code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR || code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                this.ShowText();
            }

            if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                this.UpdateEquipInfo();
            }
        }

        /// <summary>
        /// Closes the alchemy, role and king screens around opening the VIP view.
        /// </summary>
        private void OpenVIPView(GameObject go)
        {
            Singleton<AlchemyView>.Instance.CloseView();
            Singleton<RoleView>.Instance.CloseView();
            VIPView.instance.OpenView();
            KingView.instance.CloseView();
        }

        /// <summary>
        /// In king mode the VIP, fight point, level and name come from KingMode's info, otherwise
        /// from MeVo. The level goes through RoleRebornMode to form the label text, followed by a
        /// space and the name.
        /// </summary>
        public void ShowText()
        {
            PCustomDataType.PKingInfo kingInfo = KingMode.instance.KingInfo;
                
            labVip.text = _openMode == OpenMode.KingMode ? kingInfo.role.vip.ToString() : MeVo.instance.vip.ToString();

            zhanLi.text = _openMode == OpenMode.KingMode ? kingInfo.attr.fightPoint.ToString() : MeVo.instance.FightPoint.ToString();
               
            lab_rname.text = RoleRebornMode.instance.GetRebornAndLv(_openMode == OpenMode.KingMode ? kingInfo.role.level : MeVo.instance.Level) +
                           " " + (_openMode == OpenMode.KingMode ? kingInfo.role.name : MeVo.instance.Name);

            // The experience bar always uses the local player's MeVo, even in king mode; for
            // example, 250 of 1000 gives a value of 0.25 and the text 250/1000.
            sld_jy.value = MeVo.instance.exp / (float)MeVo.instance.expFull;
            lab_jy.text = MeVo.instance.exp + "/" + MeVo.instance.expFull;
        }

        /// <summary>
        /// Callback passed to CreateRole. It points the mouse spinner at the model's first child,
        /// shrinks the base to 80 percent for this load, then docks it through SetModelPosition.
        /// </summary>
        public void LoadRoleCallBack(GameObject go)
        {
            this.modelSpin.target = RoleModel.GoBase.transform.GetChild(0);
            this.modelSpin.speed = 3;//设置旋转速度
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoBase.transform.localScale = RoleModel.GoBase.transform.localScale * 0.8f;//缩小
            }

            SetModelPosition();
        }

        public void SetModelPosition()
        {
            // Acts only once both the base and cloth objects exist. It places the model at a fixed
            // offset under the role background and turns it 180 degrees about Y.
            if (RoleModel != null && RoleModel.GoBase != null && RoleModel.GoCloth != null)
            {
                RoleModel.GoBase.transform.parent = roleBackground.transform;
                NGUITools.SetActive(RoleModel.GoBase, true);
                RoleModel.GoBase.transform.localPosition = new Vector3(-5f, -104f, 0);
                RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(180, Vector3.up);//设置角色朝向
                RoleModel.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, true); //放一个idle动作,用于特殊动作释放判定
                RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Order matters here. The panel is reparented and given the host panel's depth plus 1 so
        /// NGUI draws it above the host. Next the selection is cleared before UpdateEquipInfo
        /// re-highlights. The model is built only when it is absent or ReLoginTag forced its
        /// disposal.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            this.transform.parent = parent;
            if (_openMode == OpenMode.AlchemyViewMode)
            {
                this.transform.localPosition = new Vector3(-350, -20, 0);
                this.gameObject.GetComponent<UIPanel>().depth = Singleton<AlchemyView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            else if (_openMode == OpenMode.PolishMode)
            {
                this.transform.localPosition = new Vector3(-148, -16, 0);
                
                this.gameObject.GetComponent<UIPanel>().depth = Singleton<PolishView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }
            else if (_openMode == OpenMode.RoleViewMode)
            {
                this.transform.localPosition = new Vector3(-418, 27, 0);
                
                this.gameObject.GetComponent<UIPanel>().depth = Singleton<RoleView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
                this.transform.localScale = Vector3.one;
            }
            else if (_openMode == OpenMode.KingMode)
            {
                this.transform.localPosition = new Vector3(-418, -15, 0);

                this.gameObject.GetComponent<UIPanel>().depth = KingView.instance.gameObject.GetComponent<UIPanel>().depth + 1;
                this.transform.localScale = Vector3.one;
            }
            else if (_openMode == OpenMode.RefineMode)
            {
                this.transform.localPosition = new Vector3(-154, -16, 0);

                this.gameObject.GetComponent<UIPanel>().depth = Singleton<RefineView>.Instance.gameObject.GetComponent<UIPanel>().depth + 1;
            }

            roleBackground.SetActive(true);
            // Clears the selection so a reopened panel starts with no highlighted slot.
            SetSelectItem(null);
            ShowText();
            UpdateEquipInfo();

            if (ReLoginTag)
            {
                this.DestroyRole();
                ReLoginTag = false;
            }

            if (RoleModel == null)
            {
                // Loading finishes through LoadRoleCallBack. King mode uses the KingMode role's
                // job, weapon, fashion and wing with zero stars.
                RoleModel = new RoleDisplay();
                if (_openMode == OpenMode.KingMode)
                {
                    PCustomDataType.PKingInfo pInfo = KingMode.instance.KingInfo;
                    RoleModel.CreateRole(pInfo.role.job, pInfo.role.weapon, 0,
                                         pInfo.role.fashion, 0, pInfo.role.wing, 0, LoadRoleCallBack, 1);
                }
                else
                {
                    RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId, MeVo.instance.WingStar, LoadRoleCallBack, 1);
                }
            }
            else
            {
                // An existing model is only docked again under the role background.
                SetModelPosition();
            }

            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                // The VIP button is hidden in the TW_CHECK function mode.
                btn_vip.SetActive(false);
            }
            
        }

        protected override void HandleBeforeCloseView()
        {
            // Hides the model background. Then, if the role screen is still active in the
            // hierarchy, it has RolePropView show its own equipment list.
            roleBackground.SetActive(false);

            base.HandleBeforeCloseView();  
            if (Singleton<RoleView>.Instance.gameObject != null && Singleton<RoleView>.Instance.gameObject.activeInHierarchy)
            {
                Singleton<RolePropView>.Instance.showRolePropEquipList();
            }  
        }

        public override void CloseView()
        {

            base.CloseView();
            
        }

        /// <summary>
        /// Resets every slot to empty. Each slot's name label comes from its 1-based child name,
        /// the slot is disabled, its background is whitened and its contents are cleared.
        /// </summary>
        private void InitDefalutEquipItem()
        {
            int count = 1;
            foreach (var item in equipList)
            {
                int index = int.Parse(item.name);
                item.FindInChild<UILabel>("pos").text = GoodsConst.GetEquipIndexName(index-1);
                
             
                 item.isEnabled = false;
                 // A slot whose mapped position is 13 stays clickable even when empty.
                 if (GoodsConst.EquipIndex2VoPos(index - 1) == 13)
                 {
                     item.isEnabled = true;
                 }

                
                item.background.color = Color.white;
                
                item.Clear();

                // Only the first eight slots get the arrow sprite setup.
                if (count <= 8)
                {
                    UISprite sprite = NGUITools.FindInChild<UISprite>(item.gameObject, "jiantou");
                    TweenPosition tp = sprite.GetComponent<TweenPosition>();
                    if (tp == null)
                    {
                        // The tween is created once per sprite and moves the arrow 10 units up
                        // over 0.5 seconds; the ping-pong style makes it bob back and forth. The
                        // arrow then starts hidden.
                        tp = TweenPosition.Begin(sprite.gameObject, 0.5f, new Vector3(sprite.transform.localPosition.x, sprite.transform.localPosition.y + 10));
                        tp.method = UITweener.Method.EaseInOut;
                        tp.style = UITweener.Style.PingPong;
                    }
                    NGUITools.SetActive(sprite, false);
                }
                

                count++;
            }
        }

        /// <summary>
        /// Looks up the children Background/left/1 to 11, adding an ItemContainer where one is
        /// missing, then hooks the click handler and highlight sprite before resetting all slots.
        /// </summary>
        private void GetLeftItemList()
        {
            equipList.Clear();

            for (int i = 1; i <= MarryRingItemPos; i++)
            {
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("Background/left/" + i)).initContainer();

                ic.onClick = onEquipClicked;
                ic.highLight = FindInChild<UISprite>("Background/left/" + i + "/hightlight");
                equipList.Add(ic);        
            }

            InitDefalutEquipItem();
        }

        /// <summary>
        /// Returns slot 1, or null when there are no slots.
        /// </summary>
        public ItemContainer GetFirstEquip()
        {
            if (equipList != null && equipList.Count > 0)
            {
                return equipList[0];
            }

            return null;
        }

        /// <summary>
        /// pos is 1-based, so pos 3 returns equipList[2]; any pos above the slot count returns
        /// null.
        /// </summary>
        public ItemContainer GetEquipByPos(int pos)
        {
            if (equipList.Count < pos)
            {
                return null;   
            }

            return equipList[pos - 1];
        }

        private void onEquipClicked(GameObject go)
        {
            ItemContainer equipedItem = go.GetComponent<ItemContainer>();
            if (_openMode == OpenMode.RoleViewMode || _openMode == OpenMode.KingMode)
            {
                // In role mode with at least one marriage ring owned, clicking an empty slot 11
                // opens the ring view instead of tips.
                if (_openMode == OpenMode.RoleViewMode && equipedItem.GoodsInfo == null && MarryRingMode.instance.MarryRingList.Count >= 1 && int.Parse(go.name) == MarryRingItemPos)
                {
                    MarryRingView.instance.OpenView();
                    return;
                }
                
                // The same applies to any slot holding goods at the marriage ring position.
                if (_openMode == OpenMode.RoleViewMode && equipedItem.GoodsInfo != null && equipedItem.GoodsInfo.pos == GoodsConst.POS_MARRY_RING && MarryRingMode.instance.MarryRingList.Count >= 1)
                {
                    MarryRingView.instance.OpenView();
                    return;
                }

                //换装备卸装备
                //右边装备详细信息和操作

                if(equipedItem.GoodsInfo != null && GoodsConst.IsEquip(equipedItem.GoodsId))
                {
                    // King mode shows the tips without action buttons; role mode uses the
                    // equip-list state for them.
                    EquiptTipsView.instance.OpenViewByVo(equipedItem.GoodsInfo,
                                (_openMode == OpenMode.KingMode ? EquiptTipsState.NoBtns : EquiptTipsState.EquipListShow), PopupRule.A_AutoRule, go);   
                }
                //勋章tips
                else if(GoodsConst.IsMedal(equipedItem.GoodsId))
                {
                    MedalTips.instance.openViewByID(equipedItem.GoodsId, PopupRule.A_AutoRule, go.transform.position.x, go.transform.position.y);
                }
            }
            else if (_openMode == OpenMode.AlchemyViewMode || _openMode == OpenMode.PolishMode || _openMode == OpenMode.RefineMode)
            {
                // Only EQUIP_TYPE1 equipment can be picked for alchemy, polish or refine. Any
                // other slot shows EquipList_600 formatted with the word for the current mode.
                if (equipedItem.EquipVo.type == GoodsConst.EQUIP_TYPE1)
                {
                    SetSelectItem(equipedItem);

                    if (AlchemyEquipSelected != null && equipedItem != null)
                    {
                        AlchemyEquipSelected(equipedItem);
                    }

                }
                else
                {
                    string equipTypePosition = string.Empty;
                    switch (_openMode)
                    {
                        case OpenMode.AlchemyViewMode:
                            equipTypePosition = LanguageManager.GetWord("EquipList_700");
                            break;
                        case OpenMode.PolishMode:
                            equipTypePosition = LanguageManager.GetWord("EquipList_800");
                            break;
                        case OpenMode.RefineMode:
                            equipTypePosition = LanguageManager.GetWord("EquipList_1100");
                            break;
                        default:
                            break;
                    }

                    MessageManager.Show(string.Format(LanguageManager.GetWord("EquipList_600"), equipTypePosition));
                }
            }
        }

        /// <summary>
        /// Stores the selection and shows only that slot's highlight; passing null hides every
        /// highlight.
        /// </summary>
        public void SetSelectItem(ItemContainer selectItem)
        {
            currentSelectedItem = selectItem;
            foreach(ItemContainer ic in equipList)
            {
                if(ic == selectItem)
                {
                    NGUITools.SetActive(ic.highLight,true);
                }
                else
                {
                    NGUITools.SetActive(ic.highLight,false);
                }
            }


        }

        /// <summary>
        /// 注意：此方法使用的数据是读取equipList缓存数据
        /// 参与计算的是当前装备的0星战斗力
        /// </summary>
        public double getEquipmentsTotalPower()
        {
            // Sums the stage-0 fight points of the items RoleMode lists as worn, counting only
            // configured positions below 10. For example, items at positions 3 and 5 worth 500 and
            // 300 give 800, while an item at position 11 is ignored.
            double currentTotalPower = 0;
            List<PCustomDataType.PGoods> wornEquips = Singleton<RoleMode>.Instance.equipList;
            foreach(PCustomDataType.PGoods pg in wornEquips)
            {
                
                if (BaseDataMgr.instance.getEquipVo(pg.goodsId).pos < 10)
                {
                    currentTotalPower += pg.equip[0].fightPoint;
                }
            }
            return currentTotalPower;
        }

        //更新左侧装备栏数据
        private void UpdateEquipInfo()
        {
            // Every slot is reset first, so a slot with no matching goods stays empty after the
            // refresh.
            InitDefalutEquipItem();
            SysEquipVo minVo;
            // Own data uses equipment set 0; king mode replaces both lists with KingMode's.
            List<PCustomDataType.PGoods> equipList = Singleton<RoleMode>.Instance.GetCurEquipSetList(0);
            List<PCustomDataType.PEquipPos> equipPosList = Singleton<RoleMode>.Instance.equipPos;
            if (_openMode == OpenMode.KingMode)
            {
                equipList = KingMode.instance.KingInfo.goodsList;
                equipPosList = KingMode.instance.KingInfo.equipList;
            }

            ItemContainer equipedItem;

            foreach (PCustomDataType.PGoods node in equipList)
            {
                minVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(node.goodsId);

                // Goods without an equipment config row are skipped.
                if (minVo == null)
                {
                    continue;
                }

				// Enhancement data for the same position, used for the slot effect and the alchemy
				// arrow check; it is null when nothing matches.
				PCustomDataType.PEquipPos equipPosData = equipPosList.Find((PCustomDataType.PEquipPos posData) => { return posData.pos == minVo.pos; });

                // EquipVoPos2Index turns the config position into the zero-based slot index.
                equipedItem = this.equipList[GoodsConst.EquipVoPos2Index(minVo.pos)];

                equipedItem.setTipsActive (false);
                
                equipedItem.setGoods(node.goodsId, node.id, true);
                equipedItem.updateGoodsSprite();
				equipedItem.GoodsInfo = node;

                equipedItem.FindInChild<UILabel>("pos").text = string.Empty;

                equipedItem.isEnabled = true;
    
                equipedItem.setMaskColor(Color.white);
                equipedItem.setEquipEffect(equipPosData);
                equipedItem.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor(minVo.color);

                UISprite sprite = NGUITools.FindInChild<UISprite>(equipedItem.gameObject, "jiantou");
                if (sprite != null)
                {
                    // The arrow shows only in alchemy mode, and only when AlchemyMode reports the
                    // item can be strengthened or upgraded.
                    NGUITools.SetActive(sprite, _openMode == OpenMode.AlchemyViewMode && AlchemyMode.instance.checkEquipCanStrenOrUp(node, equipPosData));
                }
            }

            #region 勋章
            uint showMedalID = MeVo.instance.medalID;
            if (_openMode == OpenMode.KingMode)
            {
                showMedalID = KingMode.instance.KingInfo.role.medal;
            }
            // Position 99 is looked up as the medal slot. It is filled only when that index is
            // valid and the shown medal ID is nonzero.
            int medalIndex = GoodsConst.EquipVoPos2Index(99);
            if (this.equipList.Count > medalIndex && medalIndex != -1 && showMedalID > 0)
            {

                equipedItem = this.equipList[medalIndex];
                equipedItem.setTipsActive(false);
                equipedItem.setGoods(showMedalID, 0, true);
                equipedItem.updateGoodsSprite();
                equipedItem.FindInChild<UILabel>("pos").text = string.Empty;

                equipedItem.isEnabled = true;
            }
            #endregion 勋章
            if (EquipListLoadFinished != null)
            {
                EquipListLoadFinished(null);
            }

            // Applies the stored selection's highlight again after the reset.
            SetSelectItem(currentSelectedItem);
        }
    }
}
