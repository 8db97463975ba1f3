/*
 * Shows short floating texts in the Ruin scene, such as damage or item notices, one at a time from
 * a queue. AddText queues a text and a world position; Update releases one queued entry every 0.4
 * seconds into a pooled label, moves each shown label upward until it hides itself, and closes the
 * view once the queue is empty and no label is shown. OpenView refuses to open, and drops pending
 * texts, while certain other views are open or the scene is changing.
 */
using System.Collections.Generic;

using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.Warehouse;
using com.game.manager;
using com.game.data;
namespace com.game.module.Ruin
{
    class RuinPropView : BaseView<RuinPropView>
    {
        /// <summary>
        /// One pending entry: the text and the world position where it first appears.
        /// </summary>
        private class RuinTipProperty
        {
            public string m_text;
            public Vector3 m_pos;
        }
        /// <summary>
        /// Wraps one pooled label object; its active state marks whether it is in use, which Update
        /// checks when picking a free one.
        /// </summary>
        private class RuinTipItem
        {
            private float m_length;
            private GameObject m_gameObject;
            private UILabel lab_name;
            public GameObject gameObject
            {
                get { return m_gameObject; }
                set 
                { 
                    m_gameObject = value;
                    lab_name = m_gameObject.FindInChild<UILabel>("name");
                }
            }
            public void SetText(string str)
            {
                lab_name.text = str;
            }
            public void SetPos(Vector3 pos)
            {
                // Resetting the travelled distance gives a reused label its full lifetime again.
                m_length = 0;
                m_gameObject.transform.position = pos;
            }
            public void Show()
            {
                m_gameObject.SetActive(true);
            }
            /// <summary>
            /// The label rises 100 units per second while m_length grows at the same rate; once
            /// m_length passes 50, about half a second later, the label hides itself and becomes
            /// free for reuse.
            /// </summary>
            public void Update()
            {
                if (m_length > 50)
                {
                    m_gameObject.SetActive(false);
                }
                else
                {
                    m_gameObject.SetActive(true);
                }
                m_length += 100 * Time.deltaTime;
                m_gameObject.transform.localPosition = new Vector3(m_gameObject.transform.localPosition.x, m_gameObject.transform.localPosition.y + 100 * Time.deltaTime, m_gameObject.transform.localPosition.z);
            }
        }
        GameObject m_ItemObj;
        float nextTime;
        List<RuinTipItem> itemObjs = new List<RuinTipItem>();
        Queue<RuinTipProperty> items = new Queue<RuinTipProperty>();
        protected override void Init()
        {
            m_ItemObj = FindChild("obj");
            // The template stays hidden; only clones made from it are shown.
            m_ItemObj.SetActive(false);
        }
        public override string url
        {
            get
            {
                return "UI/Ruin/RuinPropView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
        public override void Update()
        {
            // Nothing is advanced during a scene change, so queued texts wait.
            if (Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
            {
                return;
            }
            // Starts true when texts are still queued and is set true by any shown label, so the
            // view stays open while either remains.
            bool isOpened = items.Count > 0;
            if (isOpened && Time.time > nextTime)
            {
                nextTime = Time.time + 0.4f;
                // An inactive label is reused first; a new clone is added under this view only
                // when all labels are in use, so the pool grows to the peak count shown at once.
                RuinTipItem item = itemObjs.Find(it => !it.gameObject.activeSelf);
                if (item == null)
                {
                    item = new RuinTipItem();
                    GameObject newItem = NGUITools.AddChild(gameObject, m_ItemObj);
                    item.gameObject = newItem;
                    itemObjs.Add(item);
                }
                RuinTipProperty rp = items.Dequeue();
                item.SetText(rp.m_text);
                item.SetPos(rp.m_pos);
                
                item.Show();
            }
            foreach (var item in itemObjs)
            {
                if (item.gameObject.activeSelf)
                {
                    isOpened = true;
                    item.Update();
                }
            }
            if (!isOpened)
                CloseView();
        }

        public void AddText(string str, Vector3 pos)
        {
            // The oldest entry is dropped once more than 10 are waiting, so at most 11 texts are
            // queued.
            if (items.Count > 10)
            {
                items.Dequeue();
            }
            items.Enqueue(new RuinTipProperty
            {
                m_pos = pos,
                m_text = str
            });
        }

        public void ClearPGoods()
        {
            // Hides every label along with the queue, so the next Update finds nothing open and
            // closes the view.
            items.Clear();
            foreach (var item in itemObjs)
            {
                item.gameObject.SetActive(false);
            }
        }
        public override void OpenView()
        {
            // While any of these views is open, or during a scene change, the queued texts are
            // discarded and the view stays closed.
            if(Singleton<WarehouseView>.Instance.IsOpened
                || Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened
                || Singleton<Com.Game.Module.LuckDraw.LuckDrawView>.Instance.IsOpened
                || Singleton<com.game.module.ResourceFight.ResourceFightView>.Instance.IsOpened
                || Singleton<com.game.module.map.StartLoadingView>.Instance.IsOpened)
            {
                items.Clear();
                return;
            }
            if (Singleton<com.game.module.map.MapMode>.Instance.IsChangingScene)
            {
                items.Clear();
                return;
            }
            // The open check keeps the base open logic from running again while texts keep
            // arriving.
            if (!IsOpened)
                base.OpenView();
        }
    }
}
