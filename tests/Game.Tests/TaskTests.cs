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
        public void ATaskDrawFromTheServerShowsItsAwardsAndTurningACardAsksForIt()
        {
            // No shipped task draws (no code names the kind that does): here the hand-in of main task
            // 10010 brings a draw of type 1 (2 of goods 1001, 1 of goods 1002, equipment 21001) and
            // no next task, whose going on would take the player off into its copy.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped + "on 6.3\nreply 6.3 u32 10010\nreply 6.20 [ u32 1001 u32 2 | u32 1002 u32 1 | u32 21001 u32 1 ] u8 1\n", log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/task/ScrollView/Grid/1/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/NpcDialogView/btn_task");
                GameObject view = null;
                // The cards show the awards, then come in (their tween) before they can be turned over.
                Client.Frames(() => (view = EngineLoop.Find("ViewTree/MiddleLayer/TaskDrawView")) != null && view.transform.Find("cards/1/kapai/itemName").GetComponent<UILabel>().text != ""
                    && view.transform.Find("win/bottom/btn_turnover").gameObject.activeInHierarchy);

                string[] names = Enumerable.Range(1, 3).Select(i => view.transform.Find("cards/" + i + "/kapai/itemName").GetComponent<UILabel>().text).ToArray();
                Assert.Equal(new[] { "equip_21001", "item_1001", "item_1002" }, names.OrderBy(n => n));
                Assert.False(view.transform.Find("win/bottom/btn_close").gameObject.activeSelf);

                // Shuffled, the first card turned is free and asks for its award; the others cost 20.
                EngineLoop.click(view.transform.Find("win/bottom/btn_turnover").gameObject);
                EngineLoop.Wait(3);
                EngineLoop.click(view.transform.Find("cards/2/Beimian").gameObject);
                Client.Frames(() => log.ToString().Contains("request 6.20"));
                Assert.Contains("request 6.20", log.ToString());
                Assert.Equal("20", view.transform.Find("cards/1/price/txt").GetComponent<UILabel>().text);
                EngineLoop.click(view.transform.Find("win/bottom/btn_close").gameObject);
                EngineLoop.Frames(1);
                Assert.False(view);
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
                Client.Frames(() => Singleton<TaskModel>.Instance.CurrentMainTaskVo != null);
                EngineLoop.Frames(15);

                TaskVo task = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
                Assert.Equal(10010u, task.TaskId);
                Assert.Equal(TaskStatu.StatuAccepted, task.Statu);
                Assert.True(task.CanCommit);
                Assert.Equal(1, task.Sum);
                Transform row = Singleton<MainTopRightView>.Instance.FindChild("task/ScrollView/Grid").transform.GetChild(0);
                Assert.Equal("1", row.name);
                Assert.True(row.gameObject.activeSelf);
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
                Client.Frames(() => EngineLoop.Find(view + "right/txt1")?.GetComponent<UILabel>().text == "npc_100260");
                Assert.False(EngineLoop.Find(view + "left/none").activeSelf);
                Assert.Equal("off", EngineLoop.Find(view + "function/cur").GetComponent<UIToggle>().DumpState());
                Client.Tap(view + "right/btn_go");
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
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Singleton<TaskModel>.Instance.GetTaskVoById(10030) == null);
                Assert.Null(Singleton<TaskModel>.Instance.GetTaskVoById(10030));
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
