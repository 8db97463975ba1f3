using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RedPacketTests
    {
        [Fact]
        public void HongBaoButtonOpensRedPacketViewWithTheTotalsTheServerGives()
        {
            // Sent 500 diamonds in 4 packets, received 120 in 3, best luck twice.
            GameServer.Server server = Client.Serve(Client.World + "on 54.1\nreply 54.1 u32 500 u32 4 u32 120 u32 3 u16 2\n");
            RedPacketView view = Singleton<RedPacketView>.Instance;
            try
            {
                Client.EnterWorld(server);
                EngineLoop.click(Singleton<MainView>.Instance.FindChild("function/function/nodes/grid/btn_hongbao"));
                Client.Frames(() => Singleton<RedPacketMode>.Instance.Info != null);

                Assert.True(view.IsOpened);
                Assert.Equal(120u, Singleton<RedPacketMode>.Instance.Info.receiveDiam);
                Assert.Equal("500", view.FindInChild<UILabel>("info/sendMoney").text);
                Assert.Equal("3", view.FindInChild<UILabel>("info/receivePacket").text);
                Assert.Equal("2", view.FindInChild<UILabel>("info/bestLuck").text);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void APacketTheServerRefusesToOpenWaitsNoMore()
        {
            // Packets 7 and 8 pushed on entering; opening 7 is refused (code 9).
            GameServer.Server server = Client.Serve(Client.World + "reply 54.3 [ u32 7 | u32 8 ]\non 54.4\nreply 54.4 u16 9 str x\n");
            RedPacketMode mode = Singleton<RedPacketMode>.Instance;
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => mode.RedPacketTipsIdList.Contains(8));
                Assert.True(mode.ShowMainViewTips);

                Singleton<RedPacketControl>.Instance.request4(7);
                Client.Frames(() => !mode.RedPacketTipsIdList.Contains(7));

                Assert.Equal(new[] { 8u }, mode.RedPacketTipsIdList);
                Assert.Null(mode.PacketInfo);
            }
            finally
            {
                mode.RedPacketTipsIdList.Clear();
                Client.Stop(server);
            }
        }
    }
}
