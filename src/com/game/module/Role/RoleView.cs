/*
 * Builds the role window, which has five tabs: properties, wing, guard sprite, soul and fame. Each
 * tab's content is a separate singleton sub-view that Init binds to a child object. An entry
 * method stores the wanted tab in currentId and opens the window. After opening,
 * HandleAfterOpenView wires three hold-to-show tooltip buttons and defers TabViewHelp, which turns
 * on the matching toggle and sub-view. The toggle handlers then open or close sub-views as tabs
 * change. Update refreshes the tab red dots every frame, and CloseView shuts every sub-view before
 * the window itself closes.
 */
using Com.Game.Module.Closet;
using Com.Game.Module.Friend;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Soul;
using Com.Game.Utils;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.Love;
using Assets.Scripts.com.game.module.Role.Fame;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.GuardSprite;
using com.game.module.Guide;
using com.game.Public.LocalVar;
using com.game.utils;
using com.game.vo;
using game.module.Alchemy.Reborn;
using UnityEngine;

namespace Com.Game.Module.Role
{

    #region RoleView

    /// <summary>
    /// Window shown on the middle layer as a city view with the money bar. It is not full-screen,
    /// and it is destroyed rather than kept when closed, since isDestroy returns true.
    /// </summary>
    public class RoleView : BaseView<RoleView>
    {
        #region properties

        public UIToggle ckb_shuxing;
        public UIToggle ckb_wing;
        public UIToggle ckb_sprite;
        public UIToggle ckb_soul;
        public UIToggle ckb_fame;

        /// <summary>
        /// Toggle of the last tab that opened successfully. A tab handler switches this one back on
        /// when its own feature is still locked. It stays null until the first successful switch.
        /// </summary>
        public UIToggle curTab;
        private GameObject hhhd_wing;
        private GameObject hhhd_prop;
        private GameObject hhhd_soul;
        private GameObject hhh_fame;

        public Button btn_close;
        /// <summary>
        /// Tab requested by the Open* entry methods and read by TabViewHelp after opening. The
        /// literals those methods store must match NAVIGATION_TYPE (1, 7, 8, 9, 10), or no tab gets
        /// selected.
        /// </summary>
        private int currentId;
        private UILabel txtTitle;
        public TweenPosition tweenPosition;

        public EventDelegate.Callback AfterOpenViewGuideDelegate;

        /// <summary>
        /// 功能导航ID
        /// </summary>
        private enum NAVIGATION_TYPE
        {
            /** 功能-属性 */
            NAV_SHUXING = 1,
            /** 功能-外观-翅膀 */
            NAV_WING = 7,
            /** 功能-守护精灵 */
            NAV_SPRITE = 8,
            /** 功能-灵魂殿堂*/
            NAN_SOUL = 9,
            /** 功能-美名榜*/
            NAV_FAME = 10,
        };

        /// <summary>
        /// Tab last chosen through a toggle handler. It starts at 0, which matches no tab.
        /// onEquipListLoadFinished uses it to act only while the properties tab is showing.
        /// </summary>
        private int currentClickNavID;

        public override string url
        {
            get { return "UI/Role/RoleView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        /// <summary>
        /// Init binds these singletons to children of this window, and the window is destroyed when
        /// closed, so they are cleared here. Init binds them again when the window loads next time.
        /// GuardSpriteView is disposed in CloseView instead.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            Singleton<RolePropView>.Instance.Clear();
            Singleton<WingView>.Instance.Clear();
            Singleton<SoulView>.Instance.Clear();
            Singleton<FameView>.Instance.Clear();
        }

        private UIToggle lastTab;
        /// <summary>
        /// Set by TabViewHelp to the toggle it turns on.
        /// </summary>
        private UIToggle currentTab;

        public override bool isDestroy
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Looks up every widget by its path in the prefab, so these paths must match the asset's
        /// hierarchy. Each tooltip panel and red-dot marker starts hidden. The sub-view singletons
        /// get their root objects here, before any tab is opened.
        /// </summary>
        protected override void Init()
        {
            btn_reborn = FindInChild<Button>("Property/reborn");
            rebornTips = FindChild("Property/rebornTips");
            txtRebornAttrList = FindInChild<UILabel>("Property/rebornTips/txt/attrList");
            txtRebornAttrTotal = FindInChild<UILabel>("Property/rebornTips/txt/totalAttr");
            // The reborn total line is tinted yellow once here, not each time the tooltip is
            // rebuilt.
            txtRebornAttrTotal.color = ColorConst.YELLOW_COLOR;
            txtRebornProName = FindInChild<UILabel>("Property/rebornTips/txt/curCharm"); ;
            rebornTips.SetActive(false);

            btn_flower = FindInChild<Button>("Property/flower");
            flowerTips = FindChild("Property/flowerTips");
            txtFlowerAttrList = FindInChild<UILabel>("Property/flowerTips/txt/attrList");
            txtFlowerAttrTotal = FindInChild<UILabel>("Property/flowerTips/txt/totalAttr");
            txtFlowerCharm = FindInChild<UILabel>("Property/flowerTips/txt/curCharm"); ;
            flowerTips.SetActive(false);

            btn_love = FindInChild<Button>("Property/love");
            loveTips = FindChild("Property/loveTips");
            txtLoverName = FindInChild<UILabel>("Property/loveTips/txt/loverName");
            txtLoveAttrTotal = FindInChild<UILabel>("Property/loveTips/txt/totalAttr");
            txtIntimate = FindInChild<UILabel>("Property/loveTips/txt/loveValue");
            txtLoveAttrList = FindInChild<UILabel>("Property/loveTips/txt/attrList");
            loveTips.SetActive(false);

            txtTitle = FindInChild<UILabel>("bg/title_bg/title");
            btn_close = FindInChild<Button>("btn_close");
            // The close button goes through CloseView, so every sub-view is shut along with the
            // window.
            btn_close.clickDelegate += CloseView;

            ckb_shuxing = FindInChild<UIToggle>("left/ckb_shuxing");
            // Red-dot markers are children of their tab toggles; UpdateHDTips switches them on and
            // off later.
            hhhd_prop = ckb_shuxing.FindChild("tips");
            hhhd_prop.SetActive(false);

            ckb_wing = FindInChild<UIToggle>("left/ckb_wing");
            hhhd_wing = NGUITools.FindChild(ckb_wing.gameObject, "hhhd");
            hhhd_wing.SetActive(false);

            ckb_sprite = FindInChild<UIToggle>("left/ckb_sprite");
            // Sprite, soul and fame toggles start off. The tab that opens first is chosen later by
            // TabViewHelp.
            ckb_sprite.value = false;

            ckb_soul = FindInChild<UIToggle>("left/ckb_soul");
            ckb_soul.value = false;

            ckb_fame = FindInChild<UIToggle>("left/ckb_fame");
            ckb_fame.value = false;

            hhhd_soul = NGUITools.FindChild(ckb_soul.gameObject, "hhhd");
            hhhd_soul.SetActive(false);

            hhh_fame = NGUITools.FindChild(ckb_fame.gameObject, "hhhd");
            hhh_fame.SetActive(false);

            // Soul and fame tabs are hidden entirely unless their function ids are open in
            // GameConfig. The soul guide in HandleAfterOpenView also requires the soul toggle to
            // be active.
            ckb_soul.SetActive(GameConfig.isFuncOpen(177));
            ckb_fame.SetActive(GameConfig.isFuncOpen(180));

            ckb_shuxing.onStateChange = onShuxing;
            ckb_wing.onStateChange = onWing;
            ckb_sprite.onStateChange = onSprite;
            ckb_soul.onStateChange = onSoul;
            ckb_fame.onStateChange = onFame;

            // Property and wing sub-views get their roots without being hidden here; the sprite,
            // soul and fame roots below start inactive until their tab opens.
            Singleton<RolePropView>.Instance.gameObject = FindChild("Property");
            Singleton<WingView>.Instance.gameObject = FindChild("Wing");

            Singleton<WingUpAlert>.Instance.gameObject = FindChild("WingUpAlert");
            // The wing upgrade alert is moved to the TopUI layer so it draws above the rest of the
            // window.
            NGUITools.SetLayer(Singleton<WingUpAlert>.Instance.gameObject, LayerMask.NameToLayer("TopUI"));

            Singleton<GuardSpriteView>.Instance.gameObject = FindChild("GuardSpriteView");
            Singleton<GuardSpriteView>.Instance.gameObject.SetActive(false);
            Singleton<SoulView>.Instance.gameObject = FindChild("Soul");
            Singleton<SoulView>.Instance.gameObject.SetActive(false);

            Singleton<FameView>.Instance.gameObject = FindChild("Fame");
            Singleton<FameView>.Instance.gameObject.SetActive(false);

            Singleton<WingUpAlert>.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// The love tooltip is visible only while the button is held: state is true on press and
        /// false on release. Its content is rebuilt on every press.
        /// </summary>
        void onLovePress(GameObject go, bool state)
        {
            loveTips.SetActive(state);

            if (state)
            {
                NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
                updateLoveTips();
            }
        }

        /// <summary>
        /// Fills the love tooltip from the player's lover data and the intimacy target table.
        /// Without a lover, the name line falls back to a localized word and intimacy stays 0, so
        /// no target with a threshold above 0 shows as reached.
        /// </summary>
        void updateLoveTips()
        {
            var hasLover = !string.IsNullOrEmpty(MeVo.instance.loveName);
            var name = LanguageManager.GetWord("RoleView_600");
            uint intimate = 0;
            if (hasLover)
            {
                name = ColorUtils.GetColorText("[da08f3]", MeVo.instance.loveName) + LanguageManager.GetWord("RoleView_700") + Singleton<LoveMode>.Instance.GetLoveCallName(MeVo.instance.loveState);

                // Intimacy comes from the lover's entry in the friend list. If that friend is not
                // found, intimacy stays 0 even though a lover name is set.
                var loverInfo = Singleton<FriendMode>.Instance.findFriend(MeVo.instance.loveId);
                if (loverInfo != null)
                {
                    intimate = loverInfo.intimate;
                }
            }
            txtLoverName.text = name;

            var datas = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();

            SysIntimateTargetVo reachTarget = null;
            string targetsText = string.Empty;
            int[] arr;
            // Each target's att string parses to an attribute id and a value (arr[0], arr[1]).
            // Example: intimacy 150 with targets at 100 and 200 prints the first in green and the
            // second in grey, with 200 shown as its requirement.
            foreach (SysIntimateTargetVo vo in datas.Values)
            {
                arr = StringUtils.GetStringToInt(vo.att);

                if (intimate >= vo.intimate)
                {
                    // reachTarget ends up as the last reached target in the dictionary's
                    // enumeration order. Its att_sum gives the total line below.
                    reachTarget = vo;
                    //has
                    targetsText += ColorUtils.GetColorText("[279800]", string.Format(LanguageManager.GetWord("RoleView_800"), VoUtils.GetRoleAttr(arr[0]), arr[1]));
                }
                else
                {
                    //has not
                    targetsText += ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("RoleView_900"), VoUtils.GetRoleAttr(arr[0]), arr[1], vo.intimate));
                }
            }
            txtLoveAttrList.text = targetsText;

            txtIntimate.text = string.Format(LanguageManager.GetWord("RoleView_1000"), ColorUtils.GetColorText("[279800]", intimate + ""));

            string attrText;
            // When no target is reached, the total line shows a fixed localized message instead of
            // an attribute.
            if (reachTarget == null)
            {
                attrText = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1100"));
            }
            else
            {
                arr = StringUtils.GetStringToInt(reachTarget.att_sum);
                attrText = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("RoleView_1200")), VoUtils.GetRoleAttr(arr[0]), arr[1]);
            }

            txtLoveAttrTotal.text = attrText;
        }

        /// <summary>
        /// Same hold-to-show pattern as the love button, using the player's charm from FlowerMode.
        /// </summary>
        void onFlowerPress(GameObject go, bool state)
        {
            flowerTips.SetActive(state);

            if (state)
            {
                showFlowerTips(Singleton<FlowerMode>.Instance.MyCharm);
            }
        }

        /// <summary>
        /// Builds the flower tooltip. Every charm target is listed: green when curCharm meets its
        /// threshold, grey with the threshold otherwise. Example: charm 500 with targets at 300 and
        /// 800 lists the 300 target in green and the 800 target in grey. The total then uses the
        /// 300 target's att_sum.
        /// </summary>
        void showFlowerTips(ulong curCharm)
        {
            NGUITools.SetLayer(flowerTips, LayerMask.NameToLayer("TopUI"));

            var datas = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();

            SysFlowerTargetVo reachTarget = null;

            string targetsText = string.Empty;
            int[] arr;
            foreach (SysFlowerTargetVo vo in datas.Values)
            {
                // vo.charm is cast to ulong so it can be compared with the unsigned charm value.
                if (curCharm >= (ulong)vo.charm)
                {
                    reachTarget = vo;
                }

                arr = StringUtils.GetStringToInt(vo.att);

                if (curCharm >= (ulong)vo.charm)
                {
                    //has
                    targetsText += string.Format("[279800]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_100"), VoUtils.GetRoleAttr(arr[0]), arr[1]));
                }
                else
                {
                    //has not
                    targetsText += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_200"), VoUtils.GetRoleAttr(arr[0]), arr[1], vo.charm));
                }
            }


            txtFlowerAttrList.text = targetsText;

            // The current charm is appended after a localized label, in green.
            txtFlowerCharm.text = LanguageManager.GetWord("EquipList_300") + string.Format("[279800]{0}[-]", curCharm);

            // When no charm target is reached, the total shows a fixed localized message.
            if (reachTarget == null)
            {
                targetsText = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("EquipList_400"));
            }
            else
            {
                arr = StringUtils.GetStringToInt(reachTarget.att_sum);
                targetsText = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("EquipList_500"), VoUtils.GetRoleAttr(arr[0]), arr[1]));
            }

            txtFlowerAttrTotal.text = targetsText;
        }
        #region update data from server

        /// <summary>
        /// Subscribes to closet data changes and to the equip list's load event.
        /// CancelUpdateHandler removes these same two handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += new DataUpateHandler(ModeUpdate);
            EquipList.EquipListLoadFinished += onEquipListLoadFinished;
        }

        public override void CancelUpdateHandler()
        {
            // Removing with a new delegate instance still works, because delegate equality
            // compares the target and the method.
            Singleton<ClosetMode>.Instance.dataUpdated -= new DataUpateHandler(ModeUpdate);
            EquipList.EquipListLoadFinished -= onEquipListLoadFinished;
        }

        /// <summary>
        /// When the equip list finishes loading while the properties tab is current, its selection
        /// is reset to none.
        /// </summary>
        private void onEquipListLoadFinished(GameObject go)
        {
            if (currentClickNavID != (int)NAVIGATION_TYPE.NAV_SHUXING)
            {
                return;
            }

            Singleton<EquipList>.Instance.SetSelectItem(null);
        }

        private void ModeUpdate(object sender, int code)
        {
            if (sender == Singleton<ClosetMode>.Instance)
            {
                if (code == Singleton<ClosetMode>.Instance.UPDATE_RED_TIPS)
                {
                }
            }
        }

        private void setClosetRedTips()
        {
        }

        #endregion

        /// <summary>
        /// Each entry method stores the tab id and opens the window; TabViewHelp selects that tab
        /// afterwards.
        /// </summary>
        public void OpenProView()
        {
            currentId = 1;
            OpenView();
        }

        public void OpenWing()
        {
            currentId = 7;
            OpenView();
        }

        /// <summary>
        /// Sprite, soul and fame entries first check the panel's open-level state. If the check
        /// fails they do nothing, so the window never opens on that locked tab.
        /// </summary>
        public void OpenSprite()
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<GuardSpriteView>.Instance.panelID, true))
            {
                currentId = 8;
                OpenView();
            }
        }
        public void OpenSoul()
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<SoulView>.Instance.panelID, true))
            {
                currentId = 9;
                OpenView();
            }
        }

        public void OpenFame()
        {
            if (OpenLevelLimitManager.CheckOpenState(Singleton<FameView>.Instance.panelID, true))
            {
                currentId = 10;
                OpenView();
            }
        }

        /// <summary>
        /// Runs after the window opens. It wires the three tooltip press handlers, sets the love
        /// icon, and refreshes the red dots. Tab selection and the soul guide run on zero-delay
        /// timers instead of inside this call.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            btn_reborn.onPress = onRebornPress;
            btn_flower.onPress = onFlowerPress;
            btn_love.onPress = onLovePress;
            SetLove();
            vp_Timer.In(0, TabViewHelp);

            setClosetRedTips();
            UpdateHDTips();

            vp_Timer.In(0, () =>
            {
                // The soul guide (id 183) starts only when function 177 is open, the stored
                // Guide_Soul flag is still false, and the soul toggle is active in the hierarchy.
                if (OpenLevelLimitManager.CheckOpenState(177, false) && LocalVarManager.GetBool("Guide_Soul") == false && ckb_soul.gameObject.activeInHierarchy)
                {
                    // If another guide is already showing, this returns without setting the flag,
                    // so a later opening can still start the guide.
                    if (Singleton<GuideModel>.Instance.IsShowGuide == true)
                    {
                        return;
                    }

                    // The flag is set before BeginGuide, so the guide is not started again on the
                    // next opening.
                    LocalVarManager.SetBool("Guide_Soul", true);
                    com.game.module.Guide.GuideLogic.GuideManager.Instance.CurrentGuideType = 183;
                    com.game.module.Guide.GuideLogic.GuideBase guideLogic = com.game.module.Guide.GuideLogic.GuideManager.Instance.GetGuideLogic(183);
                    guideLogic.BeginGuide();



                }
            });
        }

        /// <summary>
        /// The love button sprite shows whether the player has a lover name.
        /// </summary>
        private void SetLove()
        {
            var hasLover = !string.IsNullOrEmpty(MeVo.instance.loveName);
            btn_love.GetComponent<UISprite>().spriteName = hasLover ? "xinxing" : "xinxing_1";
        }

        #region close

        #region open/close

        /// <summary>
        /// Closes every sub-view first and disposes the guard sprite view. It then closes the
        /// window itself and, last, the equip list.
        /// </summary>
        public override void CloseView()
        {
            Singleton<RolePropView>.Instance.CloseView();
            Singleton<WingView>.Instance.CloseView();
            Singleton<GuardSpriteView>.Instance.CloseView();
            Singleton<GuardSpriteView>.Instance.Dispose();
            Singleton<SoulView>.Instance.CloseView();
            Singleton<FameView>.Instance.CloseView();
            base.CloseView();

            Singleton<EquipList>.Instance.CloseView();
        }

        #endregion

        #endregion

        #region click handler

        /// <summary>
        /// Turns a toggle off by allowing optionCanBeNone for the duration of the assignment, then
        /// restoring it. This lets NGUI accept false on a toggle that normally must keep a
        /// selection.
        /// </summary>
        private void SetToggleFalseHelp(UIToggle toggle)
        {
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }

        /// <summary>
        /// Selects the tab given by currentId: it records the toggle in currentTab, turns it on and
        /// opens its sub-view. An id outside NAVIGATION_TYPE selects nothing.
        /// </summary>
        private void TabViewHelp()
        {
            if (currentId == (int)NAVIGATION_TYPE.NAV_SHUXING)
            {
                currentTab = ckb_shuxing;
                ckb_shuxing.value = true;
                Singleton<RolePropView>.Instance.OpenView();
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_WING)
            {
                currentTab = ckb_wing;
                ckb_wing.value = true;
                Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_SPRITE)
            {
                currentTab = ckb_sprite;
                ckb_sprite.value = true;
                Singleton<GuardSpriteView>.Instance.OpenView();
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAN_SOUL)
            {
                currentTab = ckb_soul;
                ckb_soul.value = true;
                Singleton<SoulView>.Instance.OpenView();
            }
            else if (currentId == (int)NAVIGATION_TYPE.NAV_FAME)
            {
                currentTab = ckb_fame;
                ckb_fame.value = true;
                Singleton<FameView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// Closes all five sub-views; TabViewOnClick calls this before opening the clicked tab.
        /// </summary>
        private void CloseAllSubView()
        {
            Singleton<RolePropView>.Instance.CloseView();
            Singleton<WingView>.Instance.CloseView();
            Singleton<GuardSpriteView>.Instance.CloseView();
            Singleton<SoulView>.Instance.CloseView();
            Singleton<FameView>.Instance.CloseView();
        }

        /// <summary>
        /// State-change handler for the properties tab. It reads UIToggle.current instead of the
        /// state argument. Off closes RolePropView; on records the tab, opens the view and sets the
        /// title.
        /// </summary>
        private void onShuxing(bool state)
        {
            if (!UIToggle.current.value)
            {
                Singleton<RolePropView>.Instance.CloseView();
            }
            else
            {
                curTab = UIToggle.current;
                currentClickNavID = (int)NAVIGATION_TYPE.NAV_SHUXING;
                Singleton<RolePropView>.Instance.OpenView();
                txtTitle.text = LanguageManager.GetWord("RoleView_100");
            }
        }

        /// <summary>
        /// Wing tab handler. When turned on, the tab opens only if the wing panel passes its open
        /// check. Otherwise the previous tab (curTab) is switched back on. If no tab has been
        /// chosen yet, nothing is reverted.
        /// </summary>
        private void onWing(bool state)
        {
            if (!UIToggle.current.value)
            {
                Singleton<WingView>.Instance.CloseView();
            }
            else
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<WingView>.Instance.panelID, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = (int)NAVIGATION_TYPE.NAV_WING;
                    Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
                    txtTitle.text = LanguageManager.GetWord("RoleView_500");
                }
                else if (curTab != null)
                {
                    curTab.value = true;
                }
            }
        }

        /// <summary>
        /// Same rule as the wing tab, applied to the guard sprite panel and its title.
        /// </summary>
        private void onSprite(bool state)
        {
            if (!UIToggle.current.value)
            {
                Singleton<GuardSpriteView>.Instance.CloseView();
            }
            else
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<GuardSpriteView>.Instance.panelID, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = (int)NAVIGATION_TYPE.NAV_SPRITE;
                    Singleton<GuardSpriteView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("RoleView_1300");
                }
                else if (curTab != null)
                {
                    curTab.value = true;
                }
            }
        }

        /// <summary>
        /// Same rule as the wing tab, applied to the soul panel and its title.
        /// </summary>
        private void onSoul(bool state)
        {
            if (!UIToggle.current.value)
            {
                Singleton<SoulView>.Instance.CloseView();

            }
            else
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<SoulView>.Instance.panelID, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = (int)NAVIGATION_TYPE.NAN_SOUL;
                    Singleton<SoulView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("RoleView_1400");
                }
                else if (curTab != null)
                {
                    curTab.value = true;
                }
            }
        }

        /// <summary>
        /// Same rule as the wing tab, applied to the fame panel and its title.
        /// </summary>
        private void onFame(bool state)
        {
            if (!UIToggle.current.value)
            {
                Singleton<FameView>.Instance.CloseView();
            }
            else
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<FameView>.Instance.panelID, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = (int)NAVIGATION_TYPE.NAV_FAME;
                    Singleton<FameView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("RoleView_1500");
                }
                else if (curTab != null)
                {
                    curTab.value = true;
                }
            }
        }

        /// <summary>
        /// Handles a tab click in one pass. It closes all sub-views, then opens the clicked one,
        /// found by comparing UIToggle.current with each tab field. The properties and wing
        /// branches skip the open check. The sprite, soul and fame branches use different title
        /// keys than the state handlers.
        /// </summary>
        private void TabViewOnClick()
        {
            CloseAllSubView();
            UIToggle toggle = UIToggle.current;

            if (toggle.Equals(ckb_shuxing))
            {
                if (!UIToggle.current.value)
                {
                    Singleton<RolePropView>.Instance.CloseView();
                }
                else
                {
                    currentClickNavID = (int)NAVIGATION_TYPE.NAV_SHUXING;
                    Singleton<RolePropView>.Instance.OpenView();
                    txtTitle.text = LanguageManager.GetWord("RoleView_100");
                }

            }
            else if (toggle.Equals(ckb_wing))
            {
                if (!UIToggle.current.value)
                {
                    Singleton<WingView>.Instance.CloseView();
                }
                else
                {
                    currentClickNavID = (int)NAVIGATION_TYPE.NAV_WING;
                    Singleton<WingView>.Instance.OpenView(WingViewType.Advanced);
                    txtTitle.text = LanguageManager.GetWord("RoleView_500");
                }
            }
            else if (toggle.Equals(ckb_sprite))
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<GuardSpriteView>.Instance.panelID, true))
                {
                    if (!UIToggle.current.value)
                    {
                        Singleton<GuardSpriteView>.Instance.CloseView();
                    }
                    else
                    {
                        currentClickNavID = (int)NAVIGATION_TYPE.NAV_SPRITE;
                        Singleton<GuardSpriteView>.Instance.OpenView();
                        txtTitle.text = LanguageManager.GetWord("RoleView_1600");
                    }
                }
                else
                {
                    curTab.value = true;
                }

            }
            else if (toggle.Equals(ckb_soul))
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<SoulView>.Instance.panelID, true))
                {
                    if (!UIToggle.current.value)
                    {
                        Singleton<SoulView>.Instance.CloseView();
                    }
                    else
                    {
                        currentClickNavID = (int)NAVIGATION_TYPE.NAN_SOUL;
                        Singleton<SoulView>.Instance.OpenView();
                        txtTitle.text = LanguageManager.GetWord("RoleView_1700");
                    }
                }
                else
                {
                    curTab.value = true;
                }
            }
            else if (toggle.Equals(ckb_fame))
            {
                if (OpenLevelLimitManager.CheckOpenState(Singleton<FameView>.Instance.panelID, true))
                {
                    if (!UIToggle.current.value)
                    {
                        Singleton<FameView>.Instance.CloseView();
                    }
                    else
                    {
                        currentClickNavID = (int)NAVIGATION_TYPE.NAV_FAME;
                        Singleton<FameView>.Instance.OpenView();
                        txtTitle.text = LanguageManager.GetWord("RoleView_1800");
                    }
                }
                else
                {
                    curTab.value = true;
                }
            }

            // The clicked toggle is stored as curTab after every branch.
            curTab = UIToggle.current;
        }

        #endregion

        /// <summary>
        /// Red-dot markers are recomputed every frame rather than on data events.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateHDTips();
        }


        /// <summary>
        /// Wing and fame markers follow their modes' ShowTips. The properties marker shows when
        /// either the constellation or the primordial spirit module flags something. The soul
        /// marker is not touched here, so it keeps the hidden state from Init.
        /// </summary>
        private void UpdateHDTips()
        {
            hhhd_wing.SetActive(Singleton<WingMode>.Instance.ShowTips);
            hhhd_prop.SetActive(Singleton<com.game.module.Constellation.ConstellationMode>.Instance.ShowTips || Singleton<com.game.module.PrimordialSpirit.PrimordialSpiritModel>.Instance.RedPoint);
            hhh_fame.SetActive(Singleton<FameModel>.Instance.ShowTips);
        }


        /// <summary>
        /// Widgets of the three hold-to-show tooltips, bound in Init.
        /// </summary>
        Button btn_flower;
        GameObject flowerTips;
        UILabel txtFlowerAttrList;
        UILabel txtFlowerAttrTotal;
        UILabel txtFlowerCharm;

        Button btn_love;
        GameObject loveTips;
        UILabel txtLoverName;
        UILabel txtLoveAttrTotal;
        UILabel txtIntimate;
        UILabel txtLoveAttrList;

        Button btn_reborn;
        GameObject rebornTips;
        UILabel txtRebornProName;
        UILabel txtRebornAttrTotal;
        UILabel txtRebornAttrList;

        private bool isfirst;

        /// <summary>
        /// Same hold-to-show pattern as the other tooltips; the content is rebuilt on each press.
        /// </summary>
        private void onRebornPress(GameObject go, bool state)
        {
            rebornTips.SetActive(state);

            if (state)
            {
                showRebornTips();
            }
        }
        /// <summary>
        /// Builds the reborn tooltip from the list of reborn levels. Only when that list has
        /// exactly 8 entries does its lowest value become the reached threshold lastIndex.
        /// Otherwise lastIndex stays 0, and no target with an id above 0 counts as reached.
        /// </summary>
        private void showRebornTips()
        {
            NGUITools.SetLayer(rebornTips, LayerMask.NameToLayer("TopUI"));

            var datas = BaseDataMgr.instance.GetDataListByType<SysEquipTransTarget>();
            string targetsText = string.Empty;
            uint lastIndex = 0;
            int hasCount = 0;
            bool sp = false;
            string separator = string.Empty;

            var level = Singleton<RebornMode>.Instance.getRebornAllLIst();
            if (level.Count == 8)
            {
                // Sorting puts the lowest level first. Example: levels 3,5,3,4,3,3,6,3 give
                // lastIndex 3, so targets with ids up to 3 are listed as reached.
                level.Sort();
                lastIndex = level[0];
                foreach (SysEquipTransTarget vo in datas)
                {
                    if (vo.id <= lastIndex)
                    {
                        // Reached bonuses alternate between a four-space gap and a newline, which
                        // lays them out two per line.
                        separator = sp ? "\n" : "    ";
                        targetsText += string.Format("[279800]{0}[-]", VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)vo.att[0], (ulong)vo.att[1], false, true, false, "：")) + separator;
                        sp = !sp;
                    }
                }
            }

            // hasCount counts the entries above lastIndex. In the example above, 5, 4 and 6 give
            // 3.
            foreach (uint id in level)
            {
                if (id > lastIndex)
                {
                    hasCount++;
                }
            }

            // When no target is reached, the current line shows a fixed literal instead.
            txtRebornProName.text = targetsText == string.Empty ? "无加成" : targetsText;
            targetsText = string.Empty;

            bool find = false;
            // Lists up to 10 upcoming targets with ids above lastIndex, in table order. Only the
            // first carries the progress suffix, such as " (3/8)".
            int showCount = 10;
            foreach (SysEquipTransTarget vo in datas)
            {
                if (lastIndex < vo.id)
                {
                    targetsText += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("RoleView_1900"), VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)vo.att[0], (ulong)vo.att[1], false, true, false, "：+"), vo.id, find ? string.Empty : " (" + hasCount + "/8)")) + "\n";
                    showCount--;
                    find = true;
                    if (showCount <= 0)
                    {
                        break;
                    }
                }
            }

            txtRebornAttrList.text = targetsText;
        }
    }
    #endregion
}
