/*
 * A confirmation dialog that adds a "don't ask again" checkbox. Pressing OK with the box ticked
 * records the dialog's cmd in a static list. Later OpenView calls for that cmd skip the dialog and
 * run the OK callback at once. The prefab is cached in a static field after the first asynchronous
 * load, so later dialogs are built without loading it again.
 */
namespace com.game.Public.Confirm
{
    using com.game;
    using com.game.manager;
    using com.game.module;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class ConfirmView2 : ConfirmView
    {
        /// <summary>
        /// Static, so it is shared by every dialog for the life of the process. The shown code only
        /// adds to it, so a suppressed cmd stays suppressed.
        /// </summary>
        private static List<string> NotTipsList;
        protected static UnityEngine.GameObject viewPrefab2;
        /// <summary>
        /// Applied to the checkbox on each UpdateInfo, so the box starts in this state for every
        /// dialog opened after it is set.
        /// </summary>
        public static bool defultCkbValue;
        private UIToggle checkBox;
        private UILabel notTips;

        static ConfirmView2()
        {
            NotTipsList = new List<string>();
            defultCkbValue = false;
        }

        public ConfirmView2()
        {
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void CreateView()
        {
            // Needs viewPrefab2 to be set already, which LoadView and LoadViewCallBack check
            // before calling here.
            this.gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab2);
            this.gameObject.SetActive(true);
            this.Init();
            this.UpdateInfo();
            base.AdjustButtons();
        }

        protected override void Init()
        {
            // The checkbox and label are found before base.Init, so they exist when UpdateInfo
            // writes to them.
            this.checkBox = NGUITools.FindInChild<UIToggle>(this.gameObject, "tanchuang1/notTips/ckb_danxuan_gou");
            this.notTips = NGUITools.FindInChild<UILabel>(this.gameObject, "tanchuang1/notTips/label");
            base.Init();
        }

        public static bool IsNotTips(string str)
        {
            // A linear, case-sensitive search, so only an exact cmd string counts as suppressed.
            return NotTipsList.IndexOf(str) != -1;
        }

        protected override void LoadView()
        {
            // Once cached, the prefab is used directly. Otherwise it is loaded asynchronously and
            // the view is built in LoadViewCallBack.
            if (!(viewPrefab2 == null))
            {
                this.CreateView();
            }
            else
            {
                AssetManager.Instance.LoadAsset<UnityEngine.GameObject>(url2, new LoadAssetFinish<UnityEngine.GameObject>(this.LoadViewCallBack), null, true, true, true);
            }
        }

        protected override void LoadViewCallBack(UnityEngine.GameObject prefab)
        {
            // Only the callback that fills the cache builds the view. The layer setup below runs
            // either way.
            if (viewPrefab2 == null)
            {
                viewPrefab2 = prefab;
                this.CreateView();
            }
            // The guide delegate is one-shot: it is cleared after one call. When it is present,
            // the view goes to the viewport layer instead of the top UI layer.
            if (AfterOpenViewGuideDelegate != null)
            {
                base.SetToLayerViewport();
                AfterOpenViewGuideDelegate();
                AfterOpenViewGuideDelegate = null;
            }
            else
            {
                base.SetToLayerTopUI();
            }
        }

        protected override void OkOnClick(UnityEngine.GameObject go)
        {
            if (this.checkBox.value)
            {
                // The cmd is recorded before base.OkOnClick runs, so the list is already updated
                // when the OK handling happens.
                NotTipsList.Add(this.cmd);
            }
            base.OkOnClick(go);
        }

        protected override void OpenView()
        {
            // For a suppressed cmd, no view is loaded or shown and only the OK callback runs, so a
            // cancel path is never taken.
            if (NotTipsList.IndexOf(this.cmd) != -1)
            {
                if (this.okClickedCallback != null)
                {
                    this.okClickedCallback();
                }
                return;
            }
            base.OpenView();
        }

        protected override void UpdateInfo()
        {
            base.UpdateInfo();
            this.notTips.text = LanguageManager.GetWord("ConfirmView2_100");
            // The box is reset on each refresh, so a tick from an earlier dialog does not carry
            // over.
            this.checkBox.value = defultCkbValue;
            base.UpdateInfo();
        }

        protected static string url2
        {
            get
            {
                // Loaded only when viewPrefab2 is still null.
                return "UI/Confirm/ConfirmView2.assetbundle";
            }
        }
    }
}
