/*
 * Top-level skill window that owns one tab view each for normal, pet and refine skills, keyed by
 * SkillViewType in viewDic, and routes tab changes, button clicks and model events to the right
 * one. OpenView stores the requested tab and an optional skill id before the base opens the
 * window. HandleAfterOpenView wires the tab toggles and checks the stored tab's toggle, and
 * OnTabBtnChange reacts to toggle changes by calling UpdateViewByType. UpdateViewByType resets the
 * chosen tab, then selects the requested skill, else the first row, or keeps the current row when
 * staying on the same tab. While registered, SkillMode and RoleMode events rebuild the affected
 * tab and refresh the red dots on the tab buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.vo;
using com.game.module.Role;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.data;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;

namespace com.game.module.SkillViewNew {
    public class SkillNewView:BaseView<SkillNewView> {
        public override string url
        {
            get { return "UI/Role/SkillView.assetbundle"; }
        }

        /// <summary>
        /// Returns a different panel id per tab, and unknown types fall back to the normal id; 163,
        /// the refine tab's id, is also the id OnTabBtnChange checks with OpenLevelLimitManager
        /// before allowing that tab.
        /// </summary>
        public override int panelID
        {
            get{
                if (skillViewType == SkillViewType.Normal) {
                    return 162;
                }else if (skillViewType == SkillViewType.Pet) {
                    return 164;
                }else if (skillViewType == SkillViewType.Refine) {
                    return 163;
                }
                return 162;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override void CloseView() {
            base.CloseView();
        }

        private UIToggle tab_normalSkill;//普通技能标签按钮
        private UIToggle tab_petSkill;//宠物技能标签按钮
        private UIToggle tab_refineSkill;//武将技能标签按钮
        public Button btn_oneKeyUpGrade;//重置技能按钮
        public Button btn_upgrade;//升级按钮
        public Button btn_close;//关闭按钮
        /// <summary>
        /// One SkillBaseView per tab, created in Init; UpdateViewByType and the click handlers
        /// index it by skillViewType, so every type they can receive needs an entry.
        /// </summary>
        private Dictionary<SkillViewType, SkillBaseView> viewDic = new Dictionary<SkillViewType, SkillBaseView>();

        /// <summary>
        /// Active tab; set by OpenView before opening and by UpdateViewByType on every switch or
        /// refresh.
        /// </summary>
        private SkillViewType skillViewType = SkillViewType.Normal;
        /// <summary>
        /// Skill id to preselect when the window opens, 0 meaning none; reset to 0 in
        /// HandleBeforeCloseView.
        /// </summary>
        private uint OpenSkillId = 0;

        /// <summary>
        /// Last toggle that passed OnTabBtnChange; re-checked when the refine tab is refused.
        /// </summary>
        private UIToggle currentTog;
        /// <summary>
        /// Tab that was active before the latest UpdateViewByType call; a difference from
        /// skillViewType forces a fresh row selection.
        /// </summary>
        private SkillViewType lastSkillViewType;

        /// <summary>
        /// Selected row, written here and by SkillBaseView.OnSelectSkillHandler; OnBuyRefinePoint
        /// reads it.
        /// </summary>
        public SkillViewListItem selectItemView;

        /// <summary>
        /// All three tab views are built on this window's root before the shared buttons are bound.
        /// The upgrade, one-key and add-point buttons are bound once and dispatch on skillViewType
        /// at click time, so tab switches need no rebinding.
        /// </summary>
        protected override void Init()
        {
            tab_normalSkill = FindInChild<UIToggle>("function/chb_normalSkill");
            tab_petSkill    = FindInChild<UIToggle>("function/chb_petSkill");
            tab_refineSkill = FindInChild<UIToggle>("function/chb_practiceSkill");

            viewDic[SkillViewType.Normal] = new SkillViewNormal();
            viewDic[SkillViewType.Normal].buildView(this.gameObject);

            viewDic[SkillViewType.Pet] = new SkillViewPet();
            viewDic[SkillViewType.Pet].buildView(this.gameObject);

            viewDic[SkillViewType.Refine] = new SkillViewRefine();
            viewDic[SkillViewType.Refine].buildView(this.gameObject);

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(UnityEngine.GameObject e) {
                CloseView();
            };

            btn_upgrade = FindInChild<Button>("btnGrid/btn_upgrade");
            btn_oneKeyUpGrade = FindInChild<Button>("btnGrid/btn_oneKeyupgrade");
            UIWidgetContainer refinePoint = FindInChild<UIWidgetContainer>("costBG/btn_add");

            btn_oneKeyUpGrade.onClick = OnOneKeyUpGradeClick;
            btn_upgrade.onClick = OnUpgradeClick;
            refinePoint.onClick = OnBuyRefinePoint;
        }

        /// <summary>
        /// Toggle handlers are attached before the stored tab's toggle is checked, so that check
        /// can reach OnTabBtnChange.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            tab_normalSkill.onStateChange = OnTabBtnChange;
            tab_petSkill.onStateChange = OnTabBtnChange;
            tab_refineSkill.onStateChange = OnTabBtnChange;

            switch (skillViewType) {
                case SkillViewType.Normal:
                    tab_normalSkill.value = true;
                    break;
                case SkillViewType.Pet:
                    tab_petSkill.value = true;
                    break;
                case SkillViewType.Refine:
                    tab_refineSkill.value = true;
                    break;
            }
            // Red dots of all three tabs are refreshed on each open, then the window is moved to
            // local y = -10, keeping x and z.
            UpdateRedPoint();
            Vector3 newPos = gameObject.transform.localPosition;
            newPos.y = -10;
            gameObject.transform.localPosition = newPos;
        }

        protected override void HandleBeforeCloseView() {
            OpenSkillId = 0;
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Use this instead of the base OpenView to choose a tab and optionally a skill to
        /// preselect, e.g. OpenView(SkillViewType.Refine, id) opens the refine tab and selects that
        /// skill if its row is found.
        /// </summary>
        public void OpenView(SkillViewType skillViewType = SkillViewType.Normal, uint openSkillId = 0) {
            this.skillViewType = skillViewType;
            this.OpenSkillId = openSkillId;
            base.OpenView();
        }

        /// <summary>
        /// Each += here has a matching -= in CancelUpdateHandler, so handlers do not pile up across
        /// repeated opens.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedParm;
            Singleton<RoleMode>.Instance.dataUpdated += OnMoneyUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedParm;
            Singleton<RoleMode>.Instance.dataUpdated -= OnMoneyUpdate;
        }

        /// <summary>
        /// Only UPDATE_FORTUNE codes are handled: the active tab is rebuilt so costs and upgrade
        /// flags follow the new balance, and only the normal tab's red dot is rechecked.
        /// </summary>
        private void OnMoneyUpdate(object sender, int code)
        {
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code) {
                UpdateViewByType(skillViewType);
                SetRedPointActive(tab_normalSkill.gameObject, Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
            }
        }

        /// <summary>
        /// Maps each SkillMode event to the tab it affects. The first three cases rebuild that tab
        /// with UpdateViewByType, which also makes it the active tab, then recheck its red dot.
        /// LearnRefineSkill instead refreshes the list and point cost of whichever view is active,
        /// without changing tab or selection.
        /// </summary>
        public void DataUpdatedParm(object sender, int code, object parm)
        {
            switch (code)
            {
                case (int)AllEnum.SkillModelEventsType.LearnNormalSkill:
                    UpdateViewByType(SkillViewType.Normal);
                    SetRedPointActive(tab_normalSkill.gameObject, Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
                    break;
                case (int)AllEnum.SkillModelEventsType.UpdatePet:
                    UpdateViewByType(SkillViewType.Pet);
                    SetRedPointActive(tab_petSkill.gameObject, Singleton<SkillMode>.Instance.CheckPetSkillRedPoint());
                    break;
                case (int)AllEnum.SkillModelEventsType.RefinePointUpdate:
                    UpdateViewByType(SkillViewType.Refine);
                    SetRedPointActive(tab_refineSkill.gameObject, Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
                    break;
                case (int)AllEnum.SkillModelEventsType.LearnRefineSkill:
                    SkillBaseView skillBaseView = viewDic[skillViewType];
                    skillBaseView.ResetSkillList();
                    skillBaseView.RefinePointUpdate();
                    SetRedPointActive(tab_refineSkill.gameObject, Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
                    break;
            }
        }

        /// <summary>
        /// The toggle being left also reports a change with state false; that call is ignored, and
        /// only the newly checked toggle, read from UIToggle.current, is handled.
        /// </summary>
        private void OnTabBtnChange(bool state) {
            UIToggle newTog = UIToggle.current;
            if (!state) {
                return;
            }

            if (tab_normalSkill == newTog) {
                UpdateViewByType(SkillViewType.Normal);
            } else if (tab_petSkill == newTog) {
                UpdateViewByType(SkillViewType.Pet);
            } else if (tab_refineSkill == newTog) {
                // When the refine tab fails the open-level check, the previous toggle is checked
                // again and currentTog stays unchanged, so the refused tab never becomes current.
                if (!OpenLevelLimitManager.CheckOpenState(163, true)) {
                    if (currentTog != null) currentTog.value = true;
                    return;
                }
                UpdateViewByType(SkillViewType.Refine);
            }

            
            // A pending updateCallback runs once after a successful switch and is then cleared.
            if (updateCallback != null) {
                updateCallback();
                updateCallback = null;
            }
            currentTog = newTog;
        }

        /// <summary>
        /// Makes skillType active and rebuilds its view through ResetView. A new row is chosen only
        /// when nothing is selected yet or the tab changed; otherwise the current row is refreshed.
        /// Example: going from Normal to Pet leaves lastSkillViewType Normal and skillViewType Pet,
        /// so the old highlight is cleared and a new row is picked.
        /// </summary>
        private void UpdateViewByType(SkillViewType skillType) {
            lastSkillViewType = skillViewType;
            this.skillViewType = skillType;
            SkillBaseView curView = viewDic[skillViewType];
            curView.ResetView();

            if (selectItemView == null || lastSkillViewType != skillViewType) {

                // The old row belongs to the previous tab's list; the new view's handler only
                // clears its own earlier selection, so this one is cleared here.
                if (selectItemView != null) selectItemView.SetHighLightState(false);
                SkillViewListItem item = null;

                //界面初始化
                if (OpenSkillId > 0) {
                    // Searches the rebuilt list for the requested id, matching either a
                    // SysSkillBaseVo or a SysSkillRefineVo; the first match wins.
                    foreach (GameObject itemObj in curView.gr_skillList.itemList) {
                        SkillViewListItem tmpItem = itemObj.GetComponent<SkillViewListItem>();
                        if (tmpItem.skillVO is SysSkillBaseVo && ((SysSkillBaseVo)tmpItem.skillVO).id == OpenSkillId) {
                            item = tmpItem;
                            break;
                        } else if (tmpItem.skillVO is SysSkillRefineVo && ((SysSkillRefineVo)tmpItem.skillVO).id == OpenSkillId) {
                            item = tmpItem;
                            break;
                        }
                    }
                }

                //无指定技能时，选择第一个绝学技能
                if (item == null) {
                    // Falls back to the first pooled row only when it is active; if nothing
                    // qualifies, no row is selected and selectItemView keeps its previous value.
                    if (curView.gr_skillList.itemList.Count > 0 && curView.gr_skillList.itemList[0].activeSelf) {
                        item = curView.gr_skillList.itemList[0].GetComponent<SkillViewListItem>();
                    } else {
                        item = null;
                    }
                }


                if (item != null) {
                    selectItemView = item;
                    curView.OnSelectSkillHandler(selectItemView);
                }
                // Scroll position is reset only on a fresh selection, not when the same tab is
                // refreshed.
                curView.scrollView.ResetPosition();
            } else {
                // Same tab with an existing selection: keeps the row and refreshes its details.
                curView.UpdateSelect();
            }


            
        }

        /// <summary>
        /// Dispatches to the active tab's override of OnUpgradeClick.
        /// </summary>
        public void OnUpgradeClick(GameObject go) {
            SkillBaseView curView = viewDic[skillViewType];
            curView.OnUpgradeClick();
        }

        /// <summary>
        /// The same button serves two tabs: on Normal it runs the one-step upgrade, on Pet it calls
        /// OnResetSkillPointClick, and on Refine it does nothing.
        /// </summary>
        public void OnOneKeyUpGradeClick(GameObject go) {
            if (skillViewType == SkillViewType.Normal) {
                SkillViewNormal skillBaseView = viewDic[SkillViewType.Normal] as SkillViewNormal;
                skillBaseView.OnOneKeyUpgradeClick();
            }
            else if (skillViewType == SkillViewType.Pet) {
                SkillViewPet skillBaseView = viewDic[SkillViewType.Pet] as SkillViewPet;
                skillBaseView.OnResetSkillPointClick();
            }
        }

        /// <summary>
        /// Buys exactly the shortfall when the selected row is a refine skill still short of
        /// points, e.g. 50 required and 30 owned buys 20. In every other case, including enough
        /// points or a non-refine row, a fixed 40 is requested. selectItemView must be non-null.
        /// </summary>
        public void OnBuyRefinePoint(GameObject go = null) {
            SysSkillRefineVo skillVO = selectItemView.skillVO as SysSkillRefineVo;
            if (skillVO != null) {
                int pointCanBuy = (int)(skillVO.refine_point - MeVo.instance.refinePoint);
                if (pointCanBuy > 0) {
                    Singleton<SkillMode>.Instance.BuyRefinePoint(pointCanBuy);
                    return;
                }
            }

            Singleton<SkillMode>.Instance.BuyRefinePoint(40);
        }

        private void UpdateRedPoint() {
            SetRedPointActive(tab_normalSkill.gameObject, Singleton<SkillMode>.Instance.CheckNormalSkillRedPoint());
            SetRedPointActive(tab_petSkill.gameObject, Singleton<SkillMode>.Instance.CheckPetSkillRedPoint());
            SetRedPointActive(tab_refineSkill.gameObject, Singleton<SkillMode>.Instance.CheckRefineSkillRedPoint());
        }

        /// <summary>
        /// The red dot is a child named hhhd under the tab button; tabs without one are skipped.
        /// </summary>
        private void SetRedPointActive(GameObject go, bool val) {
            GameObject redGo = NGUITools.FindChild(go, "hhhd");
            if (redGo != null) {
                redGo.SetActive(val);
            }
        }
    }

}
