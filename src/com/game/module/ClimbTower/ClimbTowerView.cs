/*
 * Top-level tower window. It loads its asset bundle and binds the main, info and reward sub views
 * to the Main, Info and Reward children. Main is initialised and opened at once, while Info and
 * Reward start hidden. The isUpdate flag given to OpenView is handed to the mode: false requests
 * fresh tower info on open. Closing closes the sub views and clears the flag; destroying also
 * destroys and clears them.
 */
using UnityEngine;
using com.game.data;
using Proto;
using com.game.vo;
using com.game.module.test;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerView : BaseView<ClimbTowerView>
    {
        public bool isUpdate = false;
        public ClimbTowerView()
        {
        }

        public override string url { get { return "UI/ClimbTower/ClimbTowerView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override int panelID { get { return 19; } }
        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            ClimbTowerMainView.Instance.gameObject = FindChild("Main");
            ClimbTowerMainView.Instance.Init();
            ClimbTowerMainView.Instance.OpenView();

            ClimbTowerInfoView.Instance.gameObject = FindChild("Info");
            ClimbTowerInfoView.Instance.gameObject.SetActive(false);
            ClimbTowerInfoView.Instance.Init();

            ClimbTowerRewardView.Instance.gameObject = FindChild("Reward");
            ClimbTowerRewardView.Instance.gameObject.SetActive(false);
            ClimbTowerRewardView.Instance.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
            ClimbTowerMainView.Instance.Destroy();
            ClimbTowerMainView.Instance.Clear();
            ClimbTowerInfoView.Instance.Clear();
            ClimbTowerRewardView.Instance.Clear();
        }

        protected override void HandleAfterOpenView()
        {
            // The mode keeps this flag for the main view's refresh and for TryOpen.
            ClimbTowerMode.Instance.isUpdate = isUpdate;
            if (!isUpdate)
            {
                ClimbTowerMode.Instance.GetTowerInfo();
            }
            // The update handler is registered only after the main view has finished Init.
            if (ClimbTowerMainView.Instance.isInit)
            {
                ClimbTowerMainView.Instance.RegisterUpdateHandler();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Cleared first so a later TryOpen sends no request until a new open sets the flag.
            ClimbTowerMode.Instance.isUpdate = false;
            ClimbTowerMainView.Instance.CloseView();
            ClimbTowerInfoView.Instance.CloseView();
            ClimbTowerRewardView.Instance.CloseView();
        }

        public void OpenView(bool isUpdate = false)
        {
            this.isUpdate = isUpdate;
            base.OpenView();
        }

        /// <summary>
        /// Sends a tower info request only while the mode's isUpdate flag is set.
        /// </summary>
        public void TryOpen()
        {
            if (ClimbTowerMode.Instance.isUpdate)
            {
                ClimbTowerMode.Instance.GetTowerInfo();
            }
        }
    }
}
