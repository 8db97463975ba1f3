using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy points of a world: the elite toggle, the star boxes, the three-star sweep and the
    /// enter button. It refreshes when the open copies change and then runs updateCallback once.
    /// </summary>
    public class CopyPointView : BaseView<CopyPointView>
    {
        public UIToggle ckb_JY;
        public Button btnOk;
        public Button GuideThreeStarBtn;
        public List<GameObject> boxes = new List<GameObject>();

        public override string url
        {
            get { return "UI/Copy/CopyPointView.assetbundle"; }
        }

        protected override void Init()
        {
            ckb_JY = FindInChild<UIToggle>("ckb_JY");
            btnOk = FindInChild<Button>("btn_ok");
            GuideThreeStarBtn = FindInChild<Button>("btn_threestar");
            boxes.Clear();
            for (int i = 0; i < 3; i++)
            {
                boxes.Add(FindChild("boxes/box" + i));
            }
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
            UpdateView();
        }

        private void OnCopyPointUpdated(object sender, int code)
        {
            if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO)
            {
                UpdateView();
            }
        }

        private void UpdateView()
        {
            if (updateCallback != null)
            {
                OpenViewGuideDelegate callback = updateCallback;
                updateCallback = null;
                callback();
            }
        }
    }
}
