/*
 * Drives the wing panel inside the role screen: a tab strip that switches between four sub-views,
 * a scrollable list of wings, and a rotatable 3D model of the player wearing the selected wing.
 * OpenView records the requested tab, and after opening the panel requests wing data, builds the
 * list, loads the model and then opens the chosen tab's sub-view. Selecting a list item parses the
 * wing id from the item's name, swaps the wing on the model and refreshes the equip button and the
 * empty-state overlay. WingMode update codes trigger list rebuilds, equip-button refreshes or
 * red-dot updates, and closing or clearing the panel cascades to all four sub-views.
 */
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Proto;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using Com.Game.Module.Closet;
using PCustomDataType;
using System.Collections.Generic;
using System;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Singleton panel whose sub-views only get their GameObjects in Init, so the sub-views depend
    /// on this panel being initialized before they open.
    /// </summary>
    class WingView : BaseView<WingView>
    {
        /// <summary>
        /// The tab currently shown; onUIToggleChange uses it to decide which sub-view to close
        /// before it is overwritten with the newly selected tab.
        /// </summary>
        private WingViewType subViewType;
        
        private UIToggle ckb_advanced;                              //进阶
        private UIToggle ckb_awaken;                                //觉醒
        private UIToggle ckb_change;                                //幻化
        private UIToggle ckb_acongeal;                              //结晶

        /// <summary>
        /// Per-tab red-dot badges, all hidden in Init; only the advanced one is switched back on,
        /// by setRedTips.
        /// </summary>
        UISprite hhhd_advanced;                    //进阶标记机会已满
        UISprite hhhd_awaken;                      //觉醒标记机会已满
        UISprite hhhd_change;                      //幻化标记机会已满
        UISprite hhhd_acongeal;                    //结晶标记机会已满
        
        private Button btn_equip;
        private Button btnNext;                                     //下一个羽翼
        private Button btnPrev;                                     //上一个羽翼
        private Button btnGotoGet;
        private UILabel txtNone;
                
        private Button btnProperty;                                 //属性预览
        private Button btnCloset;                                   //幻化按钮

        private UIScrollView scrollView;
        private UIGrid grid;                                        //羽翼列表容器
        private UICenterOnChild centerOnChild;                      //列表中心组件

        private SpinWithMouse modelSpin;                            //3D模型拖拽组件
        private RoleDisplay RoleModel;
        private GameObject modelContainer;
        private GameObject attrPrevGo;                              //属性预览界面
        private GameObject gridItemBase;                            //生成列表项的基础
        private GameObject wingListGo;
        private GameObject noneObj;

        /// <summary>
        /// Filled from the selected list item's name in onGridItemSelectChange and read by
        /// setNoneObj to decide the awaken and crystal empty states.
        /// </summary>
        public uint curSeclectGoodsId; //觉醒界面 当前选中的羽翼Id

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer ; }
        }
        #region 重写游戏面板事件

        protected override void Init()
        {
            // Widgets are looked up by hierarchy path, so renaming a node in the prefab breaks the
            // lookup.
            ckb_advanced = FindInChild<UIToggle>("tab/jinjie");
            ckb_awaken = FindInChild<UIToggle>("tab/juexing");
            ckb_change = FindInChild<UIToggle>("tab/huanhua");
            ckb_acongeal= FindInChild<UIToggle>("tab/congeal");

            hhhd_advanced = FindInChild<UISprite>("tab/jinjie/hhhd");
            hhhd_awaken = FindInChild<UISprite>("tab/juexing/hhhd");
            hhhd_change = FindInChild<UISprite>("tab/huanhua/hhhd");
            hhhd_acongeal = FindInChild<UISprite>("tab/congeal/hhhd");

            NGUITools.SetActive(hhhd_advanced, false);
            NGUITools.SetActive(hhhd_awaken, false);
            NGUITools.SetActive(hhhd_change, false);
            NGUITools.SetActive(hhhd_acongeal, false);

            // All four tabs share one handler, which tells them apart through UIToggle.current.
            ckb_advanced.onStateChange = onUIToggleChange;
            ckb_awaken.onStateChange = onUIToggleChange;
            ckb_change.onStateChange = onUIToggleChange;
            ckb_acongeal.onStateChange = onUIToggleChange;

            btnProperty = FindInChild<Button>("left/btn_property");
            btnCloset = FindInChild<Button>("left/btn_closet");
            // Hands the wing-type wardrobe to the closet screen on its transform tab and closes
            // the role screen this panel lives in.
            btnCloset.onClick = go =>
            {
                ClosetView.Instance.closetTogType = ClosetDataType.wing;
                ClosetView.Instance.OpenView(Com.Game.Module.Closet.ClosetSubViewType.huanhua);
                RoleView.Instance.CloseView();
            };
            btnNext = FindInChild<Button>("list/btn_next");
            btnPrev = FindInChild<Button>("list/btn_prev");
            btnNext.onClick = onBtnNextClick;
            btnPrev.onClick = onBtnPrevClick;

            noneObj = FindChild("none");
            noneObj.SetActive(false);
            txtNone = FindInChild<UILabel>("none/label");
            btnGotoGet = FindInChild<Button>("none/btn_gotoget");
            btnGotoGet.onClick = onBtnGoToGet;

            wingListGo = FindChild("list");
            // The first grid child doubles as the template that initWingGrid clones when the list
            // needs more items.
            gridItemBase = FindChild("list/ScrollView/Grid/1");
            scrollView = FindInChild<UIScrollView>("list/ScrollView");
            grid = FindInChild<UIGrid>("list/ScrollView/Grid");
            centerOnChild = FindInChild<UICenterOnChild>("list/ScrollView/Grid");

            modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
            modelContainer = FindChild("left/modelContainer");
            attrPrevGo = FindChild("tipsYulan");
            attrPrevGo.SetActive(false);

            btn_equip = FindInChild<Button>("left/btn_equip");
            btn_equip.label.text = LanguageManager.GetWord("WingView_100");
            btn_equip.SetActive(false);

            btn_equip.onClick = onEquipClick;
            
            // Each sub-view singleton is bound to its child node here and starts hidden until its
            // tab is chosen.
            WingAdvancedView.Instance.gameObject = FindChild("advanced");
            WingAdvancedView.Instance.gameObject.SetActive(false);
            WingAwakenView.Instance.gameObject = FindChild("awaken");
            WingAwakenView.Instance.gameObject.SetActive(false);
            WingChangeView.Instance.gameObject = FindChild("change");
            WingChangeView.Instance.gameObject.SetActive(false);
            WingAcongealView.Instance.gameObject = FindChild("acongeal");
            WingAcongealView.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// 打开面板
        /// </summary>
        public void OpenView(WingViewType _subViewType = WingViewType.Advanced)
        {
            // Stored before base.OpenView so HandleAfterOpenView can preselect the matching tab.
            this.subViewType = _subViewType;
            base.OpenView();
        }

        /// <summary>
        /// 在打开前已经注册了数据倾听
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // The awaken tab appears only when the game config reports that function as open.
            ckb_awaken.SetActive(GameConfig.isFuncOpen(223));//是否开启
            WingControl.Instance.request2();
            btn_equip.SetActive(false);
            if (btnProperty != null)
            {
                // onPress gets the pressed state, so the attribute preview shows while the button
                // is held and hides on release.
                btnProperty.onPress += onAttrPriViewClick;
            }
            // The list is built before the model exists; ChangeWing and setEquipBtn check
            // RoleModel for null, so selection changes made now skip the model until the load
            // callback arrives.
            initWingGrid();

            loadRoleMode();
            setRedTips();

            // Setting startsActive and value marks the requested tab as on; the handler is then
            // called directly with true so the sub-view selection and empty-state logic runs
            // during the open.
            switch (subViewType)
            { 
                case WingViewType.Advanced:
                    ckb_advanced.startsActive = true;
                    ckb_advanced.value = true;
                    break;
                case WingViewType.Awaken:
                    ckb_awaken.startsActive = true;
                    ckb_awaken.value = true;
                    break;
                case WingViewType.Change:
                    ckb_change.startsActive = true;
                    ckb_change.value = true;
                    break;
                case WingViewType.Acongeal:
                    ckb_acongeal.startsActive = true;
                    ckb_acongeal.value = true;
                    break;
            }
            onUIToggleChange(true);
        }

        /// <summary>
        /// 在关闭之前，数据倾听已经关闭
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            
        }

        /// <summary>
        /// 倾听数据
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            WingMode.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// 取消倾听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            WingMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 倾听到数据更新
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            // Only WingMode notifications are handled. Code 2 rebuilds the list only while the
            // advanced tab is showing, whereas code 9 rebuilds it whatever the tab.
            if (sender == WingMode.Instance)
            {
                if (code == WingMode.Instance.UPDATE_CODE_2)
                {
                    if (subViewType == WingViewType.Advanced)
                    {
                        initWingGrid();
                    }
                }
                else if (code == WingMode.Instance.UPDATE_CODE_5)
                {
                    setEquipBtn();
                }
                else if (code == WingMode.Instance.UPDATA_RED_TIPS)
                {
                    setRedTips();
                }
                else if (code == WingMode.Instance.UPDATE_CODE_9)
                {
                    initWingGrid();
                }    
            }
        }

        private void onUIToggleChange(bool state)
        {
            // A toggle group also fires for the tab being switched off; those calls are ignored so
            // each switch is processed once.
            if (state==false) return;
            // Closes the sub-view of the tab being left, based on the stored type, before opening
            // the new one.
            switch (subViewType)
            { 
                case WingViewType.Advanced:       //进阶    
                    WingAdvancedView.Instance.CloseView();
                    break;
                case WingViewType.Awaken:       //觉醒
                    WingAwakenView.Instance.CloseView();
                    break;
                case WingViewType.Change:       //幻化   
                    WingChangeView.Instance.CloseView();
                    break;
                case WingViewType.Acongeal:       //结晶   
                    WingAcongealView.Instance.CloseView();
                    break;
            }

            if (UIToggle.current == ckb_advanced)
            {
                WingAdvancedView.Instance.OpenView();
                wingListGo.SetActive(true);
                subViewType = WingViewType.Advanced;
            }
            else if (UIToggle.current == ckb_awaken)
            {
                WingAwakenView.Instance.OpenView();
                wingListGo.SetActive(true);
                subViewType = WingViewType.Awaken;
            }
            else if (UIToggle.current == ckb_acongeal)
            {
                WingAcongealView.Instance.OpenView();
                wingListGo.SetActive(true);
                subViewType = WingViewType.Acongeal;
            }
            if (UIToggle.current == ckb_change)
            {
                WingChangeView.Instance.OpenView();
                // The transform tab hides the wing list; the other three tabs show it.
                wingListGo.SetActive(false);
                subViewType = WingViewType.Change;
            }
            // Runs after subViewType has been updated so the empty-state check matches the new
            // tab.
            setNoneObj();
        }

        private void onAttrPriViewClick(GameObject go, bool state)
        {
            attrPrevGo.SetActive(state);
            if (state)
            {
                setAttrPrevView();
            }
        }

        private void setAttrPrevView()
        {   
            // Each label first gets a localized placeholder that stays in place when there is no
            // wing info or when the matching bonus list is empty.
            UILabel txtJinJie = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_jinjie");
            UILabel txtJueXing = NGUITools.FindInChild<UILabel>(attrPrevGo,"content/txtAttr_juexin");
            UILabel txtHuanHua = NGUITools.FindInChild<UILabel>(attrPrevGo, "content/txtAttr_huanhua");

            txtJinJie.text = LanguageManager.GetWord("WingView_200");
            txtJueXing.text = LanguageManager.GetWord("WingView_300");
            txtHuanHua.text = LanguageManager.GetWord("WingView_400");

            WingInfoMsg_51_2 info = WingMode.Instance.wingInfo;
            if (info == null)
            {
                return;
            }
            if (info.growAdd.Count > 0)
            {
                txtJinJie.text = string.Empty;
            }
            if (info.awakeAdd.Count > 0)
            {
                txtJueXing.text = string.Empty;
            }
            if (info.changeAdd.Count > 0)
            {
                txtHuanHua.text = string.Empty;
            }

            // growAdd is positional: index 0, 1 and 2 each map to one fixed role attribute, and
            // any entries beyond index 2 are not displayed. The last line gets no trailing
            // newline.
            for (int i = 0; i < info.growAdd.Count; i++)
            {
                switch (i)
                { 
                    case 0://攻击
                        txtJinJie.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr(33), (WingMode.Instance.wingInfo.growAdd[i])) + "\n";
                        break;
                    case 1://魔法
                        txtJinJie.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr(8), (WingMode.Instance.wingInfo.growAdd[i])) + "\n";
                        break;
                    case 2://道术
                        txtJinJie.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr(9), (WingMode.Instance.wingInfo.growAdd[i]));
                        break;

                }
            }
            // awakeAdd and changeAdd carry attribute key and value pairs. Entries whose value is
            // zero or less are left out, and a newline follows an entry unless it is at the last
            // list index.
            for (int i = 0; i < info.awakeAdd.Count; i++)
            {
                if (info.awakeAdd[i].val>0)
                {
                    txtJueXing.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)info.awakeAdd[i].key), (info.awakeAdd[i].val));
                    if (i < info.awakeAdd.Count - 1)
                    {
                        txtJueXing.text += "\n";
                    }
                }
            }
            for (int i = 0; i < info.changeAdd.Count; i++)
            {
                if (info.changeAdd[i].val > 0)
                {
                    txtHuanHua.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)info.changeAdd[i].key), (info.changeAdd[i].val));
                    if (i < info.changeAdd.Count - 1)
                    {
                        txtHuanHua.text += "\n";
                    }
                }
            }

        }

        private void setNoneObj()
        {
            WingInfoMsg_51_2 info = WingMode.Instance.wingInfo;
            // Advanced tab: the overlay and its go-get button appear when the grow list is empty.
            // If wing info is null, the overlay keeps its previous state, and the advanced
            // sub-view is closed or opened to match.
            if (subViewType == WingViewType.Advanced)
            {
                txtNone.text = LanguageManager.GetWord("WingView_500");
                btnGotoGet.SetActive(true);
                if (info != null)
                {
                    noneObj.SetActive(info.growList.Count <= 0);
                }
                if (noneObj.activeSelf)
                {
                    WingAdvancedView.Instance.CloseView();
                }
                else
                {
                    WingAdvancedView.Instance.OpenView();
                }
            }
            else if (subViewType == WingViewType.Awaken)
            {
                txtNone.text = LanguageManager.GetWord("WingView_600");
                btnGotoGet.SetActive(false);
                // Awaken and crystal tabs show the overlay, without a go-get button, when
                // FindOwnWingAll is false for the selected wing, and they close their sub-view in
                // that case.
                bool wingAll = WingMode.Instance.FindOwnWingAll(curSeclectGoodsId);
                noneObj.SetActive(!wingAll);
                if (!wingAll)
                {
                    WingAwakenView.Instance.CloseView();
                }
                else
                {
                    WingAwakenView.Instance.OpenView();
                }
            }
            else if (subViewType == WingViewType.Acongeal)
            {
                txtNone.text = LanguageManager.GetWord("WingView_600");
                btnGotoGet.SetActive(false);
                bool wingAll = WingMode.Instance.FindOwnWingAll(curSeclectGoodsId);
                noneObj.SetActive(!wingAll);
                if (!wingAll)
                {
                    WingAcongealView.Instance.CloseView();
                }
                else
                {
                    WingAcongealView.Instance.OpenView();
                }
            }
            else
            {
                // The transform tab never shows the empty-state overlay.
                noneObj.SetActive(false);
            }
        }

        private void onBtnGoToGet(GameObject go)
        {
            // Leaves the role screen entirely and opens the wing acquisition screen.
            RoleView.Instance.CloseView();
            WingGetView.Instance.OpenView();
        }

        private void initWingGrid()
        {
            List<uint> wingList = WingMode.Instance.WingAdvancedIdList;
            GameObject item;
            int selectIndex = 0;
            // Existing grid children are reused by index and new ones cloned from the template
            // only when the list outgrows them; children past the list length are left as they
            // are.
            for (int i = 0; i < wingList.Count; i++)
            {
                if (i<grid.transform.childCount)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, this.gridItemBase);
                }
                item.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                // The wing id becomes the item name because onGridItemSelectChange recovers the id
                // by parsing the name.
                item.name = wingList[i].ToString();
                item.SetActive(true);
                ItemManager.Instance.InitItem(item, wingList[i], ItemType.Equip);

                SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo(wingList[i]);
                UILabel txtName = NGUITools.FindInChild<UILabel>(item, "name");
                txtName.text = ColorUtils.GetEquipColor(equipVo.color, equipVo.name);

                UIToggle toggle = item.GetComponent<UIToggle>();
                toggle.onStateChange = onGridItemSelectChange;

                // Unowned wings get a gray icon and a red label built from a format string with
                // the index times 20, so the third entry (i = 2) is formatted with 40.
                if (WingMode.Instance.FindOwnWing(wingList[i])==null)//未获得
                {
                    UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
                    icon.IsGray = true;
                    txtName.text = ColorConst.RedText(string.Format(LanguageManager.GetWord("WingView_700"), i * 20));
                }
                else
                {
                    UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
                    icon.IsGray = false;
                    // Overwritten on every owned wing, so the last owned wing in list order is
                    // preselected, or index 0 if none is owned.
                    selectIndex = i;
                }
            }
            // Turning this toggle on fires onGridItemSelectChange, which loads the wing onto the
            // model and refreshes the dependent views.
            grid.transform.GetChild(selectIndex).GetComponent<UIToggle>().value = true;
            scrollView.ResetPosition();
            grid.Reposition();
        }

        private void onGridItemSelectChange(bool state)
        {
            if (state)
            {
                curSeclectGoodsId = uint.Parse(UIToggle.current.name);
                // On the awaken tab the model shows the wing at star 10; other tabs use the wing's
                // actual star from WingMode.
                WingView.Instance.ChangeWing(curSeclectGoodsId, subViewType == WingViewType.Awaken ? (byte)10 : WingMode.Instance.GetWingStar(curSeclectGoodsId));
                if (subViewType == WingViewType.Awaken)
                {
                    setNoneObj();
                    WingAwakenView.Instance.OnSelectWingIdChange();
                }
                if (subViewType == WingViewType.Acongeal)
                {
                    setNoneObj();
                }

            }
        }

        private void onBtnNextClick(GameObject go)
        {
            if (centerOnChild.centeredObject == null)
            {
                return;
            }
            // Targets the item three places after the centered one; nothing happens when no child
            // is centered.
            int index = UIUtils.GetChildIndex(grid.gameObject, centerOnChild.centeredObject) + 3;
        }

        private void onBtnPrevClick(GameObject go)
        {
            if (centerOnChild.centeredObject == null)
            {
                return;
            }
            // Mirrors the next button, targeting three places before the centered item.
            int index = UIUtils.GetChildIndex(grid.gameObject, centerOnChild.centeredObject) - 3;
        }

        private void moveGridOnCenter(uint goodsId)
        {
            GameObject go = grid.FindChild(curSeclectGoodsId.ToString());
            int index = UIUtils.GetChildIndex(grid.gameObject, go);
        }

        private void moveGridOnCenter(int index)
        {
            // Clamps the index into 1 to childCount-2; with 6 children, 0 becomes 1 and 7 becomes
            // 4.
            if (index <= 0)
            {
                index = 1;
            }
            if (index >= grid.transform.childCount-1)
            {
                index = grid.transform.childCount - 2;
            }

            GameObject go = grid.transform.GetChild(index).gameObject;
            centerOnChild.CenterOn(go.transform);
            // Both arrows are hidden first and then re-enabled only when there are more than three
            // children and room to move. With 6 children and index 2, both arrows show because 2 <
            // 4 and 2 > 1.
            btnNext.SetActive(false);
            btnPrev.SetActive(false);
            if (index < grid.transform.childCount - 2 && grid.transform.childCount>3)
            {
                btnNext.SetActive(true);
            }
            if (index > 1 && grid.transform.childCount > 3)
            {
                btnPrev.SetActive(true);
            }
        }

        private void onEquipClick(GameObject go)
        {
            // The model's wing is the previewed one, so there is nothing to send when it is
            // already worn or is 0.
            if (RoleModel.GetVo().WingId == MeVo.instance.WingId || RoleModel.GetVo().WingId == 0)
            {
                return;
            }
            // If a wardrobe wing is marked as equipped, the first such entry is sent through
            // closet request3 before the wing equip request goes out.
            List<PWardrobe> wingWardrobes = ClosetMode.Instance.closetInfo[ClosetDataType.wing];
            if (wingWardrobes != null && wingWardrobes.Count > 0)
            {
                for (int i = 0; i < wingWardrobes.Count; i++)
                {
                    if (wingWardrobes[i].isEquip)//幻化羽翼已点击
                    {
                        ClosetControl.Instance.request3(wingWardrobes[i].id);
                        break;
                    }
                }
            }
            // Asks the server to equip the wing currently shown on the model.
            WingControl.Instance.request5(RoleModel.GetVo().WingId);
        }

        private void loadRoleMode()
        {
            // The model is created once from the player's current appearance and reused across
            // openings until destoryModel disposes it.
            if (RoleModel == null)
            {
                RoleModel = new RoleDisplay();
                RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, MeVo.instance.WeaponStar, MeVo.instance.fashionId, MeVo.instance.FashionStar, MeVo.instance.WingId,MeVo.instance.WingStar, LoadRoleCallBack);
            }
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // The model loads asynchronously, so the callback bails out if the panel's GameObject
            // no longer exists.
            if (this.gameObject == null)
            {
                return;
            }
            // The model root becomes the drag-rotation target.
            modelSpin.target = RoleModel.GoBase.transform;
            modelSpin.speed = 3f;
            SetModel();
            setEquipBtn();
        }

        private void SetModel()
        {
            if (RoleModel != null)
            {
                if (RoleModel.GoBase != null)
                {
                    // The Y rotation depends on job: 180 for job 1, 175 for job 2, 150 for job 3,
                    // and 180 for any other job.
                    float objroty = 180;
                    switch (MeVo.instance.job)
                    {
                        case 1: objroty = 180; break;
                        case 3: objroty = 150; break;
                        case 2: objroty = 175; break;
                    }

                    RoleModel.GoBase.transform.parent = modelContainer.transform;
                    NGUITools.SetActive(RoleModel.GoBase, true);
                    RoleModel.GoBase.transform.localPosition = Vector3.zero;
                    RoleModel.GoBase.transform.localRotation = Quaternion.AngleAxis(objroty, Vector3.up);
                    // The model is moved to the "Mode" layer, set to the "idel" action, and has
                    // its collider disabled.
                    NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Mode"));
                    RoleModel.GoCloth.GetComponent<ActionMgr>().SetImmediately("idel");
                    RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        public void ChangeWing(uint wingId,byte star)
        {
            // The crystal sub-view records the wing as its choice and redraws only while WingMode
            // reports the crystal state as active.
            WingAcongealView.Instance.ChooseWingId = wingId;
            if (WingMode.Instance.isInWingCongeal)
            {
                WingAcongealView.Instance.showWingCongeal(null, 0);
            }
            if (RoleModel != null)
            {
                RoleModel.ChangeWing(wingId, star);
            }
            setEquipBtn();
        }

        private void setEquipBtn()
        {
            if (RoleModel == null || RoleModel.GetVo() == null)
            {
                return;
            }
            uint wingId = RoleModel.GetVo().WingId;
            if (subViewType == WingViewType.Awaken)
            {
                // On the awaken tab the button shows for a wing at star 10 or higher that is not
                // already worn; a star-10 wing that is not worn shows the button.
                if (WingMode.Instance.GetWingStar(wingId) >= 10 && wingId != MeVo.instance.WingId)
                {
                    btn_equip.SetActive(true);
                }
                else
                {
                    btn_equip.SetActive(false);
                }
            }
            else
            {
                // On other tabs the button shows for any wing that FindOwnWingAll accepts and that
                // is not already worn.
                if (WingMode.Instance.FindOwnWingAll(wingId) && wingId != MeVo.instance.WingId)
                {
                    btn_equip.SetActive(true);
                }
                else
                {
                    btn_equip.SetActive(false);
                }
            }
        }

        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                // Clearing the reference lets loadRoleMode build a fresh model on the next open.
                RoleModel = null;
            }
        }

        public override bool isDestroy
        {
            get
            {
                // Always false.
                return false;
            }
        }
        public override int panelID
        {
            get
            {
                return 65;
            }
        }

        public override void CloseView()
        {
            // All four sub-views are closed before the base panel, since any of them may be open.
            WingAdvancedView.Instance.CloseView();
            WingAwakenView.Instance.CloseView();
            WingChangeView.Instance.CloseView();
            WingAcongealView.Instance.CloseView();
            base.CloseView();
        }
        public override void Clear()
        {
            // Releases the model and then each sub-view's resources before the base cleanup.
            destoryModel();
            WingAcongealView.Instance.Clear();
            WingAdvancedView.Instance.Clear();
            WingAwakenView.Instance.Clear();
            WingChangeView.Instance.Clear();
            base.Clear();
        }
        #endregion 重写游戏面板事件

        private void setRedTips()
        {
            // Only the advanced tab's red dot is driven here.
            NGUITools.SetActive(hhhd_advanced, WingMode.Instance.checkAdvancedRedTips());
        }
    }
}
