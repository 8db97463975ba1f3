using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using Assets.Scripts.com.game.module.Mount;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MountTests
    {
        /// <summary>
        /// The 66.1 list with mount 10001: level 1, 40 exp, star 0, a zero attribute block (301
        /// bytes, led by the checksum of the rest of the message), the hp talent (cap 200), nothing
        /// in training.
        /// </summary>
        private static string MountList(uint talent = 150)
        {
            MemoryStream rest = new MemoryStream();
            rest.Write(new byte[301], 0, 301);
            PKeyValue.writeLoop(rest, new List<PKeyValue> { new PKeyValue { key = 1, val = talent } });
            PKeyValue.writeLoop(rest, new List<PKeyValue>());
            rest.WriteByte(0);
            return "[ u32 1 u32 10001 u8 0 u8 0 u16 1 u32 40 u8 0 u64 0 u32 " + proto_util.CalcChecksum(rest.ToArray(), 0, 0) +
                " " + string.Join(" ", Enumerable.Repeat("u8 0", 301)) + " [ u32 1 u32 " + talent + " ] [ ] u8 0 ]";
        }

        /// <summary>Enters the world and opens the mount window from the main screen's button, as a tap does.</summary>
        private static Transform OpenMountWindow(GameServer.Server server)
        {
            Client.EnterWorld(server);
            Client.Frames(() => Singleton<MountMode>.Instance.MountList != null);
            EngineLoop.click(Singleton<MainBottomRightView>.Instance.gameObject.transform.Find("btn_mount").gameObject);
            MountView view = Singleton<MountView>.Instance;
            Client.Frames(() => view.IsOpened && view.gameObject.activeSelf);
            EngineLoop.Frames(1);
            return view.gameObject.transform.Find("single");
        }

        // The double-mount tab's list (77.18), which the window also waits for: none.
        private const string DoubleMounts = "\non 77.18\nreply 77.18 [ ]\n";

        [Fact]
        public void MountListAskedOnEnteringTheWorldFillsTheModeAndTheMountWindowShowsIt()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 66.1\nreply 66.1 " + MountList() + DoubleMounts);
            try
            {
                Transform single = OpenMountWindow(server);
                Assert.Equal(150u, Singleton<MountMode>.Instance.MountList[0].talent[0].val);
                Assert.Equal("mount_10001", single.Find("left/grid/0/name").GetComponent<UILabel>().text);
                Assert.Equal("Lv.1", single.Find("lvl").GetComponent<UILabel>().text);
                Assert.Equal("40/100", single.Find("exp/label").GetComponent<UILabel>().text);
                Assert.Equal("150/200", single.Find("talents/0/label").GetComponent<UILabel>().text);
                Assert.Equal("150", single.Find("attrs/0/value").GetComponent<UILabel>().text);
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void FeedingTheMountUpdatesItsExpInTheModeTheFeedScreenAndTheMountWindow()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 66.1\nreply 66.1 " + MountList() + DoubleMounts +
                "on 66.4\nreply 66.4 u16 0 u32 10001 u16 1 u32 90\n");
            try
            {
                Transform single = OpenMountWindow(server);
                EngineLoop.click(single.Find("have/feed").gameObject);
                MountFeedView feed = Singleton<MountFeedView>.Instance;
                Client.Frames(() => feed.IsOpened);
                Assert.Equal("40/100", feed.gameObject.transform.Find("main/top/slider/hh").GetComponent<UILabel>().text);

                // What the feed button sends once goods are picked.
                Singleton<MountControl>.Instance.request66_4(10001, new List<PKeyValue> { new PKeyValue { key = 1001, val = 5 } });
                Client.Frames(() => Singleton<MountMode>.Instance.MountExp == 90);
                Assert.Equal(90u, Singleton<MountMode>.Instance.MountList[0].exp);
                Assert.Equal("90/100", feed.gameObject.transform.Find("main/top/slider/hh").GetComponent<UILabel>().text);
                feed.CloseView();
                Assert.Equal("90/100", single.Find("exp/label").GetComponent<UILabel>().text);
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedFeedShowsItsErrorAndLeavesTheMountAsItWas()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 66.1\nreply 66.1 " + MountList() + "\non 66.4\nreply 66.4 u16 6604 u32 10001 u16 1 u32 90\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => Singleton<MountMode>.Instance.MountList != null);
                Singleton<MountControl>.Instance.request66_4(10001, new List<PKeyValue> { new PKeyValue { key = 1001, val = 5 } });
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 6604"));
                Assert.Contains("[ff0000]Errorcode 6604 is not defined[-]", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal(40u, Singleton<MountMode>.Instance.MountList[0].exp);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TrainingTheMountShowsTheRolledTalentChangesOnTheTrainScreen()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 66.1\nreply 66.1 " + MountList() + DoubleMounts +
                "on 66.5\nreply 66.5 u16 0 u32 10001 bool false [ u32 1 u32 105 | u32 2 u32 97 | u32 3 u32 0 | u32 4 u32 0 ] [ ]\n");
            try
            {
                Transform single = OpenMountWindow(server);
                EngineLoop.click(single.Find("have/btn_develop").gameObject);
                MountTrainView train = Singleton<MountTrainView>.Instance;
                Client.Frames(() => train.IsOpened);
                Transform rows = train.gameObject.transform.Find("train/property");
                Assert.Equal("150/200", rows.Find("0/slider/hh").GetComponent<UILabel>().text);

                // What the train button sends while the soul item is in the bag.
                Singleton<MountControl>.Instance.request66_5(10001, false);
                Client.Frames(() => Singleton<MountMode>.Instance.listTrain.Count == 4);
                Assert.Same(Singleton<MountMode>.Instance.listTrain, Singleton<MountMode>.Instance.MountList[0].talentTmp);
                Assert.Equal("[279800]+5[-]", rows.Find("0/add").GetComponent<UILabel>().text);
                Assert.Equal("[ff0000]-3[-]", rows.Find("1/add").GetComponent<UILabel>().text);
                train.CloseView();
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void RebornOfAMountWithFullTalentsRaisesItsStageAndClosesTheRebornScreen()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 66.1\nreply 66.1 " + MountList(200) + DoubleMounts +
                "on 66.10\nreply 66.10 u16 0 u32 10001 u8 1 [ u32 1 u32 200 ]\n");
            try
            {
                Transform single = OpenMountWindow(server);
                Assert.False(single.Find("have/btn_develop").gameObject.activeSelf);
                EngineLoop.click(single.Find("have/btnReborn").gameObject);
                com.game.module.Mount.MountRebornView reborn = Singleton<com.game.module.Mount.MountRebornView>.Instance;
                Client.Frames(() => reborn.IsOpened);
                Assert.Equal("0MountMode_100 → [279800]1MountMode_100[-]", reborn.gameObject.transform.Find("reborn").GetComponent<UILabel>().text);

                EngineLoop.click(reborn.gameObject.transform.Find("btnReborn").gameObject);
                Client.Frames(() => !reborn.IsOpened);
                Assert.Equal(1, Singleton<MountMode>.Instance.MountList[0].transLvl);
                Assert.Equal("[279800]1MountMode_100[-]", single.Find("rebornTip").GetComponent<UILabel>().text);
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
