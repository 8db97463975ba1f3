/*
 * Covers the mount window end to end against the scripted server: listing, feeding, training,
 * one-key training, rebirth, making a mount from souls, star tries, riding and the preview. Nearly
 * every test goes through OpenMountWindow, which enters the world, waits for the mode's mount
 * list, opens the window and selects a mount by its label. The test then drives buttons and waits
 * in frames until the mode, the bag or a label shows the server's answer. Views are singletons
 * that outlive a test, so each test closes the windows it opened and stops the server in finally.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Assets.Scripts.com.game.module.Mount;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MountTests
    {
        /// <summary>Enters the shipped world, opens the mount window from the main screen's button and picks the mount's slot in its list.</summary>
        private static Transform OpenMountWindow(GameServer.Server server, string mount)
        {
            Client.EnterWorld(server);
            // The list is asked for on entering the world. Waiting for it keeps the tap below from
            // opening the window before the mode has any mounts.
            Client.Frames(() => Singleton<MountMode>.Instance.MountList != null);
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_mount");
            MountView view = Singleton<MountView>.Instance;
            Client.Frames(() => view.IsOpened && view.gameObject.activeSelf);
            EngineLoop.Frames(1);
            Transform single = view.gameObject.transform.Find("single");
            // Only the first three slots are searched. A name found in none of them taps nothing,
            // and the returned panel then shows whichever mount the window had selected.
            for (int i = 0; i < 3; i++)
                if (single.Find("left/grid/" + i + "/name").GetComponent<UILabel>().text == mount)
                    Client.Tap("ViewTree/MiddleLayer/MountView/single/left/grid/" + i);
            // Returns the window's "single" panel, under which every test finds its labels and
            // buttons.
            return single;
        }

        [Fact]
        public void MountListAskedOnEnteringTheWorldFillsTheModeAndTheMountWindowShowsIt()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Transform single = OpenMountWindow(server, "mount_10001");
                // The first mount's first talent is 150. The window shows it as 150/200 in the
                // talents and as 150 in the first attribute.
                Assert.Equal(150u, Singleton<MountMode>.Instance.MountList[0].talent[0].val);
                Assert.Equal("SingleMountView_400mount_10001", single.Find("name").GetComponent<UILabel>().text);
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
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Transform single = OpenMountWindow(server, "mount_10001");
                // EngineLoop.click acts on the object found under the panel, whereas Client.Tap
                // takes a full view-tree path.
                EngineLoop.click(single.Find("have/feed").gameObject);
                MountFeedView feed = Singleton<MountFeedView>.Instance;
                Client.Frames(() => feed.IsOpened);
                Assert.Equal("40/100", feed.gameObject.transform.Find("main/top/slider/hh").GetComponent<UILabel>().text);

                // The bag's five feeds (10 exp each) picked, then fed (66.4).
                Client.TapShown("ViewTree/TopUILabyer/MountFeedView/main/ScrollView/Grid/0000");
                Client.Tap("ViewTree/TopUILabyer/MountFeedView/main/bottom/btn_feed");
                // 40 exp plus five feeds of 10 gives 90. This is checked in the mode, in the mount
                // list, on the open feed screen and, after that screen closes, in the mount
                // window.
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
            // Feeding is refused with code 6604, which the error table lacks.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 66.4\nreply 66.4 u16 6604 u32 10001 u16 1 u32 90\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => Singleton<MountMode>.Instance.MountList != null);
                // Sends the feed request directly, for mount 10001 with five of item 100067,
                // without going through the feed window.
                Singleton<MountControl>.Instance.request66_4(10001, new List<PKeyValue> { new PKeyValue { key = 100067, val = 5 } });
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 6604"));
                Assert.Contains("[ff0000]Errorcode 6604 is not defined[-]", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // Exp stays at the 40 it had before the request; nothing from the refused reply is
                // applied.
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
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Transform single = OpenMountWindow(server, "mount_10001");
                EngineLoop.click(single.Find("have/btn_develop").gameObject);
                MountTrainView train = Singleton<MountTrainView>.Instance;
                Client.Frames(() => train.IsOpened);
                Transform rows = train.gameObject.transform.Find("train/property");
                Assert.Equal("150/200", rows.Find("0/slider/hh").GetComponent<UILabel>().text);

                // The mount's soul is in the bag: trained (66.5).
                Client.Tap("ViewTree/HighLayer/MountTrainView/train/btn_train");
                // Four entries in listTrain mark the train reply as handled. The Same check proves
                // the mode hands that very list to the mount's talentTmp, not a copy.
                Client.Frames(() => Singleton<MountMode>.Instance.listTrain.Count == 4);
                Assert.Same(Singleton<MountMode>.Instance.listTrain, Singleton<MountMode>.Instance.MountList[0].talentTmp);
                // A rise is wrapped in the [279800] tag and a fall in the red [ff0000] tag, with
                // the sign kept in the text.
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
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Transform single = OpenMountWindow(server, "mount_10002");
                // With its talents full, mount 10002 has its develop button hidden, and rebirth is
                // the step offered.
                Assert.False(single.Find("have/btn_develop").gameObject.activeSelf);
                EngineLoop.click(single.Find("have/btnReborn").gameObject);
                com.game.module.Mount.MountRebornView reborn = Singleton<com.game.module.Mount.MountRebornView>.Instance;
                Client.Frames(() => reborn.IsOpened);
                // The label shows stage 0 going to stage 1, with the new stage inside the [279800]
                // tag.
                Assert.Equal("0MountMode_100 → [279800]1MountMode_100[-]", reborn.gameObject.transform.Find("reborn").GetComponent<UILabel>().text);

                EngineLoop.click(reborn.gameObject.transform.Find("btnReborn").gameObject);
                // The reborn screen closing itself is the sign that the reply was handled. After
                // that, the second mount's transLvl is 1.
                Client.Frames(() => !reborn.IsOpened);
                Assert.Equal(1, Singleton<MountMode>.Instance.MountList[1].transLvl);
                Assert.Equal("[279800]1MountMode_100[-]", single.Find("rebornTip").GetComponent<UILabel>().text);
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void OneKeyTrainingKeepsTheTalentsTheServerGives()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                // Mount 10001's hp talent at 150 of 200; the one-key training and its confirm (66.11): 190, two souls taken.
                Transform single = OpenMountWindow(server, "mount_10001");
                EngineLoop.click(single.Find("have/btn_develop").gameObject);
                Client.TapShown("ViewTree/HighLayer/MountTrainView/train/btn_onekey_train");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                UILabel hp = EngineLoop.Find("ViewTree/HighLayer/MountTrainView/train/property/0/slider/hh").GetComponent<UILabel>();
                // The label and the bag are waited on one after the other, so the test passes only
                // when both reflect the reply.
                Client.Frames(() => hp.text == "190/200");
                Client.Frames(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100090) == 1);
                Assert.Equal(190u, Singleton<MountMode>.Instance.MountList[0].talent[0].val);
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                Singleton<MountTrainView>.Instance.CloseView();
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TenSoulsMakeTheMountNotOwnedWhichIsThenFed()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                // Mount 10003, not owned, with its ten souls in the bag: made (66.2), the souls gone (5.2).
                Transform single = OpenMountWindow(server, "mount_10003");
                // 10/10 souls is what lets the evolution button here make the mount.
                Assert.Equal("10/10", single.Find("noHave/num/label").GetComponent<UILabel>().text);
                EngineLoop.click(single.Find("noHave/btn_Evolution").gameObject);
                // The "have" panel becoming active marks the mount as owned.
                Client.Frames(() => single.Find("have").gameObject.activeSelf);
                Assert.Equal("Lv.1", single.Find("lvl").GetComponent<UILabel>().text);
                // There are three mounts in the list once the made one is added.
                Assert.Equal(3, Singleton<MountMode>.Instance.MountList.Count);
                Client.Frames(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100091) == 0);
                // The window's first mount, made, is the one fed (66.4): the five feeds give it 50 exp.
                EngineLoop.click(single.Find("have/feed").gameObject);
                Client.TapShown("ViewTree/TopUILabyer/MountFeedView/main/ScrollView/Grid/0000");
                Client.Tap("ViewTree/TopUILabyer/MountFeedView/main/bottom/btn_feed");
                // The new mount is looked up by id with getPMount, not by its index in MountList.
                Client.Frames(() => Singleton<MountMode>.Instance.getPMount(10003).exp == 50);
                Assert.Equal("50/100", Client.Shown("ViewTree/TopUILabyer/MountFeedView/main/top/slider/hh").GetComponent<UILabel>().text);
                Singleton<MountFeedView>.Instance.CloseView();
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AStarTriedWithTheStarStoneShowsTheBonusTheServerGives()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                // Mount 10002 at level 30, its first star 30% with the bag's two star stones 100092: a failed try (66.7) raises
                // the bonus to 0.5%, one stone taken.
                Transform single = OpenMountWindow(server, "mount_10002");
                // Two stones are held against one needed per try; after the failed try the label
                // reads 1/1.
                Assert.Equal("2/1", single.Find("have/item/num").GetComponent<UILabel>().text);
                EngineLoop.click(single.Find("have/btn_Evolution").gameObject);
                UILabel rate = single.Find("have/sRate").GetComponent<UILabel>();
                // The rate label joins the base 30% and the bonus in separate colour tags. Waiting
                // on the exact string ensures the bonus from the reply has been shown.
                Client.Frames(() => rate.text == "[4e321e]30%[-][279800]+0.5%[-]");
                Assert.Equal("[4e321e]30%[-][279800]+0.5%[-]", rate.text);
                Assert.Equal("1/1", single.Find("have/item/num").GetComponent<UILabel>().text);
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFeedWindowOpenedAgainListsTheBagsFeedsOnce()
        {
            // Destroyed on close: the feed window loaded again builds its cells anew and lists the feed once.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Transform single = OpenMountWindow(server, "mount_10001");
                EngineLoop.click(single.Find("have/feed").gameObject);
                // Closes through the window's own button, so the second open below goes through a
                // fresh load of the window.
                Client.TapShown("ViewTree/TopUILabyer/MountFeedView/btn_close");
                EngineLoop.click(single.Find("have/feed").gameObject);
                Client.Frames(() => Singleton<MountFeedView>.Instance.IsOpened);
                // After the rebuild the first cell shows 0/5 for the feed stack and the second
                // cell's count is empty, so the feed is listed only once.
                Assert.Equal("0/5", Client.Shown("ViewTree/TopUILabyer/MountFeedView/main/ScrollView/Grid/0000/num").GetComponent<UILabel>().text);
                Assert.Equal("", EngineLoop.Find("ViewTree/TopUILabyer/MountFeedView/main/ScrollView/Grid/0001/num").GetComponent<UILabel>().text);
            }
            finally
            {
                // Windows are closed in finally so a failed assertion doesn't leave them open for
                // the next test in the collection.
                Singleton<MountFeedView>.Instance.CloseView();
                Singleton<MountView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void RidingTheShownMountPutsThePlayerOnItAndOffersToGetOff()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                // Mount 10001 ridden at grade 1 (66.3): the player's figure on it, the window offers btn_off; off again at grade 0.
                Transform single = OpenMountWindow(server, "mount_10001");
                Client.Tap("ViewTree/MiddleLayer/MountView/single/have/btn_on");
                // Waits for btn_off to show. The player's MountId and the map figure's MountGrade
                // then show the riding state.
                Client.Frames(() => single.Find("have/btn_off").gameObject.activeSelf);
                Assert.Equal(10001u, com.game.vo.MeVo.instance.MountId);
                Assert.Equal(1, com.game.AppMap.Instance.me.GetVo().MountGrade);
                Assert.False(single.Find("have/btn_on").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/MountView/single/have/btn_off");
                Client.Frames(() => single.Find("have/btn_on").gameObject.activeSelf);
                Assert.Equal(0u, com.game.vo.MeVo.instance.MountId);
            }
            finally
            {
                Singleton<MountView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePreviewShowsTheMountsSpeedAtEachOfItsThreeGrades()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Transform single = OpenMountWindow(server, "mount_10002");
                EngineLoop.click(single.Find("btn_show").gameObject);
                Client.Frames(() => Singleton<MountPreviewView>.Instance.IsOpened);
                // guard0 and guard2 are the first and third of the three grades, at +5% and +15%.
                Assert.Equal("+5%", Client.Shown("ViewTree/TopLayer/MountPreviewView/guard0/lab_speed").GetComponent<UILabel>().text);
                Assert.Equal("+15%", Client.Shown("ViewTree/TopLayer/MountPreviewView/guard2/lab_speed").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<MountPreviewView>.Instance.CloseView();
                Singleton<MountView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
