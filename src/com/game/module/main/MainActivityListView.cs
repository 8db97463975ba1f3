/*
 * Shows a popup grid of shortcut buttons that open other game features. Init registers each
 * feature key with a background image and a name image in the activity tables; the benefit tables
 * are filled only through SetBenefitImage. setItems grows a button pool by cloning the sign-in
 * button, renames each visible button to its key, lays the buttons out three per row and sets
 * their icons. A click dispatches on the button's name, closes every view, opens the chosen
 * feature and then closes this popup.
 */
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using Com.Game.Module.ClimbTower;
using com.game.module.DailyGoal;
using com.game.module.LoginAward;
using com.game.module.test;
using com.game.manager;
using com.game.module.Mail;
using Com.Game.Module.Adventure;
using Com.Game.Module.TopList;
using com.game.sound;
using com.game.utils;
using UnityEngine;
using com.game.data;
using System.Collections.Generic;
using Com.Game.Module.Exploration;

namespace com.game.module.main
{
    public class MainActivityListView : BaseView<MainActivityListView>
    {
        private GameObject btnObj;
        List<string> activityFuncNames = new List<string>();
        Dictionary<string, string> activityBgImages = new Dictionary<string, string>();
        Dictionary<string, string> activityNameImages = new Dictionary<string, string>();
        List<string> benefitFuncNames = new List<string>();
        Dictionary<string, string> benefitBgImages = new Dictionary<string, string>();
        Dictionary<string, string> benefitNameImages = new Dictionary<string, string>();
        private List<Button> activityButtons;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        /// <summary>
        /// Order here sets button order. dzfc and dmdb share images; keys must be unique, because
        /// Dictionary.Add throws on a duplicate.
        /// </summary>
        protected override void Init()
        {
            SetActivityImage("wxt", "icon_fyb", "wangxiantai");
            SetActivityImage("dzfc", "icon_dzfc", "douzhanfachang");
            SetActivityImage("dmdb", "icon_dzfc", "douzhanfachang");

            initView();
        }
        private void SetActivityImage(string key, string bgImage, string nameImage)
        {
            activityFuncNames.Add(key);
            activityBgImages.Add(key, bgImage);
            activityNameImages.Add(key, nameImage);
        }
        private void SetBenefitImage(string key, string bgImage, string nameImage)
        {
            benefitFuncNames.Add(key);
            benefitBgImages.Add(key, bgImage);
            benefitNameImages.Add(key, nameImage);
        }
        /// <summary>
        /// The sign-in button is both the first pool entry and the template that setItems clones.
        /// </summary>
        private void initView()
        {
            activityButtons = new List<Button>();
            btnObj = FindChild("btn_qiandao");
            Button signInButton = btnObj.GetComponent<Button>();
            activityButtons.Add(signInButton);
            signInButton.onClick = this.activityItemOnClick;
            UIWidgetContainer bgBtn = FindInChild<UIWidgetContainer>("background");
            bgBtn.onClick += tipbgOnClick;
        }
        /// <summary>
        /// Dispatch uses go.name, which setItems overwrote with the feature key; an unknown name
        /// opens nothing but still closes all views and this popup.
        /// </summary>
        private void activityItemOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            switch (go.name)
            {
                case "mrfl":
                    Singleton<DailyGoalView>.Instance.OpenView();
                    break;
                case "qd":
                    // Sign-in opens only when OpenLevelLimitManager reports feature 16 as open.
                    if (OpenLevelLimitManager.CheckOpenState(16, true))
                        Singleton<LoginAwardView>.Instance.OpenView();
                    break;
                case "dljl":
                    Singleton<ActivityView>.Instance.OpenView();
                    break;
                case "dzfc":
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                case "youjian":
                    Singleton<MailView>.Instance.OpenView();
                    break;
                case "fyb":
                    Singleton<ArenaView>.Instance.OpenArenaMainView();
                    break;
                case "phb":
                    Singleton<TopListView>.Instance.OpenView();
                    break;
                case "wxt":
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                    break;
                case "dmdb":
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
            }
            CloseView();
        }
        public void openBenefitView()
        {
            setItems(benefitFuncNames, benefitBgImages, benefitNameImages);
        }
        public void openActivityView()
        {
            setItems(activityFuncNames, activityBgImages, activityNameImages);
        }
        /// <summary>
        /// The pool only grows: it clones as many buttons as the list is short of, and it hides
        /// surplus buttons instead of destroying them.
        /// </summary>
        private void setItems(List<string> FuncNames,Dictionary<string, string> bgImages, Dictionary<string, string> nameImages) 
        {
            OpenView();
            int count = activityButtons.Count;
            int newLen = FuncNames.Count;
            // Clones get the template's name, parent and identity transform plus the NGUI layer,
            // and are wired to the same click handler.
            for (int i = 0; i < (newLen - count); i++)
            {
                GameObject newGo = GameObject.Instantiate(btnObj);
                newGo.gameObject.name = btnObj.gameObject.name;
                newGo.transform.parent = btnObj.transform.parent.transform;
                newGo.transform.localPosition = Vector3.zero;
                newGo.transform.localRotation = Quaternion.identity;
                newGo.transform.localScale = Vector3.one;
                NGUITools.SetLayer(newGo, LayerMask.NameToLayer("NGUI"));
                Button newBtn = newGo.GetComponent<Button>();
                newBtn.onClick = this.activityItemOnClick;
                activityButtons.Add(newBtn);
            }
            for (int i = 0; i < activityButtons.Count; i++)
            {
                if (i < newLen) 
                {
                    var funcName = FuncNames[i];
                    activityButtons[i].SetActive(true);
                    activityButtons[i].gameObject.name = funcName;
                    // i % 3 gives the column and i / 3 the row: x = -90 + 80 × column, y = 88.5 -
                    // 100 × row. For i = 4 that is column 1, row 1, position (-10, -11.5).
                    var row = i % 3;
                    var lan = i / 3;
                    activityButtons[i].gameObject.transform.localPosition = new Vector3(-90 + row * 80, 88.5f - lan * 100, 0);
                    // The background sprite uses bgImage + "_2" and bgImage + "_1"; the third
                    // sprite is the name image.
                    Singleton<MainView>.Instance.SetFuncIcon(activityButtons[i], bgImages[funcName] + "_2", bgImages[funcName] + "_1", nameImages[funcName]);
                }
                else
                {
                    activityButtons[i].SetActive(false);
                }
                
            }
            
        }
        private void tipbgOnClick(GameObject go)
        {
            CloseView();
        }
        /// <summary>
        /// Returns the first active button whose name matches the given feature key, or null when
        /// none is shown.
        /// </summary>
        public Button GetGuideButton(string name)
        {
            for (int i = 0; i < activityButtons.Count; i++)
            {
                if (activityButtons[i].name == name && activityButtons[i].gameObject.activeInHierarchy)
                {
                    return activityButtons[i];
                }
            }
            return null;
        }
    }
}
