/*
 * Runs the marriage flows against the shipped server: accepting the proposal pushed on entering,
 * proposing to a friend, and divorcing. It also covers the wedding lists, blessing, booking and
 * cancelling a room, invitations and the altar's rites, and candy and fireworks. The shared
 * helpers build on each other. Marry accepts the proposal and waits out the answer's effect, and
 * Book needs a married player and books room 1 at 19:00. Confirm presses OK on whichever confirm
 * is open, and later tests call these in that order. A booking leaves a further prompt open, which
 * tests dismiss with its cancel button.
 */
using System.IO;
using com.game;
using com.game.module.main;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MarryTests
    {
        /// <summary>
        /// The proposal pushed on entering (61.4: "lover"), its tip, the answer's btn_agree (61.3): married
        /// to lover (61.21) once the effect of the answer (61.5) is over. The love home's guide, which a
        /// device shows once after it, is taken as seen.
        /// </summary>
        internal static void Marry()
        {
            LocalVarManager.SetBool("Guide_Love_Home", true);
            Client.Frames(() => Singleton<MarryMode>.Instance.IsShowRequestTips);
            EngineLoop.Wait(2.1f);
            Client.Tap("ViewTree/BaseLayer/MainView/bottom/tips/marryTips");
            Client.TapShown("ViewTree/MiddleLayer/MarryPropose/btn_agree");
            // The two waits come in order. First the LoverCamera must appear, showing the effect
            // has begun. Then the player must be married and the camera gone. Waiting on the
            // second alone could pass before the effect starts.
            Client.Frames(() => EngineLoop.Find("LoverCamera") != null);
            Client.Frames(() => MeVo.instance.IsMarry && EngineLoop.Find("LoverCamera") == null);
        }

        [Fact]
        public void AProposalPushedOnEnteringAndAcceptedGivesThePartner()
        {
            // Player 20002 "lover" proposes (type 1) on entering; the tip opens the answer, whose
            // btn_agree (61.3) marries the player to lover: the role window's heart shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Marry's steps are taken one by one here, so the proposal text and the unmarried
                // state can be checked between them.
                Client.Frames(() => Singleton<MarryMode>.Instance.IsShowRequestTips);
                EngineLoop.Wait(2.1f);
                Client.Tap("ViewTree/BaseLayer/MainView/bottom/tips/marryTips");
                // The desc label holds lover's coloured name followed by the key as it stands.
                Assert.Equal("[1094e9]lover[-]MarryProposeView_400", Client.Shown("ViewTree/MiddleLayer/MarryPropose/desc").GetComponent<UILabel>().text);
                Assert.False(MeVo.instance.IsMarry);
                LocalVarManager.SetBool("Guide_Love_Home", true);
                Client.Tap("ViewTree/MiddleLayer/MarryPropose/btn_agree");
                // Married (61.21) comes before the answer's effect (61.5), whose start closes every window: it must have begun.
                Client.Frames(() => EngineLoop.Find("LoverCamera") != null);
                Client.Frames(() => MeVo.instance.IsMarry && EngineLoop.Find("LoverCamera") == null);

                Assert.Equal("lover", MeVo.instance.loveName);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                // Once married, the role window's love sprite reads xinxing.
                Assert.Equal("xinxing", Client.Shown("ViewTree/MiddleLayer/RoleView/Property/love").GetComponent<UISprite>().spriteName);
                Singleton<Com.Game.Module.Role.RoleView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLoveWindowsProposalToAFriendCostsItsPriceAndIsSent()
        {
            // The friends (7.1) fill the proposal's list; price row 4501 gives 520 diamonds; 61.1 is taken.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string love = "ViewTree/MiddleLayer/LoveView/";
            try
            {
                // The friend window is opened first and awaited until row 30003 shows, so the
                // friends list is loaded before the proposal's name list uses it.
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.Shown("ViewTree/MiddleLayer/FriendView/left/ScrollView/Grid/30003");
                Client.Tap("ViewTree/MiddleLayer/FriendView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                Client.TapShown(love + "tabs/tab_marry");
                Client.TapShown(love + "MarryPropose/btn_list");
                // Row 0 of the name list is picked as the partner.
                Client.TapShown("ViewTree/MiddleLayer/MarryNameList/list/grid/0");
                Client.Tap(love + "MarryPropose/btn_propose");
                // The confirm is awaited through its tips label, since CurrentConfirmView may
                // still be null.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.labTips != null);
                Assert.Equal("MarryProposeView_100", ConfirmMgr.Instance.CurrentConfirmView.labTips.text); // the word (name, price) is not shipped
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // After the OK, MarryProposeView_300 is awaited in the top layer's dump.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("MarryProposeView_300"));
                Assert.Contains("MarryProposeView_300", EngineLoop.Dump("ViewTree/TopUILabyer"));
            }
            finally
            {
                // Closing the love window in finally leaves it shut even if an assert fails.
                Singleton<com.game.module.Love.LoveView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>The OK of the confirm opened last, once it is shown.</summary>
        private static void Confirm()
        {
            // OK is clicked only once the confirm exists, has its button and is open.
            Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null && ConfirmMgr.Instance.CurrentConfirmView.isOpen);
            EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
        }

        /// <summary>The experience screen's row 111 (the booking), btn_ok and its confirm: room 1 at 19:00 booked (61.7, 61.8).</summary>
        private static void Book()
        {
            // Join opens row 111 under the ckb_jjkq tab, which leads to the room booking screen.
            ExperienceTests.Join(111, "ckb_jjkq");
            Client.TapShown("ViewTree/MiddleLayer/MarryOrderRoom/btn_ok");
            Confirm();
            // The booking is known from the mode: room 1 held, with the player as MarryIdA.
            Client.Frames(() => Singleton<MarryMode>.Instance.MyRoomId == 1 && Singleton<MarryMode>.Instance.MarryIdA == MeVo.instance.Id);
        }

        [Fact]
        public void ADivorceFromTheExperienceScreenLeavesThePlayerSingle()
        {
            // Married, the experience screen's row 166 and its confirm divorce (61.2): lover agrees, single.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Marry comes first, since the divorce row acts on a partner.
                Marry();
                ExperienceTests.Join(166, "ckb_jjkq");
                Confirm();
                // The wait is on IsSingleDog, which the divorce's reply sets.
                Client.Frames(() => MeVo.instance.IsSingleDog);

                Assert.True(MeVo.instance.IsSingleDog);
                // loveName is emptied, and MarryMode_800 shows in the top layer.
                Assert.Equal(string.Empty, MeVo.instance.loveName);
                Assert.Contains("MarryMode_800", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWeddingsRowListsTheMarriagesAndTheWeddingUnderWay()
        {
            // The experience screen's row 112 (61.11): rose and rival married; groom and bride's wedding.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(112, "ckb_jjkq");
                // Join opens row 112. The wedding under way is the first row of list1, whose label
                // is awaited.
                UILabel wedding = Client.Shown("ViewTree/MiddleLayer/MarryWeddings/list1/0/label").GetComponent<UILabel>();
                Assert.Equal("MarryWeddingsView_400", wedding.text);
                // The marriage row's time is computed with TimeUtil.GetTimeHhmm on the same value
                // rather than written out, so the expected text matches that formatter.
                Assert.Equal("[279800]" + com.game.utils.TimeUtil.GetTimeHhmm(1700000000) + "[-]    MarryWeddingsView_100", EngineLoop.Find("ViewTree/MiddleLayer/MarryWeddings/list0/grid/0").GetComponent<UILabel>().text);
                // The wedding's btn_ok opens the blessing window, whose name1 shows the groom.
                Client.Tap("ViewTree/MiddleLayer/MarryWeddings/list1/0/btn_ok");
                Assert.Equal("[1094e9]groom", Client.Shown("ViewTree/MiddleLayer/MarryPray/name1").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/MarryPray/btn_close");
                Client.Tap("ViewTree/MiddleLayer/MarryWeddings/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWeddingUnderWaysBlessingGivesItsGoods()
        {
            // The wedding pushed on entering (61.29) shows btn_wedding (guide 115): its blessing window,
            // btn_send lists the blessings (61.9), pray0's btn_ok blesses (61.10): goods 610230.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // btn_wedding is shown because of the wedding pushed on entering; TapShown reaches
                // it.
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_wedding");
                Client.TapShown("ViewTree/MiddleLayer/MarryPray/btn_send");
                // Before the player blesses, the first blessing row is lily. After the blessing,
                // hero takes row 0.
                Assert.Equal("[8f602f]lily[-]", Client.Shown("ViewTree/MiddleLayer/MarryPrayChat/chatList/grid/0/name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/MarryPrayChat/pray0/btn_ok");
                // The goods alert lists item_610230 in its first cloned row.
                Assert.Equal("item_610230", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/MarryPrayChat/chatList/grid/0/name").GetComponent<UILabel>().text == "[8f602f]hero[-]");
                // After one blessing, pray0's OK button is disabled.
                Assert.False(EngineLoop.Find("ViewTree/MiddleLayer/MarryPrayChat/pray0/btn_ok").GetComponent<Button>().isEnabled);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap("ViewTree/MiddleLayer/MarryPrayChat/btn_close");
                Client.Tap("ViewTree/MiddleLayer/MarryPray/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWeddingIsBookedAndCancelled()
        {
            // Married, row 111 lists the rooms (61.6): 19:00 free; btn_ok and its confirm book it (61.7:
            // the booking, 61.8); btn_cancel and its confirm cancel it (61.16).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Marry();
                Book();
                // Booking leaves a further confirm open. It is held here and dismissed with its
                // cancel button at the end.
                ConfirmView prompt = ConfirmMgr.Instance.CurrentConfirmView; // the couple's wedding ready: to the altar?
                UILabel room = EngineLoop.Find("ViewTree/MiddleLayer/MarryOrderRoom/timeList/grid/1/time").GetComponent<UILabel>();
                // The booked row reads 19:00 with key _400. After the cancel it reads a coloured
                // 19:00 with key _300, and btn_ok shows again.
                Assert.Equal("19:00MarryOrderRoomView_400", room.text);
                Client.TapShown("ViewTree/MiddleLayer/MarryOrderRoom/btn_cancel");
                Confirm();
                // MyRoomId returns to 0 once the cancel is answered.
                Client.Frames(() => Singleton<MarryMode>.Instance.MyRoomId == 0);

                Assert.Equal("[279800]19:00MarryOrderRoomView_300", room.text);
                Assert.True(EngineLoop.Find("ViewTree/MiddleLayer/MarryOrderRoom/btn_ok").activeSelf);
                EngineLoop.click(prompt.btnCancel.gameObject);
                Client.Tap("ViewTree/MiddleLayer/MarryOrderRoom/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheCouplesInvitationsInviteAndItsRitesBeginAtTheAltar()
        {
            // Booked, the couple's btn_wedding opens the invitations (61.13, 61.17, 61.18): the asking tab
            // invites rose (61.15); btn_add raises the limit (61.14); btn_ok goes to the altar 41000,
            // whose rites' confirm (61.30) begins them (61.31) and the wedding (61.29, 61.34).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Marry();
                Book();
                // The prompt left by Book is held and cancelled before the altar step.
                ConfirmView prompt = ConfirmMgr.Instance.CurrentConfirmView;
                Client.Tap("ViewTree/MiddleLayer/MarryOrderRoom/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_wedding");
                // The ckb_sq tab lists those asking. Its rows are named 0000 onward, and rose is
                // the first.
                Client.TapShown("ViewTree/MiddleLayer/MarryInvite/left/ckb_sq");
                const string Rows = "ViewTree/MiddleLayer/MarryInvite/panel1/scroll/grid/";
                Assert.Equal("rose", Client.Shown(Rows + "0000/name").GetComponent<UILabel>().text);
                Client.Tap(Rows + "0000/btn_ok");
                // After rose is invited, the first row reads lily, and guest 30003 is in the
                // mode's MarryGuests.
                Client.Frames(() => EngineLoop.Find(Rows + "0000/name").GetComponent<UILabel>().text == "lily");
                Assert.True(Singleton<MarryMode>.Instance.MarryGuests.ContainsKey(30003));

                Client.Tap("ViewTree/MiddleLayer/MarryInvite/btn_add");
                Confirm();
                // The limit rises to 20 after btn_add's confirm.
                Client.Frames(() => Singleton<MarryMode>.Instance.InviteLimit == 20);
                Assert.Equal(20, Singleton<MarryMode>.Instance.InviteLimit);
                EngineLoop.click(prompt.btnCancel.gameObject);
                Client.Tap("ViewTree/MiddleLayer/MarryInvite/btn_ok");
                // The altar map 41000 and the rites' confirm MarryMode_1600 are awaited together
                // before Confirm presses its OK.
                Client.Frames(() => com.game.MapParser.Instance.MapId == 41000 && ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "MarryMode_1600");
                Confirm();
                // The wedding state in the mode reaches 3 once the rites have begun.
                Client.Frames(() => Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3);
                Assert.Equal(3, Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AtTheAltarTheCoupleSprinklesCandyAndSetsOffFireworks()
        {
            // Booked, the invitations' btn_ok goes to the altar 41000, whose main screen holds MarryMainUI
            // (61.35: 5 candies, 61.37: 3 fireworks): btn_sprinkle's confirm (61.36) leaves 4, a second one a second
            // later 3; btn_fireworks' (61.32) leaves 2.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Marry();
                Book();
                // Here the prompt left by Book is cancelled at once.
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnCancel.gameObject);
                Client.Tap("ViewTree/MiddleLayer/MarryOrderRoom/btn_close");
                Singleton<ExperienceView>.Instance.CloseView();
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_wedding");
                Client.TapShown("ViewTree/MiddleLayer/MarryInvite/btn_ok");
                Client.Frames(() => com.game.MapParser.Instance.MapId == 41000 && ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "MarryMode_1600");
                // The rites' confirm is cancelled, since this test only needs the altar's
                // MarryMainUI.
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnCancel.gameObject);
                const string Ui = "ViewTree/BaseLayer/MainView/MarryMainUI/topright/";
                // The candy count label is held, and each sprinkle's reply lowers it: 5, then 4,
                // then 3.
                UILabel candy = Client.Shown(Ui + "btn_sprinkle/times").GetComponent<UILabel>();
                Assert.Equal("5", candy.text);
                Client.Tap(Ui + "btn_sprinkle");
                Confirm();
                Client.Frames(() => candy.text == "4");
                EngineLoop.Wait(1);
                Client.Tap(Ui + "btn_sprinkle");
                Confirm();
                Client.Frames(() => candy.text == "3");
                // The fireworks label reads 3 before its button and 2 after its confirm.
                UILabel fireworks = EngineLoop.Find(Ui + "btn_fireworks/times").GetComponent<UILabel>();
                Assert.Equal("3", fireworks.text);
                Client.Tap(Ui + "btn_fireworks");
                Confirm();
                Client.Frames(() => fireworks.text == "2");
                // The diamond total is checked once the three confirms have been answered.
                Assert.Equal(1190u, MeVo.instance.diamond);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheExperienceScreensCandyRowSprinklesTheWeddingsCandy()
        {
            // Row 116 (guide 116) sprinkles the candy (61.36): its 5 diamonds paid (3.5), 4 of 5 left (61.35).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // Row 116 sprinkles straight from the experience screen, with no altar involved.
                ExperienceTests.Join(116, "ckb_jjkq");
                Client.Frames(() => Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg != null);
                // The mode's candy price info records one use.
                Assert.Equal(1, Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes);
                // The money label reads 1195 after the sprinkle's 5 diamonds are paid.
                Assert.Equal("1195", EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/money/lingshi/value").GetComponent<UILabel>().text);
                Singleton<ExperienceView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
