/*
 * Keeps the chapter's copy list, star boxes and buttons in step with CopyPointMode, which owns the
 * chosen copy and the star data. Init wires the controls once, and HandleAfterOpenView sets the
 * elite toggle and draws. Every later redraw goes through UpdateView, triggered by the toggle, a
 * row click, or the mode's dataUpdated event while the handler is registered. Each row clone is
 * named after its copy id, so redraws hide and reshow rows rather than rebuild them. Box claims
 * and entering a copy are handed to other singletons; the view itself stores only control
 * references.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.LocalVar;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy points of the chosen chapter: the open copies of its common group, or of its elite
    /// group with the elite toggle on, a row each (cloned from points/grid/item: name and stars);
    /// the chapter's three star boxes; the three-star sweep of the chosen copy and the enter
    /// button. It refreshes when the open copies change and then runs updateCallback once.
    /// </summary>
    public class CopyPointView : BaseView<CopyPointView>
    {
        /// <summary>
        /// The elite toggle; its value picks which group of copies UpdateView lists.
        /// </summary>
        public UIToggle ckb_JY;
        public Button btnOk;
        /// <summary>
        /// The three-star button while it is shown, else null.
        /// </summary>
        public Button GuideThreeStarBtn;
        /// <summary>
        /// After Init this holds box0 to box2 in order; OnBoxClick uses a box's index in this list
        /// as its number.
        /// </summary>
        public List<GameObject> boxes = new List<GameObject>();

        private Button btnThreeStar;
        private UIGrid grid;
        /// <summary>
        /// The hidden template row; its clones are named after copy ids.
        /// </summary>
        private GameObject pointItem;

        public override string url
        {
            get { return "UI/Copy/CopyPointView.assetbundle"; }
        }

        protected override void Init()
        {
            ckb_JY = FindInChild<UIToggle>("ckb_JY");
            btnOk = FindInChild<Button>("btn_ok");
            btnOk.onClick = OnEnterClick;
            btnThreeStar = FindInChild<Button>("btn_threestar");
            // Reads the chosen copy when the button is clicked, not when the handler is wired.
            btnThreeStar.onClick = go => Singleton<CopyDetailView>.Instance.Show(Singleton<CopyPointMode>.Instance.selectedCopyPoint.mapId);
            grid = FindInChild<UIGrid>("points/grid");
            pointItem = FindChild("points/grid/item");
            // The template stays hidden, and UpdateView skips it when hiding rows.
            pointItem.SetActive(false);
            // Cleared first, so running Init again does not leave more than three entries.
            boxes.Clear();
            for (int i = 0; i < 3; i++)
            {
                boxes.Add(FindChild("boxes/box" + i));
                boxes[i].GetComponent<Button>().onClick = OnBoxClick;
            }
            // Flipping the toggle redraws the list for the other group.
            EventDelegate.Add(ckb_JY.onChange, UpdateView);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += OnCopyPointUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= OnCopyPointUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            CopyView copyView = Singleton<CopyView>.Instance;
            // When CopyView carries a copy id, the toggle is on exactly when that copy's
            // dungeon-tree parent is the current chapter's elite group. Without a copy id, the
            // toggle follows whether copyType is Elite.
            ckb_JY.value = copyView.copyId != 0 ? mode.GetGroupId(mode.copyMapInfo.curWorldId, true) == (uint)BaseDataMgr.instance.GetSysDungeonTree(copyView.copyId).parentId : copyView.copyType == CopyType.Elite;
            // If the line above changed the toggle, its onChange has already redrawn; this call
            // covers an unchanged value.
            UpdateView();
        }

        private void OnCopyPointUpdated(object sender, int code)
        {
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            // Only copy info and star reward updates redraw; other codes are ignored.
            if (code == mode.UPDATE_COPY_INFO || code == mode.UPDATE_STAR_REWARD)
            {
                UpdateView();
            }
        }

        /// <summary>The rows of the open copies; the one chosen (else the last) lights up.</summary>
        private void UpdateView()
        {
            // Skips drawing while closed; the next open redraws through HandleAfterOpenView.
            if (!IsOpened)
            {
                return;
            }
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            uint worldId = mode.copyMapInfo.curWorldId;
            // With no current chapter (world id 0) the list is empty.
            List<CopyPointVo> points = worldId == 0 ? new List<CopyPointVo>() : mode.GetOpenCopyPoints(worldId, ckb_JY.value);
            // If the chosen copy is not listed, the last listed copy is chosen instead, or 0 when
            // none is listed. Example: with points 101, 102 and 103 and chosen 205, 103 becomes
            // chosen.
            if (!points.Exists(p => p.id == mode.selectedCopyPoint.mapId))
            {
                mode.selectedCopyPoint.mapId = points.Count > 0 ? points[points.Count - 1].id : 0;
            }
            // All rows except the template are hidden first, so rows of copies no longer listed
            // stay hidden.
            foreach (Transform row in grid.transform)
            {
                if (row.gameObject != pointItem)
                {
                    row.gameObject.SetActive(false);
                }
            }
            // guideButton ends as the first listed row's button, or null when there are no rows.
            guideButton = null;
            foreach (CopyPointVo point in points)
            {
                // Rows are found by name, so each copy id keeps one row across redraws, and the
                // click handler is attached only when the row is created.
                GameObject item = grid.gameObject.FindChild(point.id.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, pointItem);
                    item.name = point.id.ToString();
                    item.GetComponent<Button>().onClick = OnPointClick;
                }
                item.SetActive(true);
                item.FindInChild<UILabel>("name").text = point.name;
                item.FindInChild<UILabel>("star").text = mode.GetStarNum(point.id).ToString();
                item.GetComponent<Button>().SetHighLightState(point.id == mode.selectedCopyPoint.mapId);
                if (guideButton == null)
                {
                    guideButton = item.GetComponent<Button>();
                }
            }
            // Called after every row is set, so the grid lays out the final set of rows.
            grid.Reposition();
            for (int i = 0; i < boxes.Count; i++)
            {
                // Each entry's first number goes on its box's num label; with no chapter there are
                // no entries.
                int[][] rewards = worldId == 0 ? new int[0][] : mode.GetWorldBoxes(worldId);
                // Boxes beyond the number of reward entries are hidden, so with no chapter all
                // three are hidden.
                boxes[i].SetActive(i < rewards.Length);
                if (i < rewards.Length)
                {
                    CopyBoxAwardStatus status = mode.GetBoxStatus(worldId, i);
                    boxes[i].FindInChild<UILabel>("num").text = rewards[i][0].ToString();
                    // hhhd is shown only for status Enough and get only for status Get; any other
                    // status shows neither.
                    boxes[i].FindChild("hhhd").SetActive(status == CopyBoxAwardStatus.Enough);
                    boxes[i].FindChild("get").SetActive(status == CopyBoxAwardStatus.Get);
                }
            }
            // The sweep button appears only when the chosen copy's stars reach
            // GET_REWARD_NEED_STAR_NUM.
            bool threeStar = mode.GetStarNum(mode.selectedCopyPoint.mapId) >= CopyConstVo.GET_REWARD_NEED_STAR_NUM;
            btnThreeStar.SetActive(threeStar);
            GuideThreeStarBtn = threeStar ? btnThreeStar : null;
            // With no copy chosen (0), the enter button is hidden.
            btnOk.SetActive(mode.selectedCopyPoint.mapId != 0);
            if (updateCallback != null)
            {
                // The callback is cleared before it runs, so it fires once even if it triggers
                // another redraw.
                OpenViewGuideDelegate callback = updateCallback;
                updateCallback = null;
                callback();
            }
        }

        private void OnPointClick(GameObject go)
        {
            // Row names are copy ids, so the name parses back to the id.
            Singleton<CopyPointMode>.Instance.selectedCopyPoint.mapId = uint.Parse(go.name);
            UpdateView();
        }

        private void OnBoxClick(GameObject go)
        {
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            // IndexOf finds the box because boxes holds the same objects whose buttons Init wired.
            int index = boxes.IndexOf(go);
            // Only a box in status Enough sends the claim; clicks in any other status do nothing.
            if (mode.GetBoxStatus(mode.copyMapInfo.curWorldId, index) == CopyBoxAwardStatus.Enough)
            {
                mode.ApplyStarReward(mode.copyMapInfo.curWorldId, (byte)index);
            }
        }

        /// <summary>Enters the chosen copy as the code enters a map elsewhere; the main screen's copy button opens on it next.</summary>
        private void OnEnterClick(GameObject go)
        {
            uint mapId = Singleton<CopyPointMode>.Instance.selectedCopyPoint.mapId;
            LocalVarManager.SetInt(LocalVarConst.LAST_FIGHT_COPYID, (int)mapId);
            // The copy window is closed before changeScene is asked to load the chosen map.
            Singleton<CopyView>.Instance.CloseView();
            Singleton<MapMode>.Instance.changeScene(mapId, true);
        }
    }
}
