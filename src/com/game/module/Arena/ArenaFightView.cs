using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>The fight panel of one-to-one copies (arena, ShenMoDian).</summary>
    public class ArenaFightView : BaseView<ArenaFightView>
    {
        public override string url { get { return "UI/Arena/ArenaFightView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.BaseLayer; } }
    }
}
