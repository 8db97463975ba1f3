using com.game.module.GetTrumpEffectView;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GetTrumpEffectViewTests
    {
        [Fact]
        public void TreasureViewShowsADrawnItemAndCallsBackWhenClosed()
        {
            // 3 of item 1001 from a draw, with its description, as the draw's reward view opens it.
            bool done = false;
            CommonGetTreasureView view = Singleton<CommonGetTreasureView>.Instance;
            view.OpenGetSpecialFromChoujiang(1001, 3, () => done = true, true);
            EngineLoop.Frames(5);
            Assert.True(view.IsOpened);
            Assert.Equal("item_1001", view.FindInChild<UILabel>("info/name").text);
            Assert.Equal("item_1001_desc", view.FindInChild<UILabel>("info/desc").text);
            Assert.Equal(1001u, view.FindInChild<ItemContainer>("info/trump").GoodsId);

            EngineLoop.click(view.FindChild("mask"));
            Assert.False(view.IsOpened);
            EngineLoop.Wait(0.6f);
            Assert.True(done);
        }
    }
}
