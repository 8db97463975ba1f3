/*
 * Hosts the identify window. A row of five tab toggles switches one shared title label between
 * three child views. Normal, advanced and holy identification all reuse the IdentifyView singleton
 * under different view types, and the other two tabs drive EquipZhuanXiView and EquipZhuanZhiView.
 * Callers normally enter through OpenIdentifyView, which records the wanted tab and an optional
 * equipment id. After the base view opens, HandleAfterOpenView turns the matching toggle on one
 * frame later, and that toggle's state handler opens the child view. curTab remembers the last
 * accepted tab, so a gated tab that fails its level check can switch back to it.
 */
using com.game.module.test;
using UnityEngine;
using System.Collections;
using Com.Game.Module.Equip;

namespace Assets.Scripts.com.game.module.Identify
{
    class IdentifyMainView : BaseView<IdentifyMainView>
    {
        public enum NAVIGATION_TYPE { NAV_IDENTIFY = 1, NAV_GAOJI_IDENTIFY = 2, NAV_ZHUANXI = 3, NAV_ZHUANZHI = 4, NAV_HOLY_IDENTIFY = 5 };

        private UILabel txtTitle;

        public UIToggle chkIdentify;
        public UIToggle chkGaojiIdentify;
        public UIToggle chkZhuanxi;
        public UIToggle chkZhuanzhi;
        public UIToggle chkHolyIdentify;
        /// <summary>
        /// Last tab whose handler accepted the switch; a handler that fails its open-level check
        /// turns this toggle back on instead of opening its own page.
        /// </summary>
        private UIToggle curTab;

        /// <summary>
        /// Equipment id to preselect in IdentifyView. Whichever of the three identify tabs opens
        /// first passes it once and then resets it to 0, so later tab switches open with no
        /// preselection. The ZhuanXi and ZhuanZhi tabs pass 0 and leave it untouched.
        /// </summary>
        private uint openId;

        /// <summary>
        /// Tab to select when the view opens. Handlers update it on every accepted switch, so a
        /// plain OpenView without OpenIdentifyView reopens the last accepted tab.
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;

        public override string url
        {
            get { return "UI/Identify/Identify.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 127; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (o) => CloseView();

            txtTitle = this.FindInChild<UILabel>("title_bg/title");
            chkIdentify = this.FindInChild<UIToggle>("function/chb_menu_identify");
            chkGaojiIdentify = this.FindInChild<UIToggle>("function/chb_menu_gaoji_identify");
            chkHolyIdentify = this.FindInChild<UIToggle>("function/chb_menu_holy_identify");
            chkZhuanxi = this.FindInChild<UIToggle>("function/chb_menu_zhuanxi");
            chkZhuanzhi = this.FindInChild<UIToggle>("function/chb_menu_zhuanzhi");

            // Binds each child view singleton to its sub-object and hides it here; the child views
            // are shown later through their own OpenView calls from the tab handlers.
            Singleton<IdentifyView>.Instance.gameObject = FindChild("identify");
            Singleton<IdentifyView>.Instance.gameObject.SetActive(false);
            Singleton<EquipZhuanXiView>.Instance.gameObject = FindChild("changejob");
            Singleton<EquipZhuanXiView>.Instance.gameObject.SetActive(false);
            Singleton<EquipZhuanZhiView>.Instance.gameObject = FindChild("changezhi");
            Singleton<EquipZhuanZhiView>.Instance.gameObject.SetActive(false);

            // Cleared before any handler is assigned, so this does not call onIdentifyStateChange;
            // the real initial selection comes from HandleAfterOpenView.
            chkIdentify.value = false;
            chkIdentify.onStateChange = onIdentifyStateChange;
            chkGaojiIdentify.onStateChange = onGaojiIdentifyStateChange;
            chkZhuanxi.onStateChange = onZhanxiStateChange;
            chkZhuanzhi.onStateChange = onZhanzhiStateChange;
            chkHolyIdentify.onStateChange = onHolyIdentifyStateChange;

            // These two tabs are hidden outright when their feature is closed, while the ZhuanXi
            // and advanced tabs stay visible and are checked only when clicked.
            if (GameConfig.isFuncOpen((uint)ActionOpenConst.EQUIPLEVEL))
            {
                chkZhuanzhi.SetActive(true);
            }
            else
            {
                chkZhuanzhi.SetActive(false);
            }

            chkHolyIdentify.SetActive(GameConfig.isFuncOpen((uint)ActionOpenConst.HOLY_APPRAISE));
        }

        /// <summary>
        /// Maps the view type to a tab: first gives NAV_IDENTIFY, again gives NAV_GAOJI_IDENTIFY,
        /// and every other value, such as holy, gives NAV_HOLY_IDENTIFY. For example,
        /// OpenIdentifyView(again, 12) stores 12, so the advanced tab later opens IdentifyView on
        /// that equipment.
        /// </summary>
        public void OpenIdentifyView(IdentifyView.IdentifyViewType type = IdentifyView.IdentifyViewType.first, uint id = 0)
        {
            openId = id;
            if (type == IdentifyView.IdentifyViewType.first)
            {
                currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;
            }
            else if (type == IdentifyView.IdentifyViewType.again)
            {
                currentClickNavID = NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY;
            }
            else
            {
                currentClickNavID = NAVIGATION_TYPE.NAV_HOLY_IDENTIFY;
            }
            OpenView();
        }

        /// <summary>
        /// The three identify handlers share IdentifyView: turning any of them off closes it, and
        /// turning one on reopens it with its own view type, title key and the pending openId.
        /// </summary>
        private void onIdentifyStateChange(bool state)
        {
            if (state)
            {
                curTab = UIToggle.current;
                currentClickNavID = NAVIGATION_TYPE.NAV_IDENTIFY;
                Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.first, openId);
                txtTitle.text = LanguageManager.GetWord("IdentifyMainView_100");
                openId = 0;
            }
            else
            {
                Singleton<IdentifyView>.Instance.CloseView();
            }
        }

        private void onGaojiIdentifyStateChange(bool state)
        {
            if (state)
            {
                // If the gate refuses, the previous tab is switched back on, so the window stays
                // on the last allowed page.
                if (OpenLevelLimitManager.CheckOpenState((uint)ActionOpenConst.JINGZHU, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY;
                    Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.again, openId);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_200");
                    openId = 0;
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<IdentifyView>.Instance.CloseView();
            }
        }

        private void onHolyIdentifyStateChange(bool state)
        {
            if(state)
            {
                if(OpenLevelLimitManager.CheckOpenState((uint)ActionOpenConst.HOLY_APPRAISE, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_HOLY_IDENTIFY;
                    Singleton<IdentifyView>.Instance.OpenView(IdentifyView.IdentifyViewType.holy, openId);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_500");
                    openId = 0;
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<IdentifyView>.Instance.CloseView();
            }
        }

        private void onZhanxiStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((uint)ActionOpenConst.EQUIP_ZHUANXI, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANXI;
                    // Opens with 0 whatever openId holds, which stays kept for a later identify
                    // tab.
                    Singleton<EquipZhuanXiView>.Instance.OpenView(0);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_300");
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<EquipZhuanXiView>.Instance.CloseView();
            }
        }

        private void onZhanzhiStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState((uint)ActionOpenConst.EQUIPLEVEL, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_ZHUANZHI;
                    Singleton<EquipZhuanZhiView>.Instance.OpenView(0);
                    txtTitle.text = LanguageManager.GetWord("IdentifyMainView_400");
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<EquipZhuanZhiView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Waits one frame before turning the toggle on, then sets startsActive and value so its
        /// state handler fires and opens the matching child view.
        /// </summary>
        private IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Closes all three child views, since IdentifyView may be open under any of the three
        /// identify tabs.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<IdentifyView>.Instance.CloseView();
            Singleton<EquipZhuanXiView>.Instance.CloseView();
            Singleton<EquipZhuanZhiView>.Instance.CloseView();
        }

        /// <summary>
        /// Every coroutine is hosted on chkIdentify, whichever toggle it will switch on; a
        /// currentClickNavID outside these cases selects no tab.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            switch(currentClickNavID)
            {
                case NAVIGATION_TYPE.NAV_IDENTIFY:
                    chkIdentify.StartCoroutine(delayToChangeToggle(chkIdentify));
                    break;
                case NAVIGATION_TYPE.NAV_GAOJI_IDENTIFY:
                    chkIdentify.StartCoroutine(delayToChangeToggle(chkGaojiIdentify));
                    break;
                case NAVIGATION_TYPE.NAV_ZHUANXI:
                    chkIdentify.StartCoroutine(delayToChangeToggle(chkZhuanxi));
                    break;
                case NAVIGATION_TYPE.NAV_ZHUANZHI:
                    chkIdentify.StartCoroutine(delayToChangeToggle(chkZhuanzhi));
                    break;
                case NAVIGATION_TYPE.NAV_HOLY_IDENTIFY:
                    chkIdentify.StartCoroutine(delayToChangeToggle(chkHolyIdentify));
                    break;
            }
        }
    }
}
