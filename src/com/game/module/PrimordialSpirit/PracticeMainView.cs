/*
 * Hosts the practice window, which has four tabs. Each tab pairs a toggle with a child view
 * singleton, and Init binds each singleton to its panel under this window. OpenView records which
 * tab to show. After the window opens, a coroutine turns that tab's toggle on one frame later, and
 * the change reaches TabViewOnClick. TabViewOnClick runs the tab's open-level check and passes
 * control to onChangeView, which closes the previous child view, opens the new one and sets the
 * title and rules button. Red dots are set on open and then polled once a second, closing closes
 * every child view, and Destroy clears them.
 */
using System;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.utils;
using Proto;
using Random = UnityEngine.Random;
using com.game;
using com.game.Public.Message;
using com.game.consts;
using UnityEngine;
using com.game.module.Alchemy.Medicine;
using com.game.Public.Rules;
using com.game.Public;
using Com.Game.Module.Waiting;
using Com.Game.Module.Soul;
using Assets.Scripts.com.game.module.Power;
using com.game.module.Contract;

namespace com.game.module.PrimordialSpirit
{
    internal class PracticeMainView : BaseView<PracticeMainView>
    {
        /// <summary>
        /// Maps each tab type to its title, toggle and child view. initTabView fills it with four
        /// entries (PrimordialSpirit, Power, Contract and Medicine), and the later lookups index it
        /// by currentClickNavID.
        /// </summary>
        private Dictionary<PracticeViewType, TabItem> viewDic = new Dictionary<PracticeViewType, TabItem>();

        public override string url
        {
            get { return "UI/PrimordialSpirit/PrimordialSpiritView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// btn_close
        /// </summary>
        public Button btn_close;

        /// <summary>
        /// currentClickNavID
        /// </summary>
        public PracticeViewType currentClickNavID = PracticeViewType.PrimordialSpirit;

        /// <summary>
        /// 当前选择的界面
        /// </summary>
        public TabItem currViewItem;

        /// <summary>
        /// chkMedicine
        /// </summary>
        public UIToggle chkMedicine;

        /// <summary>
        /// chkPrimordial 元神界面
        /// </summary>
        public UIToggle chkPrimordial;

        /// <summary>
        /// chkPower 元力界面
        /// </summary>
        public UIToggle chkPower;

        /// <summary>
        /// ckb_contract 契约界面
        /// </summary>
        public UIToggle ckb_contract;

        /// <summary>
        /// 炼药红点
        /// </summary>
        private GameObject hhhd_medicine;
        private GameObject hhhd_primordial;
        private GameObject hhhd_power;
        private GameObject hhhd_contract;
        private UILabel txtTitle;
        private UIWidgetContainer rules;

        /// <summary>
        /// Stores the requested tab before opening so that HandleAfterOpenView selects it. With no
        /// argument, the PrimordialSpirit tab is chosen.
        /// </summary>
        public void OpenView(PracticeViewType viewType = PracticeViewType.PrimordialSpirit)
        {
            currentClickNavID = viewType;
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (go) => { CloseView(); };
            txtTitle = FindInChild<UILabel>("diban/title_bg/label");
            initTabView();
        }

        private void initTabView()
        {
            chkPrimordial = FindInChild<UIToggle>("tab/ckb_primordial");
            chkPower = FindInChild<UIToggle>("tab/ckb_power");
            ckb_contract = FindInChild<UIToggle>("tab/ckb_contract");
            chkMedicine = FindInChild<UIToggle>("tab/ckb_medicine");
            rules = FindInChild<UIWidgetContainer>("rule");
            // Opens the rules window for the current tab. It uses the same number that gates that
            // tab in TabViewOnClick and is passed to its TabItem, so the Contract tab, for
            // example, shows window 186. There is no case for PrimordialSpirit, and onChangeView
            // hides the button on that tab.
            rules.onClick = (go) =>
            {
                if (currentClickNavID == PracticeViewType.Power)
                {
                    RulesView.instance.ShowWindow(69);
                }
                else if (currentClickNavID == PracticeViewType.Contract)
                {
                    RulesView.instance.ShowWindow(186);
                }
                else if (currentClickNavID == PracticeViewType.Medicine)
                {
                    RulesView.instance.ShowWindow(221);
                }
            };
            // Stays hidden until onChangeView shows it for a tab that has rules.
            rules.SetActive(false);


            // Each tab's red dot is a child named hhhd under its toggle. The power and contract
            // dots start hidden and are later set from their modes, in HandleAfterOpenView or
            // Update.
            hhhd_medicine = NGUITools.FindChild(chkMedicine.gameObject, "hhhd");
            hhhd_primordial = NGUITools.FindChild(chkPrimordial.gameObject, "hhhd");
            hhhd_power = NGUITools.FindChild(chkPower.gameObject, "hhhd");
            hhhd_power.SetActive(false);
            
            // Each child view singleton is bound to its panel and hidden. Within this window, a
            // panel is opened only by onChangeView, so no panel shows until a tab is selected.
            MedicineView.Instance.gameObject = FindChild("Medicine");
            MedicineView.Instance.gameObject.SetActive(false);

            hhhd_contract = ckb_contract.FindChild("hhhd");
            hhhd_contract.SetActive(false);
            
            PrimordialSpiritView.Instance.gameObject = FindChild("PrimordialSpirit");
            PrimordialSpiritView.Instance.gameObject.SetActive(false);

            PowerView.Instance.gameObject = FindChild("Power");
            PowerView.Instance.gameObject.SetActive(false);

            ContractView.Instance.gameObject = FindChild("ContractView");
            ContractView.Instance.gameObject.SetActive(false);

            // The fourth argument of each entry is the same number used for that tab's open-level
            // check and its rules window.
            viewDic[PracticeViewType.PrimordialSpirit] = new TabItem(LanguageManager.GetWord("PracticeMainView_100"), chkPrimordial, PrimordialSpiritView.Instance, 6);
            viewDic[PracticeViewType.Power] = new TabItem(LanguageManager.GetWord("PracticeMainView_400"), chkPower, PowerView.Instance, 69);
            viewDic[PracticeViewType.Contract] = new TabItem(LanguageManager.GetWord("PracticeMainView_500"), ckb_contract, ContractView.Instance, 186);
            viewDic[PracticeViewType.Medicine] = new TabItem(LanguageManager.GetWord("PracticeMainView_200"), chkMedicine, MedicineView.Instance, 221);
            // All four toggles share one handler, which reads UIToggle.current to tell which one
            // fired.
            EventDelegate.Add(chkPrimordial.onChange, TabViewOnClick);
            EventDelegate.Add(chkPower.onChange, TabViewOnClick);
            EventDelegate.Add(ckb_contract.onChange, TabViewOnClick);
            EventDelegate.Add(chkMedicine.onChange,TabViewOnClick);
        }

        /// <summary>
        /// 处理界面打开后的数据刷新
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The red dots are set here at once so they do not wait for the first poll in Update.
            hhhd_medicine.SetActive(MedicineMode.Instance.ShowTips);
            hhhd_power.SetActive(PowerMode.Instance.ShowTips);
            // The stored tab is selected through its toggle rather than opened directly, so the
            // usual change path in TabViewOnClick runs, including the open-level check. The
            // coroutine is hosted on chkPrimordial because a toggle is a MonoBehaviour that can
            // run it.
            TabItem t = viewDic[currentClickNavID];
            if (t != null)
            {
                chkPrimordial.StartCoroutine(delayToChangeToggle(t.tabBtn));
            }
            PowerControl.Instance.request1(1, false);
            PowerControl.Instance.request1(2,false);
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes every child view, not only the current one, before the base close.
            foreach (TabItem e in viewDic.Values)
            {
                e.view.CloseView();
            }
            base.HandleBeforeCloseView();
        }

        public override void Destroy()
        {
            // Clears every child view and then empties the table.
            foreach (TabItem e in viewDic.Values)
            {
                e.view.Clear();
            }
            viewDic.Clear();
        }

        private void TabViewOnClick()
        {
            // A click raises this handler for both the toggle turning on and the one turning off.
            // Only the toggle whose value is now true acts, so the tab being left does nothing
            // here and is closed later by onChangeView.
            bool toggledOn = false;
            UIToggle uiToggle = UIToggle.current;
            if (uiToggle.Equals(chkPrimordial))
            {
                if (UIToggle.current.value)
                {
                    // The number is the tab's key for the open-level check. When the check fails,
                    // currentClickNavID stays on the previous tab.
                    bool open = OpenLevelLimitManager.CheckOpenState(6, true);
                    if (open)
                    {
                       currentClickNavID = PracticeViewType.PrimordialSpirit; 
                    }
                   
                    toggledOn = true;
                }
            }
            else if (uiToggle.Equals(chkMedicine))
            {
                if (UIToggle.current.value)
                {
                    bool open = OpenLevelLimitManager.CheckOpenState(221, true);
                    if (open)
                    {
                       currentClickNavID = PracticeViewType.Medicine; 
                    }
                    toggledOn = true;
                }
            }
            else if (uiToggle.Equals(chkPower))
            {
                if (UIToggle.current.value)
                {
                    bool open = OpenLevelLimitManager.CheckOpenState(69, true);
                    if (open)
                    {
                       currentClickNavID = PracticeViewType.Power;
                    }
                    toggledOn = true;
                }
            }
            else if (uiToggle.Equals(ckb_contract))
            {
                if (UIToggle.current.value)
                {
                    bool open = OpenLevelLimitManager.CheckOpenState(186, true);
                    if (open)
                    {
                       currentClickNavID = PracticeViewType.Contract; 
                    }
                    toggledOn = true;
                }
            }
            // toggledOn is set even when the tab is locked. The previous tab is re-selected in that
            // case, so the group never rests on a locked tab.
            if (toggledOn)
            {
                onChangeView(currentClickNavID);
            }
            // updateCallback is one-shot. It runs after any toggle change is handled, whether or
            // not a tab opened, and is then cleared so it runs at most once.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }
        
        private void onChangeView(PracticeViewType type)
        {
            // Closes the current child view before swapping in the new one. Choosing the tab that
            // is already current closes its view and reopens it.
            TabItem t = viewDic[type];
            if (t != null)
            {
                if (currViewItem != null)
                {
                    currViewItem.view.CloseView();
                }
                currViewItem = t;
            }

            // The rules button shows only on Power, Contract and Medicine, which are the tabs that
            // rules.onClick handles.
            if (type == PracticeViewType.Power)
            {
                rules.SetActive(true);
            }
            else if (type == PracticeViewType.Contract)
            {
                rules.SetActive(true);
            }
            else if (type == PracticeViewType.Medicine)
            {
                rules.SetActive(true);
            }
            else
            {
                rules.SetActive(false);
            }

            // Turning the toggle on keeps the tab strip in step with the view that opens, and the
            // title comes from the chosen TabItem.
            currViewItem.tabBtn.value = true;
            currViewItem.view.OpenView();
            txtTitle.text = currViewItem.title;
        }
        
        /// <summary>
        /// Waits one frame, then marks the toggle as starting active and turns it on. The change to
        /// its value raises onChange and therefore TabViewOnClick.
        /// </summary>
        System.Collections.IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        public override void Update()
        {
            // Refreshes the red dots at most once a second. nextShowTipsTime starts at 0, so the
            // first Update refreshes at once, and each refresh schedules the next one second
            // later.
            if (Time.time > nextShowTipsTime)
            {
                hhhd_medicine.SetActive(MedicineMode.Instance.ShowTips);
                hhhd_power.SetActive(PowerMode.Instance.ShowTips);
                hhhd_contract.SetActive(ContractMode.Instance.ShowTips);
                nextShowTipsTime = Time.time + 1f;
            }
        }
        float nextShowTipsTime = 0;
    }
}
