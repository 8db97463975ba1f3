using com.game.module.test;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelView : BaseView<PVPDuelView>
    {
        public override string url { get { return "UI/PvpDuel/PVPDuelView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
    }
}
