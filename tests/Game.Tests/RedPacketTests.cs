/*
 * Checks the red packet screen against the shipped script: the totals and the record of sent
 * packets, a packet opened from the main view's notice and grabbed, and a packet the server
 * refuses to open. RedPacketMode is a singleton, so each test that opens packets clears its notice
 * id list in finally, and the grab test also clears its PacketInfo, so that the next test starts
 * without them.
 */
using Assets.Scripts.com.game.module.RedPacket;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares the AppNet collection, so these tests run one after another.
    /// </summary>
    [Collection("AppNet")]
    public class RedPacketTests
    {
        /// <summary>
        /// Root of the red packet view, with a trailing slash for Text's child paths.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/RedPacketView/";

        private static string Text(string path) => EngineLoop.Find(View + path).GetComponent<UILabel>().text;

        [Fact]
        public void TheRedPacketButtonShowsTheTotalsAndTheRecordOfPacketsSent()
        {
            // Shipped: 88000 diamonds sent in the game; the player sent 500 in 4 packets, got 120 in
            // 3, best luck twice; sent packets of 300 (all 3 taken) and 200 (none of 1).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_hongbao");
                // Waiting for the sent total means the server's data has filled the view before
                // the other totals are read.
                Client.Frames(() => EngineLoop.Find(View + "info/sendMoney")?.GetComponent<UILabel>().text == "500");
                Assert.Equal("3", Text("info/receivePacket"));
                Assert.Equal("2", Text("info/bestLuck"));
                Assert.Equal("88000", Text("info/money"));
                // The single-packet panel stays hidden when the screen is opened from the main
                // view's button.
                Assert.False(EngineLoop.Find(View + "packet").activeSelf);

                Client.Tap(View + "btn_record");
                // Record rows are named 0000, 0001 and so on. Waiting for 0001 means both sent
                // packets are listed: 300 with 3 of 3 taken, and 200 with 0 of 1.
                Client.Frames(() => EngineLoop.Find(View + "record/grid/0001") != null);
                Assert.Equal("300", Text("record/grid/0000/money"));
                Assert.Equal("3/3", Text("record/grid/0000/num"));
                Assert.Equal("0/1", Text("record/grid/0001/num"));
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void APacketOpenedFromTheNoticeIsGrabbedForItsDiamonds()
        {
            // Shipped: packets 7 and 8 new on entering; 7 says "good luck" and gives 30.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            RedPacketMode mode = Singleton<RedPacketMode>.Instance;
            const string notice = "ViewTree/BaseLayer/MainView/bottom/tips/hongbaoTips";
            try
            {
                Client.Frames(() => EngineLoop.Find(notice)?.activeInHierarchy == true);
                Client.Tap(notice);
                Client.Frames(() => EngineLoop.Find(View + "packet/words")?.GetComponent<UILabel>().text == "good luck");
                // Opening packet 7 takes it off the notice list, leaving only 8.
                Assert.Equal(new[] { 8u }, mode.RedPacketTipsIdList);

                Client.Tap(View + "packet/btn_grab");
                Client.Frames(() => Text("packet/diam") == "30");
                // After the grab the button is disabled, so the same packet cannot be grabbed
                // again.
                Assert.False(EngineLoop.Find(View + "packet/btn_grab").GetComponent<Button>().isEnabled);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                mode.RedPacketTipsIdList.Clear();
                // Drops the opened packet, so it is not left in the mode for the next test.
                mode.PacketInfo = null;
                Client.Stop(server);
            }
        }

        [Fact]
        public void APacketTheServerRefusesToOpenWaitsNoMore()
        {
            // Opening packet 7 is refused (code 9).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 54.4\nreply 54.4 u16 9 str x\n");
            RedPacketMode mode = Singleton<RedPacketMode>.Instance;
            const string notice = "ViewTree/BaseLayer/MainView/bottom/tips/hongbaoTips";
            try
            {
                Client.Frames(() => EngineLoop.Find(notice)?.activeInHierarchy == true);
                Client.Tap(notice);
                // The refusal still takes packet 7 off the notice list, so the wait ends there
                // instead of on a view.
                Client.Frames(() => !mode.RedPacketTipsIdList.Contains(7));

                Assert.Equal(new[] { 8u }, mode.RedPacketTipsIdList);
                // No packet info is kept and the view never shows, so nothing is left waiting on
                // the refused packet.
                Assert.Null(mode.PacketInfo);
                Assert.False(EngineLoop.Find(View)?.activeInHierarchy == true);
            }
            finally
            {
                mode.RedPacketTipsIdList.Clear();
                Client.Stop(server);
            }
        }
    }
}
