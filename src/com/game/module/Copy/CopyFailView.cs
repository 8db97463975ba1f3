using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The screen shown when a copy is lost; its button (and every caller whose hero died) takes
    /// the player back to the city.
    /// </summary>
    public class CopyFailView : BaseView<CopyFailView>
    {
        public override string url
        {
            get { return "UI/Copy/CopyFailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_return").onClick = go => ReviveReturnCity();
        }

        /// <summary>Closes the screen and leaves the copy; the dead hero comes back to life in the city.</summary>
        public void ReviveReturnCity()
        {
            if (IsOpened)
            {
                CloseView();
            }
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
