/*
 * Shows a rules or help popup through a shared static instance, outside the BaseView system. Each
 * ShowWindow overload stores the title, text or panel id and the close callback, then calls
 * OpenView. The first open loads the prefab asynchronously, caches it in a static field,
 * instantiates it under ViewTree.go and runs Init. Later opens reactivate the existing object,
 * reset the scroll area and refresh the text. Text comes from the caller when it is non-empty,
 * otherwise from the SysGuideLimitVo rules for PanelId. CloseView clears the text and title, hides
 * the popup and fires the callback once.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module;

namespace com.game.Public.Rules
{
    /// <summary>
    /// Called at most once per ShowWindow, when the popup is closed.
    /// </summary>
    public delegate void ClosedCallback();

    public class RulesView
    {
        /// <summary>
        /// Static, so the loaded prefab is shared by every RulesView and is fetched only once.
        /// </summary>
        protected static GameObject viewPrefab;
        protected GameObject gameObject;

        protected Button btnClose;
        protected UILabel labTips;
        protected UILabel labTitle;
        private UISprite bg;

        UIScrollView tipScrollview;
        UIPanel scrollPanel;
        /// <summary>
        /// The initial clip offset and scroll position are captured in Init, so OpenView can scroll
        /// back to the top on reopen.
        /// </summary>
        Vector2 Initpos = Vector2.zero;
        Vector3 InitScrollPos = Vector3.zero;


        protected static string url
        {
            get { return "UI/Rules/RulesView.assetbundle"; }
        }
        /// <summary>
        /// Reads false, and ignores writes, until the popup object has been created.
        /// </summary>
        public bool visible
        {
            get
            {
                if (null != gameObject)
                {
                    return gameObject.activeSelf;
                }
                return false;
            }
            set
            {
                if (null != gameObject)
                {
                    gameObject.SetActive(value);
                }
            }
        }

        /// <summary>
        /// CloseView does not clear this. ShowWindow(title, content) with empty content therefore
        /// falls back to whatever PanelId was last set.
        /// </summary>
        public int PanelId { set; get; }
        public string Title { set; get; }
        public string Text { set; get; }
        public ClosedCallback ViewClosedCallback { set; get; }

        protected virtual void Init()
        {

            UIPanel panel = gameObject.GetComponent<UIPanel>();
            panel.depth = 60001;
            btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            labTips = NGUITools.FindInChild<UILabel>(gameObject, "tip/tip");
            labTitle = NGUITools.FindInChild<UILabel>(gameObject, "title_bg/title");
            bg = NGUITools.FindInChild<UISprite>(gameObject, "bg");
            tipScrollview = NGUITools.FindInChild<UIScrollView>(gameObject, "tip");
            scrollPanel = tipScrollview.GetComponent<UIPanel>();
            // Captured before any user scrolling, as the reset point for later opens.
            Initpos = scrollPanel.clipOffset;
            InitScrollPos = tipScrollview.gameObject.transform.position;
            btnClose.onClick = CloseOnClick;
            UpdateInfo();

        }

        protected void UpdateInfo()
        {
            labTips.text = string.Empty;
            // Caller text takes priority, and in that case Title is used as given, even if null.
            if (Text != null && Text.Length > 0)
            {
                labTips.text = Text;
                labTitle.text = Title;
            }
            else
            {
                SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)PanelId);
                if (vo != null)
                {
                    // A rules value of "0" is treated as having no text.
                    if (vo.rules != "0")
                    {
                        labTips.text = vo.rules;
                    }
                    else
                    {
                        labTips.text = string.Empty;
                    }
                }
                // ShowWindow(int) leaves Title unchanged, and CloseView nulls it, so a popup
                // opened that way after a close gets the localized default title.
                if (string.IsNullOrEmpty(Title))
                {
                    labTitle.text = LanguageManager.GetWord("RulesView_100");
                }
                else
                {
                    labTitle.text = Title;
                }
            }
            // Background height follows the label height with a cap. A label of 200 gives 370 <
            // 450, so the height is 350. A label of 300 gives 470, which is capped to 450.
            bg.height = labTips.height + 170 >= 450 ? 450 : labTips.height + 150;
            SetToLayerTopUI();
        }

        protected void SetToLayerTopUI()
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }

        protected void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        public static RulesView instance = new RulesView();

        public void ShowWindow(string title, string content, ClosedCallback callback = null)
        {
            Title = title;
            Text = content;
            ViewClosedCallback = callback;
            OpenView();
        }

        public void ShowWindow(string title, int panel, ClosedCallback callback = null)
        {
            Title = title;
            PanelId = panel;
            ViewClosedCallback = callback;
            OpenView();
        }

        public void ShowWindow(int panel, ClosedCallback callback = null)
        {
            PanelId = panel;
            ViewClosedCallback = callback;
            OpenView();
        }

        protected virtual void LoadViewCallBack(GameObject prefab)
        {
            // Only the first completed load stores the prefab and creates the view.
            if (null == viewPrefab)
            {
                viewPrefab = prefab;
                CreateView();
            }
            SetToLayerTopUI();
        }

        protected virtual void CreateView()
        {
            // Parents a new instance under the shared view root, then wires and fills it through
            // Init.
            gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
            gameObject.SetActive(true);
            Init();
        }

        protected virtual void LoadView()
        {
            if (null == viewPrefab)
            {
                // The load is asynchronous. CreateView runs from LoadViewCallBack once the asset
                // arrives.
                AssetManager.Instance.LoadAsset<GameObject>(RulesView.url, LoadViewCallBack);
            }
            else
            {
                CreateView();
            }
        }

        protected virtual void OpenView()
        {
            if (null == gameObject)
            {
                LoadView();
            }
            else
            {
                gameObject.SetActive(true);
                // Scrolls the tip area back to the position recorded in Init, so a reused popup
                // never opens mid-scroll.
                scrollPanel.clipOffset = Initpos;
                tipScrollview.gameObject.transform.position = InitScrollPos;
                UpdateInfo();
            }
        }

        protected virtual void CloseView()
        {
            // Clearing Text makes the next open without content use the PanelId lookup.
            Text = null;
            Title = null;
            gameObject.SetActive(false);
            if (null != ViewClosedCallback)
            {
                ViewClosedCallback();
                // Cleared after invoking, so a later close without a new callback does not repeat
                // it.
                ViewClosedCallback = null;
            }
        }
    }
}
