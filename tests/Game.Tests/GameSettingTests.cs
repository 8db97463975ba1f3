using com.game.module.GameSetting;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GameSettingTests
    {
        [Fact]
        public void PhaseChangeMaskShowsAndItsCallbackClosesIt()
        {
            // As the map's phase change does: a 1 s mask, closed by the callback.
            GameSettingView view = Singleton<GameSettingView>.Instance;
            GameSettingView.ShowChangePhaseEffect(() => view.CloseView(), 2, 1f);
            EngineLoop.Frames(2);
            Assert.True(view.IsOpened);

            EngineLoop.Wait(1.1f);
            Assert.False(view.IsOpened);
        }
    }
}
