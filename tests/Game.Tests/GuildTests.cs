/*
 * Exercises the guild screens against the scripted server: the join list, creation, the member and
 * apply tabs, activity rows, renaming, the guild boss and the depot. The static helpers build on
 * one another and are shared with other test classes. OpenList waits for the listed guilds,
 * CreateGuild uses it to found "newfam" and waits until the window names it, and OpenActivity
 * calls CreateGuild and then opens one activity row. Leave resets only the client's guild state.
 * Some tests append "on"/"reply" lines to Client.Shipped to change the server's answers; tests
 * that check which requests went out pass a ServerLog to Client.Serve and search its text.
 */
using System.IO;
using com.game.vo;
using Com.Game.Module.Guild;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The AppNet collection makes xUnit run these tests one at a time alongside the other screen
    /// tests, since they all drive the same singletons and view tree.
    /// </summary>
    [Collection("AppNet")]
    public class GuildTests
    {
        /// <summary>
        /// The view paths end in "/" so child paths are appended directly.
        /// </summary>
        private const string Join = "ViewTree/MiddleLayer/GuildJoinView/";
        /// <summary>
        /// Window is public because the guard and guild battle tests open views through the guild
        /// window.
        /// </summary>
        public const string Window = "ViewTree/MiddleLayer/GuildNewView/";
        private const string Depot = "ViewTree/MiddleLayer/GuildDepotView/";

        /// <summary>
        /// Text reads the label immediately without waiting, so callers first wait with
        /// Client.Frames wherever the text comes from a server reply.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        /// <summary>The guild button on the main screen lists the guilds.</summary>
        public static void OpenList()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_zongpai");
            // The wait is for item_0001, the second row, so at least two guilds are listed before
            // tests read item_0000 and item_0001.
            Client.Frames(() => EngineLoop.Find(Join + "guildlist/ScrolView/grid/item_0001") != null);
        }

        /// <summary>From the main screen: the player creates "newfam" by the list's form.</summary>
        public static void CreateGuild(bool listed = false)
        {
            // Pass listed = true only when the join list is already open, as the list test does
            // after checking its rows.
            if (!listed) OpenList();
            Client.Tap(Join + "btn_create");
            EngineLoop.type(EngineLoop.Find(Join + "create/inp_zongpaimingcheng"), "newfam");
            Client.Tap(Join + "create/btn_create");
            // The confirm dialog is loaded only after the create tap, so its OK button is awaited
            // before it is tapped.
            Client.Frames(() => EngineLoop.Find("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding") != null);
            Client.Tap("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
            // The window shows the name only after the server's creation reply is handled, so
            // guildId and guildPosition are set once this returns.
            Client.Frames(() => EngineLoop.Find(Window + "info/info/guildname/value")?.GetComponent<UILabel>().text == "newfam");
        }

        /// <summary>Opens the guild window's activity tab and the row of the guide id (its place in the shipped rows).</summary>
        public static void OpenActivity(string row)
        {
            // A guild is always created first, so callers must start on the main screen with no
            // guild and must call Leave afterwards.
            CreateGuild();
            Client.Tap(Window + "function/ckb_activity");
            // Rows are named like "0007_20" and are filled only after the tab opens, hence the
            // wait for the row.
            Client.Frames(() => EngineLoop.Find(Window + "activity/ScrolView/grid/" + row) != null);
            Client.Tap(Window + "activity/ScrolView/grid/" + row + "/btn_open");
        }

        /// <summary>
        /// Leave closes the guild window and zeroes the player's guild id and position. It sends
        /// nothing to the server, so the next test starts guildless on the client.
        /// </summary>
        public static void Leave()
        {
            Singleton<GuildView>.Instance.CloseView();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
        }

        [Fact]
        public void TheGuildButtonListsTheGuildsAndCreatingOneOpensItsWindow()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenList();
                Assert.Equal("fam", Text(Join + "guildlist/ScrolView/grid/item_0000/fmlname"));
                Assert.Equal("18/40", Text(Join + "guildlist/ScrolView/grid/item_0000/num"));
                Assert.Equal("grey", Text(Join + "guildlist/ScrolView/grid/item_0001/owner"));

                CreateGuild(true);
                // The shipped creation reply makes the player the president of guild 77.
                Assert.Equal(77u, MeVo.instance.guildId);
                Assert.Equal((byte)GuildPosition.President, MeVo.instance.guildPosition);
                // After a successful creation the join view is gone and the guild window takes its
                // place.
                Assert.Null(EngineLoop.Find(Join));
                Assert.Equal("2/30", Text(Window + "info/info/membernum/value"));

                Client.Tap(Window + "function/ckb_member");
                Client.Frames(() => EngineLoop.Find(Window + "member/memberlist/ScrolView/grid/item_0001/rolename")?.GetComponent<UILabel>().text == "ann");
                // The member tab hides the info panel, since the window's tabs share one area.
                Assert.False(EngineLoop.Find(Window + "info").activeSelf);
                Assert.Equal("ann", Text(Window + "member/memberlist/ScrolView/grid/item_0001/rolename"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOneKeyApplyMarksTheGuildsAppliedTo()
        {
            // Shipped (31.44): applied to "fam" and "wolves", so the selected guild's apply greys.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenList();
                // The apply button starts enabled for the selected guild, which has not yet been
                // applied to.
                Button apply = EngineLoop.Find(Join + "btn_apply_enter").GetComponent<Button>();
                Assert.True(apply.isEnabled);
                Client.Tap(Join + "btn_onekey_apply");
                // The button greys only once the server's 31.44 answer marks the selected guild as
                // applied to.
                Client.Frames(() => !apply.isEnabled);
                Assert.False(apply.isEnabled);
                Client.Tap(Join + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOneKeyApplyMarksOnlyTheGuildsItAppliedTo()
        {
            // The one-key apply (31.44) applied to "wolves" only: its apply greys, "fam"'s stays on.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 31.44\nreply 31.44 u16 0 [ u32 56 ]\n");
            try
            {
                OpenList();
                Button apply = EngineLoop.Find(Join + "btn_apply_enter").GetComponent<Button>();
                Client.Tap(Join + "btn_onekey_apply");
                // Selecting the second row, the guild in the reply, greys the apply button once
                // the reply is handled.
                Client.Tap(Join + "guildlist/ScrolView/grid/item_0001");
                Client.Frames(() => !apply.isEnabled);
                // Selecting the first row, which is not in the reply, turns the button back on
                // right after the tap.
                Client.Tap(Join + "guildlist/ScrolView/grid/item_0000");
                Assert.True(apply.isEnabled);
                Client.Tap(Join + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSkillsRowShowsTheGuildsSkillsAndLearnsTheNextLevel()
        {
            // Shipped: six skills at level 1 (31.36); btn_learn learns the first's level 2 (31.37).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/GuildSkillView/";
            try
            {
                OpenActivity("0007_20");
                UILabel name = Client.Shown(view + "right/skillname").GetComponent<UILabel>();
                // The right pane's name has two spaces before "Lv." and the left rows have one, so
                // each label is matched exactly as shown.
                Client.Frames(() => name.text == "skill_310101  Lv.1");
                Assert.Equal("skill_310601 Lv.1", Text(view + "left/310601/lock/name"));
                Client.Tap(view + "right/btn_learn");
                Client.Frames(() => name.text == "skill_310101  Lv.2");
                // Left rows are named by the skill's level id, so after learning, the first
                // skill's row is found under 310102 instead of 310101.
                Assert.Equal("skill_310101 Lv.2", Text(view + "left/310102/lock/name"));
                Client.Tap(view + "btn_close");
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePrayRowPraysAndTheTiersGreyWhenAllPraysAreDone()
        {
            // Shipped: 1 of 3 prays done (31.39); the first tier prays (31.40), and all 3 are done.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/GuildQifu/info/";
            try
            {
                OpenActivity("0008_21");
                // Tiers are the numbered children 1 to 3 under info; the first stays enabled while
                // prays remain.
                Button pray = Client.Shown(view + "1/btn_ok").GetComponent<Button>();
                Assert.True(pray.isEnabled);
                Assert.Equal("1000", Text(view + "1/btn_ok/label"));
                Button last = EngineLoop.Find(view + "3/btn_ok").GetComponent<Button>();
                Client.Tap(view + "1/btn_ok");
                // With all 3 prays done every tier greys, so the third tier going grey marks the
                // reply as handled.
                Client.Frames(() => !last.isEnabled);
                Assert.False(last.isEnabled);
                Client.Tap(view + "btn_close");
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBeastRowShowsTheBeastAndFeedsIt()
        {
            // Shipped: level 1, 40 of 100 (31.63); the second food, its confirm taken, needs VIP 1 (the VIP right 33): the
            // VIP 0 player is told so and no 31.64 goes out; the first food feeds it (31.64): 50, fed, so the foods grey.
            StringWriter log = new ServerLog();
            // The log is attached when the server starts, before EnterWorld, so every request of
            // the world is recorded.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string view = "ViewTree/MiddleLayer/GuildAnimalView/";
            try
            {
                Client.EnterWorld(server);
                OpenActivity("0009_22");
                UILabel exp = Client.Shown(view + "exp/label").GetComponent<UILabel>();
                Client.Frames(() => exp.text == "40/100");
                Assert.Equal("Lv.1", Text(view + "exp/propvalue"));
                Client.Tap(view + "feed/2/btn_learn");
                // This refused feed raises ConfirmView2, a different dialog from the ConfirmView
                // used elsewhere.
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // No reply is expected, so the test waits a fixed second before checking that
                // nothing went out.
                EngineLoop.Wait(1);
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").GetComponentsInChildren<UILabel>(), label => label.text == "[ff0000]GuildAnimalView_700[-]");
                // The trailing space keeps the search from matching a longer id beginning with
                // 31.64.
                Assert.DoesNotContain("request 31.64 ", log.ToString());
                Client.Tap(view + "feed/1/btn_learn");
                Client.Frames(() => exp.text == "50/100");
                // After one feed the foods grey, so the first food's button is checked disabled.
                Assert.False(EngineLoop.Find(view + "feed/1/btn_learn").GetComponent<Button>().isEnabled);
                Client.Tap(view + "btn_close");
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheInfoTabsRenameShowsTheServersNewName()
        {
            // The shipped world: the rename (31.16) comes with the guild's info anew (31.6) named "bigfam".
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                CreateGuild();
                Client.TapShown(Window + "info/info/guildname/changename");
                // The rename form reuses the creation form's input name, under info/info/create.
                EngineLoop.type(Client.Shown(Window + "info/info/create/inp_zongpaimingcheng"), "bigfam");
                Client.Tap(Window + "info/info/create/btn_create");
                // The name changes only when the server sends the guild info again after the
                // rename.
                Client.Frames(() => Text(Window + "info/info/guildname/value") == "bigfam");
                Assert.Equal("bigfam", Text(Window + "info/info/guildname/value"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void MembersWhoJoinAndLeaveChangeTheMemberList()
        {
            // After the member list: "bo" joins (31.34) and "ann" leaves (31.35).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 31.7\n" +
                "reply 31.7 u16 0 u32 77 u8 1 u8 1 [ u64 10001 str hero u16 80 u8 1 u8 0 u8 1 u32 10 u32 10 u32 0 u8 0 | u64 10002 str ann u16 60 u8 2 u8 0 u8 5 u32 4 u32 4 u32 0 u8 0 ]\n" +
                "reply 31.34 [ u64 10005 str bo u16 40 u8 3 u8 0 u8 5 u32 0 u32 0 u32 0 u8 0 ]\nreply 31.35 [ u64 10002 ]\n");
            try
            {
                CreateGuild();
                Client.Tap(Window + "function/ckb_member");
                // bo in the second row shows that both the join and the leave were applied to the
                // list.
                Client.Frames(() => EngineLoop.Find(Window + "member/memberlist/ScrolView/grid/item_0001/rolename")?.GetComponent<UILabel>().text == "bo");

                // The mode's member list is checked as well as the screen, in order: hero first,
                // then bo in ann's old place.
                Assert.Equal(new[] { "hero", "bo" }, Singleton<GuildMode>.Instance.GetGuildMembersList(77).list.ConvertAll(m => m.name));
                Assert.Equal("bo", Text(Window + "member/memberlist/ScrolView/grid/item_0001/rolename"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnAcceptedApplicantJoinsTheMemberList()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                CreateGuild();
                Client.Tap(Window + "function/ckb_member");
                // The apply tab lists the applicants; the first row's accept button is awaited
                // because the list is filled by a reply.
                Client.Tap(Window + "member/memu/btn_apply");
                Client.Frames(() => EngineLoop.Find(Window + "member/applylist/ScrolView/grid/item_0000/btn_accept") != null);
                Client.Tap(Window + "member/applylist/ScrolView/grid/item_0000/btn_accept");
                // After the accept the verify list holds one applicant, dan, while the accepted
                // cid moves to the third member row.
                Client.Frames(() => Singleton<GuildMode>.Instance.VerifyList.Count == 1);
                Client.Tap(Window + "member/memu/btn_member");
                Client.Frames(() => EngineLoop.Find(Window + "member/memberlist/ScrolView/grid/item_0002/rolename")?.GetComponent<UILabel>().text == "cid");

                Assert.Equal("dan", Singleton<GuildMode>.Instance.VerifyList[0].name);
                Assert.Equal("cid", Text(Window + "member/memberlist/ScrolView/grid/item_0002/rolename"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedGuildCreationShowsItsErrorAndLeavesThePlayerGuildless()
        {
            // The creation reply carries error 77 and id 0, so the client shows the error and the
            // player stays guildless.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 31.1\nreply 31.1 u16 77 u32 0\n");
            try
            {
                OpenList();
                Client.Tap(Join + "btn_create");
                EngineLoop.type(EngineLoop.Find(Join + "create/inp_zongpaimingcheng"), "newfam");
                Client.Tap(Join + "create/btn_create");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding"); // loaded on the first confirm
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 77"));

                Assert.Contains("Errorcode 77", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal(0u, MeVo.instance.guildId);
                // The join view stays open, since only a successful creation replaces it with the
                // guild window.
                Assert.NotNull(EngineLoop.Find(Join));
                Assert.False(Singleton<GuildView>.Instance.IsOpened);
            }
            finally
            {
                // There is no guild to leave, so only the join view is closed.
                Singleton<GuildJoinView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGuildBossIsOpenedByThePresidentAndShowsItsDamageRanking()
        {
            // Shipped: the activity row 19 (guide 64) lists the guild bosses (31.27: boss 1 waiting); the new guild's
            // president opens it (31.29, 31.27 open: 1 of 10 in, 3 of 3 entries), and its entry shows the ranking
            // (31.28: rose 1st with 800, 500 gold of the first rank).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Boss = "ViewTree/MiddleLayer/GuildBossView/list/grid/item(Clone)/";
            try
            {
                OpenActivity("0006_19");
                // The boss mode's map id becomes 42001 once the boss list reply is handled, so the
                // row's open button is ready.
                Client.Frames(() => Singleton<Com.Game.Module.Guild.GuildBoss.GuildBossMode>.Instance.MapId == 42001);
                Client.TapShown(Boss + "open/btn_open");
                // The label joins its key to the entries left and allowed, so "3/3" shows that no
                // entry is used yet.
                Assert.Equal("GuildBossItem_2003/3", Client.Shown(Boss + "enter/time").GetComponent<UILabel>().text);
                Client.Tap(Boss + "enter/btn_enter");
                UILabel first = Client.Shown("ViewTree/HighLayer/GuildBossEnter/part_3/ScrolView/grid/1/name").GetComponent<UILabel>();
                Assert.Equal("rose", first.text);
                Assert.Equal("500", EngineLoop.Find("ViewTree/HighLayer/GuildBossEnter/part_3/ScrolView/grid/1/reward").GetComponent<UILabel>().text);
                // The ranking panel closes back to the boss list before that list is closed.
                Client.Tap("ViewTree/HighLayer/GuildBossEnter/btn_return");
                Client.Tap("ViewTree/MiddleLayer/GuildBossView/btn_close");
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ABidAfterTheSelectedDepotItemIsDeletedAsksNothing()
        {
            // Shipped: the depot (the welfare row of guide 132) selects item 1 (goods 1001, 31.51), which is deleted in batch
            // mode (31.59); the bid then has no item to ask for.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                CreateGuild();
                Client.Tap(Window + "function/ckb_benefit");
                Client.TapShown(Window + "benefit/ScrolView/grid/0004_5/btn_see");
                // The depot's right pane names the selected item once the depot reply is handled,
                // giving the first item as selected.
                Client.Frames(() => EngineLoop.Find(Depot + "right/name")?.GetComponent<UILabel>().text == "[FFFFFF]item_1001[-]");
                // Batch mode shows a delete tag on each item; the first item's tag is tapped and
                // then confirmed.
                Client.Tap(Depot + "right/btn_batch_del");
                Client.TapShown(Depot + "left/content/grid/item(Clone)#0/deltag");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // The tag hides once the deletion reply is handled.
                Client.Frames(() => !EngineLoop.Find(Depot + "left/content/grid/item(Clone)#0/deltag").activeSelf);
                Button bid = Client.Shown(Depot + "right/btn_bid").GetComponent<Button>();
                Client.Tap(Depot + "right/btn_bid");
                // With no item left to ask for, the bid sends nothing and the button stays enabled
                // instead of waiting for a reply.
                Assert.True(bid.isEnabled);
                Client.Tap(Depot + "btn_close");
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ABidOfLettersAsksNothingAndLeavesTheBidButtonOn()
        {
            // Shipped: the depot selects item 1 (31.51, base price 0); letters in the bid box are no price, so the bid
            // sends no 31.52, leaves the bid button on (no waiting) and the box falls back to the base price.
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                CreateGuild();
                Client.Tap(Window + "function/ckb_benefit");
                Client.TapShown(Window + "benefit/ScrolView/grid/0004_5/btn_see");
                Client.Frames(() => EngineLoop.Find(Depot + "right/name")?.GetComponent<UILabel>().text == "[FFFFFF]item_1001[-]");
                // Letters cannot be read as a price, so the bid is refused on the client.
                EngineLoop.type(EngineLoop.Find(Depot + "right/bidprice"), "abc");
                Client.Tap(Depot + "right/btn_bid");
                // Settle lets the server handle anything sent before the log is searched, so the
                // absence of 31.52 is not read too early.
                Client.Settle(server);
                Assert.DoesNotContain("request 31.52", log.ToString());
                Assert.True(EngineLoop.Find(Depot + "right/btn_bid").GetComponent<Button>().isEnabled);
                // The box is reset to the selected item's base price, 0.
                Assert.Equal("0", EngineLoop.Find(Depot + "right/bidprice").GetComponent<UIInput>().value);
                Client.Tap(Depot + "btn_close");
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }
    }
}
