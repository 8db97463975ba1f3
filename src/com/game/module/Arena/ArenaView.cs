/*
 * Shows the Arena asset bundle on the middle layer; OpenArenaMainView only opens it, with no
 * setup.
 */
using com.game.module.test;

namespace Com.Game.Module.Arena
{
    public class ArenaView : BaseView<ArenaView>
    {
        public override string url { get { return "UI/Arena/ArenaView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public void OpenArenaMainView()
        {
            OpenView();
        }
    }
}
