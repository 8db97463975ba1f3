using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// A part of a window that the window builds over one of its children (buildView) and shows
    /// or hides itself; OnRegiest and OnRemove subscribe and unsubscribe while it is shown.
    /// </summary>
    public class SimpleView
    {
        public GameObject gameObject;
        protected bool isInit;
        private bool registered;

        /// <summary>
        /// The same object as gameObject; null once the screen it belongs to is gone.
        /// </summary>
        public GameObject view
        {
            get { return gameObject; }
        }

        public Transform transform
        {
            get { return gameObject == null ? null : gameObject.transform; }
        }

        public virtual ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public void buildView(GameObject go)
        {
            // A new object (its window built again after a close that destroyed it) is set up anew.
            if (!isInit || go != gameObject)
            {
                gameObject = go;
                Init();
                isInit = true;
            }
        }

        public virtual void Show()
        {
            if (gameObject == null)
            {
                return;
            }
            gameObject.SetActive(true);
            if (!registered)
            {
                registered = true;
                OnRegiest();
            }
        }

        public void Hide()
        {
            if (registered)
            {
                registered = false;
                OnRemove();
            }
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        public T FindInChild<T>(string path = null) where T : Component
        {
            if (string.IsNullOrEmpty(path))
            {
                return gameObject.GetComponent<T>();
            }
            Transform child = gameObject.transform.Find(path);
            return child == null ? null : child.GetComponent<T>();
        }

        public GameObject FindChild(string path)
        {
            Transform child = gameObject.transform.Find(path);
            return child == null ? null : child.gameObject;
        }

        protected virtual void Init()
        {
        }

        /// <summary>Lets go of what the part holds when its window closes; parts that keep state override it.</summary>
        public virtual void Clear()
        {
        }

        protected virtual void OnRegiest()
        {
        }

        protected virtual void OnRemove()
        {
        }
    }
}
