/*
 * Shows a popup built from a prefab that is loaded once and then shared by every instance. Show
 * stores its arguments in fields, then OpenView marks the alert open, and LoadView either builds
 * at once from the cached prefab or waits for ViewLoader to call LoadViewCallBack. CreateView adds
 * the copy under ViewTree.go. Init then finds the label and buttons and hooks their clicks,
 * UpdateInfo fills the texts and AdjustButtons hides buttons. The layer and the guide delegate are
 * handled only in LoadViewCallBack, so only on the path that loads the prefab.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// One alert: the tip and up to three buttons (OK, Cancel, the close cross). A button closes
    /// the alert and then runs its callback. Every alert has its own object, made from the shared
    /// prefab, so several can be open at once.
    /// </summary>
    public class ConfirmView
    {
        /// <summary>
        /// Shared by all alerts; it is null until the first load finishes, then reused so later
        /// alerts skip loading.
        /// </summary>
        protected static GameObject viewPrefab;
        /// <summary>
        /// Runs once after the next alert is loaded, then is cleared (the guide uses it).
        /// </summary>
        public static OpenViewGuideDelegate AfterOpenViewGuideDelegate;

        /// <summary>
        /// This alert's own copy of the prefab; it is null before CreateView and again after
        /// CloseView.
        /// </summary>
        public GameObject gameObject;
        public UILabel labTips;
        public Button btnOk;
        public Button btnCancel;
        public Button btnClose;
        /// <summary>
        /// Set true before the prefab may have loaded, so it is already true while a load is
        /// pending.
        /// </summary>
        public bool isOpen;

        /// <summary>
        /// The Show arguments are kept in these fields because building the view may wait for the
        /// asynchronous load.
        /// </summary>
        protected string cmd;
        protected string tips;
        protected string okLabel;
        protected string cancelLabel;
        protected bool showCancel;
        protected bool showClose;
        protected ClickCallback okClickedCallback;
        protected ClickCallback cancelClickedCallback;
        protected ClickCallback closeClickedCallback;
        protected NGUIText.Alignment alignment;

        protected static string url
        {
            get { return "UI/Confirm/ConfirmView.assetbundle"; }
        }

        /// <summary>
        /// All fields are set before OpenView, because with a cached prefab CreateView runs inside
        /// that call and reads them.
        /// </summary>
        internal void Show(string tips, string cmd, ClickCallback ok, string okLabel, bool showCancel, ClickCallback cancel, string cancelLabel, bool showClose, ClickCallback close, NGUIText.Alignment alignment)
        {
            this.alignment = alignment;
            this.tips = tips;
            this.cmd = cmd;
            okClickedCallback = ok;
            this.okLabel = okLabel;
            this.showCancel = showCancel;
            cancelClickedCallback = cancel;
            this.cancelLabel = cancelLabel;
            this.showClose = showClose;
            closeClickedCallback = close;
            OpenView();
        }

        protected virtual void OpenView()
        {
            isOpen = true;
            LoadView();
        }

        protected virtual void LoadView()
        {
            if (viewPrefab != null)
            {
                CreateView();
            }
            else
            {
                ViewLoader.Load<GameObject>(url, LoadViewCallBack);
            }
        }

        /// <summary>
        /// CreateView runs here only if no prefab was cached yet. The guide delegate is then called
        /// once and cleared, and the view goes to the Viewport layer instead of TopUI.
        /// </summary>
        protected virtual void LoadViewCallBack(GameObject prefab)
        {
            if (viewPrefab == null)
            {
                viewPrefab = prefab;
                CreateView();
            }
            if (AfterOpenViewGuideDelegate != null)
            {
                SetToLayerViewport();
                AfterOpenViewGuideDelegate();
                AfterOpenViewGuideDelegate = null;
            }
            else
            {
                SetToLayerTopUI();
            }
        }

        protected virtual void CreateView()
        {
            gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
            gameObject.SetActive(true);
            // Init must come first, because UpdateInfo and AdjustButtons use the label and buttons
            // it finds.
            Init();
            UpdateInfo();
            AdjustButtons();
        }

        protected virtual void Init()
        {
            labTips = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/tip");
            btnOk = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_queding");
            btnCancel = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_quxiao");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_close");
            // Plain assignment replaces any earlier handler on each button.
            btnOk.onClick = OkOnClick;
            btnCancel.onClick = CancelOnClick;
            btnClose.onClick = CloseOnClick;
        }

        protected virtual void UpdateInfo()
        {
            labTips.text = tips;
            labTips.alignment = alignment;
            // A null or empty label falls back to the LanguageManager word, so passing null gives
            // the default OK and Cancel texts.
            btnOk.label.text = string.IsNullOrEmpty(okLabel) ? LanguageManager.GetWord("ConfirmView.Ok") : okLabel;
            btnCancel.label.text = string.IsNullOrEmpty(cancelLabel) ? LanguageManager.GetWord("ConfirmView.Cancel") : cancelLabel;
        }

        /// <summary>
        /// The OK button is never hidden here; only Cancel and the close cross follow the flags.
        /// </summary>
        protected void AdjustButtons()
        {
            btnCancel.gameObject.SetActive(showCancel);
            btnClose.gameObject.SetActive(showClose);
        }

        protected void SetToLayerViewport()
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
        }

        protected void SetToLayerTopUI()
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }

        protected virtual void OkOnClick(GameObject go)
        {
            // isOpen is already false, and the object is queued for destruction, when the callback
            // runs.
            CloseView();
            if (okClickedCallback != null)
            {
                okClickedCallback();
            }
        }

        protected virtual void CancelOnClick(GameObject go)
        {
            CloseView();
            if (cancelClickedCallback != null)
            {
                cancelClickedCallback();
            }
        }

        protected virtual void CloseOnClick(GameObject go)
        {
            CloseView();
            if (closeClickedCallback != null)
            {
                closeClickedCallback();
            }
        }

        /// <summary>
        /// A second call only clears isOpen again, since gameObject is null by then.
        /// </summary>
        public virtual void CloseView()
        {
            isOpen = false;
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
                gameObject = null;
            }
        }
    }
}
