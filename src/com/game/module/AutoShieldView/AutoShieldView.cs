using com.game.autoroad;
using com.game.module.test;

namespace Com.Game.Module.AutoShieldView
{
    /// <summary>
    /// A screen-wide mask shown while the player walks on its own to a target (MainTopRightView);
    /// it closes itself once the walk is over.
    /// </summary>
    public class AutoShieldView : BaseView<AutoShieldView>
    {
        public override string url
        {
            get { return "UI/AutoShield/AutoShieldView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override void Update()
        {
            if (!AutoRoad.intance.isRoading)
            {
                CloseView();
            }
        }
    }
}
