/*
 * Exercises the task module through its UI against a served shipped game: the navigator's bounty
 * quick finish and card draw, and the main task in the navigator. It also covers the can-take tab
 * walking to an NPC who accepts a task, the task window's quick finish, and giving up the bounty.
 * Each test taps through view paths and waits with Client.Frames until TaskModel or the scene
 * reflects the server's reply. It then asserts on labels and model state. Two tests pass a
 * ServerLog to Client.Serve so they can check the request line the server logged, and every test
 * stops its server in finally.
 */
using System.IO;
using System.Linq;
using com.game.module.main;
using com.game.module.Task;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TaskTests
    {
        [Fact]
        public void TheBountysQuickFinishHandsItInAndItsDrawsFirstCardBringsItsAward()
        {
            // The shipped bounty 10030 (type 7, its SysDailyTaskVo finish set): its row's quickly_finish and the confirm
            // (6.5) hand it in (6.3) and bring the draw (6.20); the first card turned, free, asks for it (6.20) and brings
            // the first award, 2 of item 1001, into the bag (5.1: 3 + 2); the others then cost price 4801's 20.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string view = "ViewTree/MiddleLayer/TaskDrawView/";
            try
            {
                Client.EnterWorld(server);
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7/quickly_finish");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // The cards show the awards, then come in (their tween) before they can be turned over.
                Client.Frames(() => EngineLoop.Find(view + "cards/1/kapai/itemName")?.GetComponent<UILabel>().text.Length > 0
                    && EngineLoop.Find(view + "win/bottom/btn_turnover").activeInHierarchy);
                // Once handed in, the task is gone from TaskModel, so looking it up returns null.
                Assert.Null(Singleton<TaskModel>.Instance.GetTaskVoById(10030));
                Assert.Contains("request 6.5 (1541), 2 body bytes", log.ToString());
                // Reads the three card names in card order; they are compared sorted, so the check
                // holds whatever card each award lands on.
                string[] names = Enumerable.Range(1, 3).Select(i => EngineLoop.Find(view + "cards/" + i + "/kapai/itemName").GetComponent<UILabel>().text).ToArray();
                Assert.Equal(new[] { "equip_21001", "item_1001", "item_1002" }, names.OrderBy(n => n));

                Client.TapShown(view + "win/bottom/btn_turnover");
                // Lets the engine run Wait(3) so the turn-over has finished before a card back is
                // tapped.
                EngineLoop.Wait(3);
                Client.TapShown(view + "cards/2/Beimian");
                // Waits until the bag entry looked up by 111 holds count 5, the 3 + 2 the test's
                // opening comment expects from the free first card.
                Client.Frames(() => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(111)?.count == 5);
                Assert.Equal("item_1001", EngineLoop.Find(view + "cards/2/kapai/itemName").GetComponent<UILabel>().text);
                // After one card is turned, another card's price label shows 20.
                Assert.Equal("20", Client.Shown(view + "cards/1/price/txt").GetComponent<UILabel>().text);
                Client.TapShown(view + "win/bottom/btn_close");
                EngineLoop.Frames(1);
                // Closing removes the draw view, so after a frame its path no longer resolves.
                Assert.Null(EngineLoop.Find("ViewTree/MiddleLayer/TaskDrawView"));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTaskListFromTheServerFillsTheNavigatorWithTheMainTask()
        {
            // The shipped main task 10010, done and to hand in at NPC 100001.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                // Waits for the task list to arrive, then gives 15 frames for the navigator to lay
                // out its rows.
                Client.Frames(() => Singleton<TaskModel>.Instance.CurrentMainTaskVo != null);
                EngineLoop.Frames(15);

                TaskVo task = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
                // The main task must be 10010, accepted and ready to commit with Sum 1.
                Assert.Equal(10010u, task.TaskId);
                Assert.Equal(TaskStatu.StatuAccepted, task.Statu);
                Assert.True(task.CanCommit);
                Assert.Equal(1, task.Sum);
                // The navigator grid's first child is the main task's row, named after its
                // position, 1.
                Transform row = Singleton<MainTopRightView>.Instance.FindChild("task/ScrollView/Grid").transform.GetChild(0);
                Assert.Equal("1", row.name);
                Assert.True(row.gameObject.activeSelf);
                // Labels come back as raw keys and ids, so the tips read as key text with the NPC
                // id wrapped in NGUI colour markup.
                Assert.Equal("TaskUtil_100 [ffff00]npc_100001[-]", row.Find("tips").GetComponent<UILabel>().text);
                Assert.Equal("TaskUtil_2600TaskUtil_3400", row.Find("tips/tips").GetComponent<UILabel>().text);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    

        [Fact]
        public void TheCanTakeTabsTaskIsWalkedToAndItsNpcAcceptsIt()
        {
            // The shipped task list (6.1) offers map task 10040 at NPC 100260: btn_go walks there, btn_task accepts it (6.2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/TaskView/window/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/btnTask");
                Client.TapShown(view + "function/cantake");
                // The right panel's txt1 naming NPC 100260 shows the can-take tab's task is on
                // display.
                Client.Frames(() => EngineLoop.Find(view + "right/txt1")?.GetComponent<UILabel>().text == "npc_100260");
                Assert.False(EngineLoop.Find(view + "left/none").activeSelf);
                // The current-tasks tab toggle must report off once can-take is chosen.
                Assert.Equal("off", EngineLoop.Find(view + "function/cur").GetComponent<UIToggle>().DumpState());
                Client.Tap(view + "right/btn_go");
                // Waits for the walk to end in the NPC's dialog showing the task's accept text.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/NpcDialogView/talk")?.GetComponent<UILabel>().text == "task_10040_accept");
                Client.TapShown("ViewTree/MiddleLayer/NpcDialogView/btn_task");
                Client.Frames(() => Singleton<TaskModel>.Instance.GetTaskVoById(10040)?.Statu == TaskStatu.StatuAccepted);
                Assert.Equal(TaskStatu.StatuAccepted, Singleton<TaskModel>.Instance.GetTaskVoById(10040).Statu);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTaskWindowsBountyOffersTheQuickFinishForItsRunsLeft()
        {
            // The task window's bounty row (7, 1 of 10 taken, 6.1's counts): btn_go is the quick finish of the runs left,
            // whose confirm asks 6.5, and the draw opens in the window's place.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string view = "ViewTree/MiddleLayer/TaskView/window/";
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/btnTask");
                Client.TapShown(view + "left/body/ScrollView/Grid/7");
                // Here the bounty's btn_go carries the TaskView_300 caption.
                Assert.Equal("TaskView_300", Client.Shown(view + "right/btn_go").GetComponent<Button>().label.text);
                Client.Tap(view + "right/btn_go");
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/TaskDrawView") != null);
                Assert.Contains("request 6.5 (1541), 2 body bytes", log.ToString());
                // The task window is gone once the draw opens in its place.
                Assert.Null(EngineLoop.Find("ViewTree/MiddleLayer/TaskView"));
            }
            finally
            {
                // Closes the draw window even if an assert failed, since this test's path leaves
                // it open.
                Singleton<TaskDrawView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBountyTaskIsGivenUpFromTheTaskWindowAndItsRowGoes()
        {
            // The task window's bounty row (7), btn_giveup and its confirm give up 10030 (6.4).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/TaskView/window/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/btnTask");
                Client.TapShown(view + "left/body/ScrollView/Grid/7");
                Client.TapShown(view + "right/btn_giveup");
                // Giving up confirms through ConfirmView(Clone), not the ConfirmView2 that the
                // quick finish shows.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Singleton<TaskModel>.Instance.GetTaskVoById(10030) == null);
                Assert.Null(Singleton<TaskModel>.Instance.GetTaskVoById(10030));
                // NotEqual(true) passes both when the navigator row is hidden and when it no
                // longer exists.
                Assert.NotEqual(true, EngineLoop.Find("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/7")?.activeSelf);
                Client.Tap(view + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
