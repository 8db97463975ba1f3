using com.game.module.test;

namespace Com.Game.Module.PvpDuel
{
    /// <summary>The fight panel of the duel copies (PVP duel, brave duel), closed when the fight ends.</summary>
    public class PVPFightView : BaseView<PVPFightView>
    {
        public override string url { get { return "UI/PvpDuel/PVPFightView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.BaseLayer; } }
    }
}
