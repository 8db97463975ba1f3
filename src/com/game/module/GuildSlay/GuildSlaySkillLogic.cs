/*
 * Runs the guild slay skill board: a grid of cells that the player links by pressing and dragging
 * across neighbouring cells of the same type. Each cell is a GuildSlaySkillItem whose hit test
 * uses a shared viewport radius. SetData assigns server elements to cells by name and clears the
 * selection. OnClick grows the chain under its rules, lights the link sprites and reports the
 * summed damage through the callback. GetLink returns the chosen cells' coordinates, and DoHelp
 * animates a hint along one possible chain.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;


namespace com.game.module.GuildSlay
{
    class GuildSlaySkillLogic
    {
        public delegate void OnCallbackValue(uint value);

        /// <summary>
        /// Called with the summed hurt of the current chain, or 0 after SetData.
        /// </summary>
        OnCallbackValue onCallbackValue;
        GameObject linkObj;
        List<GuildSlaySkillItem> items = new List<GuildSlaySkillItem>();
        /// <summary>
        /// True while a press gesture is in progress; the first cell of a new gesture clears the
        /// old chain.
        /// </summary>
        private bool isLink;
        /// <summary>
        /// The chosen cells in selection order; every cell in it has the type of the first.
        /// </summary>
        List<GuildSlaySkillItem> selectItem = new List<GuildSlaySkillItem>();
        GameObject helpObj;
        List<UITweener> tweens = new List<UITweener>();
        private TweenPlay tPlay;
        /// <summary>
        /// Set on the first DoHelp call, so the hint can play only once per instance.
        /// </summary>
        private bool DoHelpOk;

        public GuildSlaySkillLogic(GameObject skillObj, GameObject linkObj, GameObject helpObj, OnCallbackValue callback)
        {
            onCallbackValue = callback;
            this.linkObj = linkObj;
            this.helpObj = helpObj;
            helpObj.SetActive(false);
            tPlay = helpObj.AddMissingComponent<TweenPlay>();
            // Each child of skillObj becomes one cell, in child order; DoHelp scans cells in this
            // order.
            for (int i = 0; i < skillObj.transform.childCount; i++)
            {
                items.Add(new GuildSlaySkillItem(skillObj.transform.GetChild(i).gameObject));
            }
            var container = skillObj.GetComponent<UIWidgetContainer>();
            container.onPress = OnPress;
            container.onDrag = OnDrag;
        }

        void OnDrag(GameObject go, Vector2 delta)
        {
            // Dragging adds whichever cell lies under the pointer, so sweeping across cells
            // extends the chain.
            var item = items.Find(it => it.CheckPoint(Input.mousePosition));
            if (item != null)
            {
                OnClick(item);
            }
        }

        void OnPress(GameObject go, bool state)
        {
            if (state)
            {
                var item = items.Find(it => it.CheckPoint(Input.mousePosition));
                if (item != null)
                {
                    OnClick(item);
                }
                else
                {
                    // Pressing outside every cell drops the current chain.
                    isLink = false;
                    ClearSelectItems();
                }
            }
            else
            {
                // Releasing ends the gesture but keeps the chain, so GetLink can still read it.
                isLink = false;
            }
        }

        public void SetData(List<PCustomDataType.PGuildSlayElem> map)
        {
            ClearSelectItems();
            foreach (var data in map)
            {
                // Cells are matched by name x*10+y; element x=2, y=3 goes to the cell named "23".
                items.Find(it => it.gameObject.name.Equals((data.x * 10 + data.y).ToString())).Data = data;
            }
            onCallbackValue(0);
        }

        void OnClick(GuildSlaySkillItem item)
        {
            helpObj.SetActive(false);
            if (!isLink)
            {
                ClearSelectItems();
                isLink = true;
            }
            // Ignores cells that are already chosen or have no data.
            if (selectItem.Contains(item) || item.Data == null) return;
            if (selectItem.Count > 0)
            {
                // A new cell must touch the last chosen cell, diagonals included; a gap of more
                // than 1 in x or y is rejected.
                if (Mathf.Abs(selectItem[selectItem.Count - 1].Data.x - item.Data.x) > 1 ||
                    Mathf.Abs(selectItem[selectItem.Count - 1].Data.y - item.Data.y) > 1) return;
            }
            // Only cells of the first cell's type can join the chain.
            if (selectItem.Count == 0 || selectItem[0].Data.type == item.Data.type)
            {
                selectItem.Add(item); item.IsSelect = true;
            }
            else
            {
                return;
            }

            if (selectItem.Count > 1)
            {
                var v1 = item.Data.x * 10 + item.Data.y;
                var v2 = selectItem[selectItem.Count - 2].Data.x * 10 + selectItem[selectItem.Count - 2].Data.y;
                // The link sprite key puts the smaller cell number first, so cells 34 and 23 both
                // give key 2334. A child with that name must exist under linkObj.
                var key = v1 * 100 + v2;
                if (v1 > v2) key = v2 * 100 + v1;
                linkObj.transform.Find(key.ToString()).gameObject.SetActive(true);
            }

            // Sums the configured hurt of every chosen cell, not only the new one.
            uint value = 0;
            foreach (GuildSlaySkillItem selectItem in selectItem)
            {
                value += selectItem.elemVo.hurt;
            }
            onCallbackValue(value);
        }

        void ClearSelectItems()
        {
            foreach (GuildSlaySkillItem item in selectItem)
            {
                item.IsSelect = false;
            }
            selectItem.Clear();
            ClearLink();
        }

        void ClearLink()
        {
            foreach (Transform t in linkObj.transform)
            {
                t.gameObject.SetActive(false);
            }
        }

        public List<PCustomDataType.PKeyValue> GetLink()
        {
            var rs = new List<PCustomDataType.PKeyValue>();
            // Each entry carries x as key and y as val, in selection order.
            foreach (GuildSlaySkillItem item in selectItem)
            {
                var kv = new PCustomDataType.PKeyValue();
                kv.key = item.Data.x;
                kv.val = item.Data.y;
                rs.Add(kv);
            }
            return rs;
        }

        public void DoHelp()
        {
            if (DoHelpOk) return;
            DoHelpOk = true;

            foreach (UITweener t in tweens)
            {
                Object.Destroy(t);
            }
            tweens.Clear();
            var chain = new List<GuildSlaySkillItem>();
            // The hint always starts from the first cell of element type 1 in child order, and no
            // hint plays if none exists.
            var first = items.Find(t => t.Data != null && t.Data.type == 1);
            if (first == null) return;
            chain.Add(first);
            var count = 0;
            // A single greedy pass: a cell joins only if it is adjacent to, and the same type as,
            // the last added cell at the moment it is visited. Earlier cells are not revisited, so
            // count always equals chain.Count − 1.
            foreach (var item in items)
            {
                var lastAdded = chain[count];
                if (item == lastAdded) continue;
                if (chain.Contains(item)) continue;
                if (item.Data == null || lastAdded.Data.type != item.Data.type) continue;
                if (Mathf.Abs(lastAdded.Data.x - item.Data.x) > 1 || Mathf.Abs(lastAdded.Data.y - item.Data.y) > 1) continue;
                chain.Add(item);
                count++;
            }
            if (chain.Count > 1)
            {
                helpObj.SetActive(true);
                for (int i = 0; i < chain.Count - 1; i++)
                {
                    var skillToSkill = helpObj.AddComponent<TweenTransform>();
                    skillToSkill.from = chain[i].gameObject.transform;
                    skillToSkill.to = chain[i + 1].gameObject.transform;
                    // Each step waits 0.5 s per preceding step; a chain of three cells moves at 0
                    // s and 0.5 s.
                    skillToSkill.delay = i * 0.5f;
                    skillToSkill.duration = 0.5f;
                    tweens.Add(skillToSkill);
                }
                var alpha = helpObj.AddComponent<TweenAlpha>();
                // Hides the hint instantly (zero duration) once the last move has had time to
                // start. For a chain of three, count is 2 and the hint hides at 1.0 s.
                alpha.delay = count * 0.5f;
                alpha.duration = 0.0f;
                alpha.to = 0;
                tweens.Add(alpha);
                tPlay.PlayForward();
            }
        }
    }

    /// <summary>
    /// Wraps one board cell: its icon, its selection marker and the element data assigned by the
    /// server.
    /// </summary>
    class GuildSlaySkillItem
    {
        public delegate void GuildSlaySkillItemDelegate(GuildSlaySkillItem item);

        public GameObject gameObject;
        public UISprite icon;
        GameObject select;
        PCustomDataType.PGuildSlayElem data;
        public SysGuildSlayElemVo elemVo;
        Camera uiCamera;
        /// <summary>
        /// Squared viewport-space hit radius shared by every cell; it is computed once, from the
        /// first cell constructed.
        /// </summary>
        static float distance;

        public GuildSlaySkillItem(GameObject itemObj)
        {
            gameObject = itemObj;
            var container = itemObj.GetComponent<UIWidgetContainer>();
            icon = itemObj.FindInChild<UISprite>("icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            select = itemObj.FindChild("select");
            uiCamera = gameObject.layer.FindCameraForLayer();
            // Squared viewport distance from the cell's centre to a local offset of (25, 25),
            // measured once and reused by every later cell.
            if (distance <= 0)
                distance = (uiCamera.WorldToViewportPoint(gameObject.transform.TransformPoint(new Vector3(25, 25))) - uiCamera.WorldToViewportPoint(gameObject.transform.position)).sqrMagnitude;
        }

        public PCustomDataType.PGuildSlayElem Data
        {
            get { return data; }
            set
            {
                data = value;
                // Looks up the element config by type and sets the icon from it, so the assigned
                // value must not be null.
                elemVo = BaseDataMgr.instance.GetDataById<SysGuildSlayElemVo>(data.type);
                icon.spriteName = elemVo.icon.ToString();
            }
        }

        public bool IsSelect
        {
            get { return select.activeSelf; }
            set { select.SetActive(value); }
        }

        public bool CheckPoint(Vector3 position)
        {
            position = uiCamera.ScreenToViewportPoint(position);
            var ownPosition = uiCamera.WorldToViewportPoint(gameObject.transform.position);
            // Ignores depth and compares the pointer and the cell centre in viewport x/y only.
            position.z = ownPosition.z = 0;
            var m = (position - ownPosition).sqrMagnitude;
            return (m < distance);
        }
    }
}
