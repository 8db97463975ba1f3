namespace com.game.Public.Hud
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One floating head text: a label placed at the item's start position, shown for its
    /// totalShowTime and then handed back to HeadInfoItemPool.
    /// </summary>
    public class HeadInfoItem
    {
        private readonly GameObject go;
        private readonly UILabel label;

        public HeadInfoItem(GameObject parent)
        {
            go = NGUITools.AddChild(parent);
            go.name = "HeadInfoItem";
            label = go.AddComponent<UILabel>();
        }

        public void SetValue(HeadInfoItemVO vo)
        {
            label.text = vo.value;
            label.fontSize = vo.labelSize;
            go.transform.position = vo.startPosition;
            go.SetActive(true);
            vp_Timer.In(vo.totalShowTime, () =>
            {
                go.SetActive(false);
                HeadInfoItemPool.Instance.Release(this);
            });
        }
    }

    /// <summary>Reuses head text items: GetInfoItem takes a free one or makes a new one.</summary>
    public class HeadInfoItemPool
    {
        public static HeadInfoItemPool Instance = new HeadInfoItemPool();

        private readonly Stack<HeadInfoItem> free = new Stack<HeadInfoItem>();
        private GameObject root;

        public HeadInfoItem GetInfoItem()
        {
            if (free.Count > 0)
            {
                return free.Pop();
            }
            if (root == null)
            {
                root = new GameObject("HeadInfoItemPool");
                Object.DontDestroyOnLoad(root);
            }
            return new HeadInfoItem(root);
        }

        public void Release(HeadInfoItem item)
        {
            free.Push(item);
        }
    }
}
