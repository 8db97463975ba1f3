using System;
using com.game;
using Com.Game.Module.Tips;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// A window: OpenView loads the prefab at url once, places it under its layer and runs Init,
    /// then shows it on top of that layer and runs the open hooks; CloseView runs the close hooks
    /// and hides the window, or destroys it when isDestroy says so. Update runs every frame while
    /// the window is open.
    /// </summary>
    public class BaseView<T> : Singleton<T>, IView where T : new()
    {
        private bool isOpened;
        private bool pendingOpen;
        private bool loading;
        private GameObject initedObject;
        private ViewUpdater updater;

        private GameObject viewObject;

        /// <summary>
        /// The window's object: the loaded prefab, or a child that a host window hands over. A
        /// handed child is set up (Init) at once: hosts call into their sub views before opening
        /// them (AuctionView sets SubBuyView's tab first).
        /// </summary>
        public GameObject gameObject
        {
            get { return viewObject; }
            set
            {
                viewObject = value;
                if (value != null && !loading && initedObject != value)
                {
                    Setup();
                }
            }
        }

        public Transform transform
        {
            get { return gameObject == null ? null : gameObject.transform; }
        }

        /// <summary>
        /// Runs once after the next open, then is cleared (the guide uses it).
        /// </summary>
        public OpenViewGuideDelegate AfterOpenGuideDelegate;
        /// <summary>
        /// Views run it once after their next data refresh, then clear it.
        /// </summary>
        public OpenViewGuideDelegate updateCallback;
        /// <summary>
        /// The button that the guide points at, set by views that offer one.
        /// </summary>
        public Button guideButton;
        /// <summary>
        /// Set by a view while a guided step is closing it (the guide reads it).
        /// </summary>
        public bool IsGuideClose;
        /// <summary>
        /// How a tip was asked for: by the game or by the player's tap.
        /// </summary>
        protected PopupRule popupRule;
        /// <summary>
        /// Played after open when a view's AddOpenTween has set it.
        /// </summary>
        protected TweenPlay showTween;
        private Vector3 clickWorldPos;

        public virtual string url
        {
            get { return null; }
        }

        public virtual ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public virtual ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        /// <summary>
        /// True: the window is destroyed on close and loaded again on the next open.
        /// </summary>
        public virtual bool isDestroy
        {
            get { return false; }
        }

        public virtual bool IsShowMoney
        {
            get { return false; }
        }

        public virtual bool IsFullUI
        {
            get { return false; }
        }

        public virtual int panelID
        {
            get { return 0; }
        }

        public virtual ShowTweenType isShowTween
        {
            get { return ShowTweenType.NONE; }
        }

        public virtual bool IsAdaptive
        {
            get { return false; }
        }

        public virtual bool waiting
        {
            get { return true; }
        }

        public virtual bool isFastestAssetBundleLoad
        {
            get { return true; }
        }

        public virtual bool MoneyViewChangePosition
        {
            get { return false; }
        }

        protected virtual bool FirstOpen
        {
            get { return false; }
        }

        public bool IsOpened
        {
            get { return isOpened; }
        }

        public virtual void OpenView()
        {
            if (gameObject == null)
            {
                pendingOpen = true;
                if (!loading)
                {
                    loading = true;
                    ViewLoader.Load<GameObject>(url, OnPrefabLoaded);
                }
                return;
            }
            OpenLoaded();
        }

        /// <summary>Opens the loaded window; a load finishing opens it through here, not through an override of OpenView.</summary>
        private void OpenLoaded()
        {
            pendingOpen = false;
            // Open already while Init runs: a view's Init may fill what it shows only when open.
            bool wasOpen = isOpened;
            isOpened = true;
            if (initedObject != gameObject)
            {
                gameObject.SetActive(true); // Init's widgets wake as in an open window
                Setup();
                if (!isOpened)
                {
                    return; // closed by its own Init (a first open that only sets the window up)
                }
            }
            gameObject.SetActive(true);
            if (gameObject.transform.parent == ViewTree.Layer(layerType))
            {
                gameObject.transform.SetAsLastSibling();
            }
            ViewManager.Opened(this);
            if (!wasOpen)
            {
                RegisterUpdateHandler();
                AddOpenTween();
                if (showTween != null)
                {
                    showTween.PlayForward();
                }
            }
            HandleAfterOpenView();
            if (IsShowMoney)
            {
                Singleton<com.game.module.main.MoneyView>.Instance.OpenView(gameObject); // the money bar over the window
            }
            if (IsAdaptive)
            {
                SelfAdaptive();
            }
            if (AfterOpenGuideDelegate != null)
            {
                OpenViewGuideDelegate guide = AfterOpenGuideDelegate;
                AfterOpenGuideDelegate = null;
                guide();
            }
        }

        private void Setup()
        {
            initedObject = gameObject;
            // It ticks from the window's holder, so that a window hiding its own object while open (a fight
            // part waiting for its rival) still updates; the one of an earlier object goes.
            if (updater != null)
            {
                UnityEngine.Object.Destroy(updater);
            }
            updater = (gameObject.transform.parent != null ? gameObject.transform.parent.gameObject : gameObject).AddComponent<ViewUpdater>();
            updater.tick = delegate
            {
                if (isOpened)
                {
                    Update();
                }
            };
            Init();
        }

        public virtual void CloseView()
        {
            pendingOpen = false;
            if (!isOpened)
            {
                // A window a host handed over and never opened is hidden (GuildView's rule menu).
                if (gameObject != null)
                {
                    gameObject.SetActive(false);
                }
                return;
            }
            isOpened = false;
            CancelUpdateHandler();
            HandleBeforeCloseView();
            ViewManager.Closed(this);
            if (IsShowMoney)
            {
                Singleton<com.game.module.main.MoneyView>.Instance.CloseView();
            }
            if (gameObject == null)
            {
                return;
            }
            if (isDestroy)
            {
                Destroy();
                Clear();
                UnityEngine.Object.Destroy(gameObject);
                gameObject = null;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void OnPrefabLoaded(GameObject prefab)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, ViewTree.Layer(layerType));
            go.name = prefab.name;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            gameObject = go; // still loading: Init runs at the open
            loading = false;
            if (pendingOpen)
            {
                OpenLoaded();
            }
            else
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// The component at path under the window, or on the window itself for no path.
        /// </summary>
        public T1 FindInChild<T1>(string path = null) where T1 : Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return gameObject.GetComponent<T1>();
            }
            Transform child = gameObject.transform.Find(path);
            return child == null ? null : child.GetComponent<T1>();
        }

        public GameObject FindChild(string path)
        {
            Transform child = gameObject.transform.Find(path);
            return child == null ? null : child.gameObject;
        }

        protected virtual void Init()
        {
        }

        protected virtual void HandleAfterOpenView()
        {
        }

        protected virtual void HandleBeforeCloseView()
        {
        }

        protected virtual void AddOpenTween()
        {
            if (isShowTween != ShowTweenType.NONE)
            {
                com.game.core.TweenOpenView.AddTween(gameObject, isShowTween);
                showTween = gameObject.AddMissingComponent<TweenPlay>();
            }
        }

        public virtual void RegisterUpdateHandler()
        {
        }

        public virtual void CancelUpdateHandler()
        {
        }

        public virtual void DataUpdated(object sender, int code)
        {
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// Runs before an isDestroy window's object is destroyed.
        /// </summary>
        public virtual void Destroy()
        {
        }

        /// <summary>
        /// Runs after Destroy, as an isDestroy window's object goes: the window lets go of what it
        /// built in Init (its slot lists), which the next open builds again.
        /// </summary>
        public override void Clear()
        {
        }

        public virtual void OnReConnect()
        {
        }

        /// <summary>
        /// Where the tap that asked for a tip was, in world space.
        /// </summary>
        protected void SetClickWorldPos(float x, float y)
        {
            clickWorldPos = new Vector3(x, y, 0f);
        }

        /// <summary>
        /// Places an adaptive tip beside the tap, on the side towards the middle of the screen,
        /// by the panel's width.
        /// </summary>
        public virtual void SelfAdaptive()
        {
            Vector3 at = transform.parent.InverseTransformPoint(clickWorldPos);
            float half = GetPanelWidth() / 2f;
            transform.localPosition = new Vector3(at.x > 0f ? at.x - half : at.x + half, at.y, 0f);
        }

        public virtual float GetPanelWidth()
        {
            return 0f;
        }

        public virtual float GetPanelHeight()
        {
            return 0f;
        }

        public virtual void DestroyTest()
        {
        }
    }

    /// <summary>
    /// Sits on a window's object and runs the window's Update each frame while it is active.
    /// </summary>
    public class ViewUpdater : MonoBehaviour
    {
        public Action tick;

        public void Update()
        {
            tick();
        }
    }
}
