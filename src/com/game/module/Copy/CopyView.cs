using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy screen: the chapters of the copy tree (a button each, cloned from chapters/grid/item)
    /// and the copy points of the chapter chosen, with the money bar unless _isShowMoney is
    /// cleared (as when a copy is opened from an item's sources). It opens on the chapter of the
    /// copy asked for, else on the one the player chose last, else on the last with an open copy.
    /// </summary>
    public class CopyView : BaseView<CopyView>
    {
        public bool _isShowMoney = true;

        /// <summary>The copy chosen (0: the copies of copyType).</summary>
        public uint copyId;
        public CopyType copyType;

        private UIGrid grid;
        private GameObject chapterItem;

        public override string url
        {
            get { return "UI/Copy/CopyView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return _isShowMoney; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            grid = FindInChild<UIGrid>("chapters/grid");
            chapterItem = FindChild("chapters/grid/item");
            chapterItem.SetActive(false);
        }

        public void OpenView(uint copyId)
        {
            this.copyId = copyId;
            OpenView();
        }

        public void OpenView(CopyType type)
        {
            copyId = 0;
            copyType = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            if (copyId != 0)
            {
                mode.copyMapInfo.curWorldId = mode.GetWorldId(copyId);
                mode.selectedCopyPoint.mapId = copyId;
            }
            else if (mode.copyMapInfo.curWorldId == 0)
            {
                foreach (CopyVo world in mode.GetWorldMapInfo().WorldPointInfoList)
                {
                    if (mode.GetOpenCopyPoints(world.mapId, false).Count > 0)
                    {
                        mode.copyMapInfo.curWorldId = world.mapId;
                    }
                }
            }
            foreach (CopyVo world in mode.GetWorldMapInfo().WorldPointInfoList)
            {
                GameObject item = grid.gameObject.FindChild(world.mapId.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(grid.gameObject, chapterItem);
                    item.name = world.mapId.ToString();
                    item.GetComponent<Button>().onClick = OnChapterClick;
                }
                item.SetActive(true);
                item.FindInChild<UILabel>("name").text = world.name;
                item.GetComponent<Button>().SetHighLightState(world.mapId == mode.copyMapInfo.curWorldId);
            }
            grid.Reposition();
            SelectWorld(mode.copyMapInfo.curWorldId);
            Singleton<CopyPointView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<CopyPointView>.Instance.CloseView();
            Singleton<CopyDetailView>.Instance.CloseView();
            _isShowMoney = true;
        }

        private void OnChapterClick(GameObject go)
        {
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            grid.gameObject.FindChild(mode.copyMapInfo.curWorldId.ToString())?.GetComponent<Button>().SetHighLightState(false);
            go.GetComponent<Button>().SetHighLightState(true);
            SelectWorld(uint.Parse(go.name));
            mode.selectedCopyPoint.mapId = 0;
            mode.DataUpdate(mode.UPDATE_COPY_INFO);
        }

        private void SelectWorld(uint worldId)
        {
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            mode.copyMapInfo.curWorldId = worldId;
        }
    }
}
