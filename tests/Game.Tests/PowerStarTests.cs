using com.game;
using com.game.module.PowerStar;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PowerStarTests
    {
        [Fact]
        public void TheStarScreenShowsTheServersStarsAndAHitMovesThem()
        {
            // 7 free hits left, stars 1 and 2 shown, order [2], 1 refresh made, 3 buys left; the hit leaves 6 and star 1 alone.
            GameServer.Server server = Client.Serve(Client.World + "on 56.1\nreply 56.1 u8 1 [ ]\n" +
                "on 57.1\nreply 57.1 u32 7 [ u16 1 | u16 2 ] [ u16 2 ] u8 0 i32 1 u32 3\n" +
                "on 57.2\nreply 57.2 u16 0 u32 6 [ u16 1 ] [ u16 2 ] u8 1\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                PowerStarMode mode = Singleton<PowerStarMode>.Instance;
                mode.info = null;
                // As the star button of the power bag opens it.
                PowerStarView view = Singleton<PowerStarView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.info != null && view.IsOpened);
                Assert.Equal(new ushort[] { 1, 2 }, mode.info.showList);
                Assert.Equal("PowerStarView_2007/10", view.FindInChild<UILabel>("leftTop/lab_freeNum").text);
                Assert.Equal("20", view.FindInChild<UILabel>("xh_val").text);
                Assert.Equal("star_2", view.FindInChild<UILabel>("worldPos/item2/name").text);
                Assert.Equal("500", view.FindInChild<UILabel>("worldPos/item1/value").text);

                Singleton<PowerStarControl>.Instance.StarHit(2);
                Client.Frames(() => mode.info.remTimes == 6);
                Assert.Equal(1, mode.info.recoIndex);
                Assert.Equal("PowerStarView_2006/10", view.FindInChild<UILabel>("leftTop/lab_freeNum").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
