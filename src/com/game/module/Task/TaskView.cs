/*
 * Drives the task window: a left list with two tabs, tasks in progress and tasks that can be
 * taken, and a right panel with the selected task's details. Opening stores the tab and then
 * refreshes through HandleAfterOpenView, which checks the matching toggle and calls showAll.
 * showAll rebuilds the list with SetGrid and selects the first row through onGridItemClick, which
 * looks the task up by type and fills the panel in ShowTaskDetails. Model updates and tab changes
 * rerun the same refresh path. selectTask and curSelectBtn carry the selection between refreshes
 * and are cleared when the view closes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using Com.Game.Utils;
using com.game.utils;
using com.game.vo;


namespace com.game.module.Task
{
    public class TaskView : BaseView<TaskView>
    {
        public enum TaskTogView : int
        {
            taken = 0,
            canTake = 1,
        }
        //left
        public UIToggle togTaken;
        public UIToggle togCanTake;
        private GameObject baseGridItemGo;
        private GameObject noneGo;
        private UIScrollView scrollView;
        private UIGrid grid;
        /// <summary>
        /// Static, so it outlives a single opening of the view. The can-take tab's tip sprite shows
        /// only while this is set and the model reports a takeable task, and switching to that tab
        /// clears it.
        /// </summary>
        private static bool _canShowHHHDCanAccept = false;

        //right
        private GameObject rightGo;
        private GameObject line;
        private GameObject reward;
        private GameObject rewardGridItemTemplate;
        private UIGrid rewardGrid;
        private UILabel txtTaskName;
        public Button btnGo;
        public Button btnGiveup;
        private UILabel txt1;
        private UILabel txt2;
        private UILabel txt3;
        private UILabel title1;
        private UILabel title2;
        private UILabel title3;
        private UISprite hhhdCanAccept;

        /// <summary>
        /// Current tab, read by panelID, isTakenTog and every refresh, and reset to taken on close.
        /// </summary>
        private TaskTogView togType;
        private TaskVo selectTask;//当前选中的TaskVo
        /// <summary>
        /// Row whose highlight is on, kept so the next click can switch that highlight off.
        /// </summary>
        private Button curSelectBtn;

        public override string url
        {
            get { return "UI/Task/TaskView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reports a different panel id per tab, so it depends on togType being set first.
        /// </summary>
        public override int panelID
        {
            get
            {
                if (togType == TaskTogView.canTake)
                    return 168;
                else
                    return 167;
            }
        }

        private bool isTakenTog
        { get { return togType == TaskTogView.taken; } }

        protected override void Init()
        {
            NGUITools.FindInChild<Button>(gameObject, "window/btn_close").onClick = e =>
            {
                CloseView();
            };

            togTaken = NGUITools.FindInChild<UIToggle>(gameObject, "window/function/cur");
            togCanTake = NGUITools.FindInChild<UIToggle>(gameObject, "window/function/cantake");
            // Both toggles share one handler, which tells them apart through UIToggle.current.
            togCanTake.onStateChange = togTaken.onStateChange = OnTogChange;
            hhhdCanAccept = NGUITools.FindInChild<UISprite>(gameObject, "window/function/cantake/tips");
            hhhdCanAccept.gameObject.SetActive(false);
            noneGo = NGUITools.FindChild(gameObject, "window/left/none");
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "window/left/body/ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "window/left/body/ScrollView/Grid");
            // The grid's first child is the template cloned when the task list outgrows the
            // existing rows, and it is also reused as row 0.
            baseGridItemGo = grid.transform.GetChild(0).gameObject;
            noneGo.SetActive(false);

            btnGo = NGUITools.FindInChild<Button>(gameObject, "window/right/btn_go");
            btnGiveup = NGUITools.FindInChild<Button>(gameObject, "window/right/btn_giveup");
            rightGo = NGUITools.FindChild(gameObject, "window/right");
            line = NGUITools.FindChild(gameObject, "window/right/line");
            line.SetActive(false);
            reward = FindChild("window/right/reward");
            reward.SetActive(false);
            rewardGrid = NGUITools.FindInChild<UIGrid>(gameObject, "window/right/reward/items");
            // The first reward slot is likewise both the clone template and the first slot used.
            rewardGridItemTemplate = rewardGrid.transform.GetChild(0).gameObject;
            txtTaskName = NGUITools.FindInChild<UILabel>(gameObject, "window/right/taskName");
            txt1 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt1");
            txt2 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt2");
            txt2.color = Color.white;
            txt3 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt3");
            title1 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt1/title");
            title2 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt2/title");
            title3 = NGUITools.FindInChild<UILabel>(gameObject, "window/right/txt3/title");

            btnGiveup.onClick = OnBtnGiveupClick;
        }

        /// <summary>
        /// The tab is stored before base.OpenView so that panelID and the refresh read the
        /// requested tab. Omitting the argument opens the in-progress tab.
        /// </summary>
        public void OpenView(TaskTogView type = TaskTogView.taken)
        {
            togType = type;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            switch (togType)
            {
                case TaskTogView.taken:
                    togTaken.startsActive = true;
                    togTaken.value = true;
                    break;
                case TaskTogView.canTake:
                    togCanTake.startsActive = true;
                    togCanTake.value = true;
                    break;
                default:
                    break;
            }

            showAll();
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing the selection and tab means the next opening starts with no highlight and,
            // unless told otherwise, on the in-progress tab.
            selectTask = null;
            curSelectBtn = null;
            togType = TaskTogView.taken;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated += ModeUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= ModeUpdate;
        }

        /// <summary>
        /// Only events from the task model with code 10 or 11 trigger a refresh, and all other
        /// codes are ignored. The refresh reruns HandleAfterOpenView, so the current tab's toggle
        /// is checked again before the list is rebuilt.
        /// </summary>
        private void ModeUpdate(System.Object sender, int code)
        {
            if (sender == Singleton<TaskModel>.Instance)
            {
                switch (code)
                {
                    case 10:
                    case 11:
                        HandleAfterOpenView();
                        break;
                    default:
                        break;
                }
            }
        }

        private void showAll()
        {
            // While the guide of type 122 is running, the list is left untouched and any pending
            // updateCallback is not run.
            if (Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide &&
                com.game.module.Guide.GuideLogic.GuideManager.Instance._currentGuideType == 122)
                return;
            SetGrid();
            // Child 0 is active only if SetGrid placed a task there. Otherwise the details panel
            // is hidden rather than showing the previous task.
            GameObject firstGo = grid.transform.GetChild(0).gameObject;
            if (firstGo.activeSelf)
                onGridItemClick(firstGo);
            else
                rightGo.SetActive(false);
            
            // updateCallback runs once after a refresh and is then cleared, so a later refresh
            // does not repeat it.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private void SetGrid()
        {
            // All rows are hidden first, so rows left over from a longer earlier list do not stay
            // visible.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
            List<TaskVo> tasks = new List<TaskVo>();
            if (isTakenTog)
            {
                tasks = Singleton<TaskModel>.Instance.GetDoingTaskList();
            }
            else
            {
                tasks = Singleton<TaskModel>.Instance.GetCanTakeTaskList();
            }

            // The empty hint appears only on the can-take tab. An empty in-progress list shows
            // nothing.
            noneGo.SetActive(!isTakenTog && !(tasks.Count() > 0));
            hhhdCanAccept.gameObject.SetActive(_canShowHHHDCanAccept && Singleton<TaskModel>.Instance.HasCanTakeTask());

            for (int i = 0; i < tasks.Count(); i++)
            {
                TaskVo vo = tasks[i];
                // ZhiXian tasks are not listed. Rows are indexed by list position, so the skipped
                // task's row simply stays hidden.
                if (vo.type == TaskType.ZhiXian)
                    continue;
                GameObject go = null;
                // Existing rows are reused by index, and a clone of the template is added only
                // once i passes the current child count. For example, with 3 rows and 5 tasks,
                // rows 0 to 2 are reused and two clones are added.
                if (i < grid.transform.childCount)
                {
                    go = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = NGUITools.AddChild(grid.gameObject, baseGridItemGo);
                }
                go.SetActive(true);
                // The row name holds the task's type number. onGridItemClick parses it back, and
                // GetLeftGridItemByType matches against it.
                go.name = vo.SysTaskVo.type.ToString();
                UILabel lbltxt = NGUITools.FindInChild<UILabel>(go, "txt");


                // Accepted tasks get their description from the task itself, while unaccepted ones
                // get it only from their type.
                if (vo.Statu != TaskStatu.StatuUnAccept)
                {
                    lbltxt.text = TaskUtil.GetTaskTypeDesc(vo, true);
                }
                else
                {
                    lbltxt.text = TaskUtil.GetTaskTypeDesc(vo.type, true);
                }

                Button btn = go.GetComponent<Button>();
                btn.onClick = onGridItemClick;
                // Restores the highlight on the row of the previously selected task, matched by
                // TaskId.
                NGUITools.SetActive(btn.highLight, selectTask != null && vo.TaskId == selectTask.TaskId);
            }
            // The grid is laid out again after the activation changes, and the scroll view is
            // reset to its start.
            grid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// 左边list选中的Item
        /// </summary>
        /// <param name="go"></param>
        private void onGridItemClick(GameObject go)
        {
            if (curSelectBtn != null)
            {
                NGUITools.SetActive(curSelectBtn.highLight, false);
            }

            curSelectBtn = go.GetComponent<Button>();
            NGUITools.SetActive(curSelectBtn.highLight, true);

            // The task is looked up from the model by the type stored in the row name rather than
            // kept on the row. A row name that is not a number would make uint.Parse throw.
            TaskType type = (TaskType)uint.Parse(go.name);
            selectTask = Singleton<TaskModel>.Instance.GetTaskVoByType(type);
            ShowTaskDetails(selectTask);
        }

        private void ShowTaskDetails(TaskVo taskVo)
        {
            rightGo.SetActive(true);
            // Give up is offered only for in-progress tasks that are not Main tasks.
            btnGiveup.SetActive(isTakenTog && (taskVo.type != TaskType.Main));
            
            // txt2 and txt3 are used only by the can-take layout. On the in-progress tab, txt3 is
            // turned back on just for Week tasks.
            NGUITools.SetActive(this.txt2, !isTakenTog);
            NGUITools.SetActive(this.txt3, !isTakenTog);
            reward.SetActive(false);
            // These defaults are overridden further down for Week tasks and for daily tasks that
            // allow quick finishing.
            btnGo.label.text = LanguageManager.GetWord("TaskView_100");
            btnGo.onClick = OnBtnGoClick;
            if (isTakenTog)
            {
                title1.text = LanguageManager.GetWord("TaskView_200");
                txtTaskName.text = TaskUtil.GetTaskTypeDesc(taskVo, true);
                txt1.text = TaskUtil.GetTaskDescribe(taskVo);
                if (taskVo.type == TaskType.Week)
                {
                    txt3.text = LanguageManager.GetWord("TaskView_1300");
                    NGUITools.SetActive(txt3, true);
                    btnGo.SetActive(false);
                }
                else
                {
                    btnGo.SetActive(true);
                }
                // Main tasks scale exp and gold by 1, and other tasks by the player's level. For
                // example, exp 100 at level 30 gives 3000.
                uint lv = (uint)(taskVo.type == TaskType.Main ? 1 : MeVo.instance.Level);
                Dictionary<uint, uint> goods = new Dictionary<uint, uint>();
                // Item rewards are parsed only when the reward string is longer than two
                // characters.
                if (taskVo.SysTaskVo.item_reward.Length > 2)
                {
                    // With ir_pro_limit set, the string is split into groups. When there are at
                    // least three groups, the group at index job - 1 is used, so a job 2 player
                    // reads the second group. Otherwise the first group applies to everyone. Each
                    // entry is an id and count pair.
                    if (taskVo.SysTaskVo.ir_pro_limit)
                    {
                        string[] sysTowerItem = StringUtils.GetValueListFromString3(taskVo.SysTaskVo.item_reward);
                        int[][] rewards;
                        if(sysTowerItem.Length >= 3)
                        {
                            rewards = StringUtils.GetArrayStringToInt2(sysTowerItem[MeVo.instance.job - 1]);
                        }
                        else
                        {
                            rewards = StringUtils.GetArrayStringToInt2(sysTowerItem[0]);
                        }
                        foreach (var reward in rewards)
                        {
                            DicAddValue(goods, (uint)reward[0], (uint)reward[1]);
                        }
                    }
                    else
                    {
                        // Without the limit, the string is a flat list read in pairs. For example,
                        // 101,5,102,3 gives item 101 x5 and item 102 x3.
                        int[] rewards = StringUtils.GetArrayStringToInt(taskVo.SysTaskVo.item_reward);
                        for (int j = 0; j < rewards.Length; j += 2)
                        {
                            DicAddValue(goods, (uint)rewards[j], (uint)rewards[j + 1]);
                        }
                    }
                }
                // Guild contribution, exp and gold are added as goods under fixed ids. This puts
                // them in the same reward grid and merges them with any matching item reward.
                if (taskVo.SysTaskVo.guild_con > 0)
                {
                    DicAddValue(goods, 900013, (uint)taskVo.SysTaskVo.guild_con);//联盟贡献
                }
                if (taskVo.SysTaskVo.exp > 0)
                {
                    DicAddValue(goods, 900003, (uint)taskVo.SysTaskVo.exp * lv);
                }
                if (taskVo.SysTaskVo.gold > 0)
                {
                    DicAddValue(goods, 900002, (uint)taskVo.SysTaskVo.gold * lv);
                }
                reward.SetActive(goods.Count > 0);
                // Every slot is hidden first, so slots from a task with more rewards do not
                // linger.
                for (int i = 0; i < rewardGrid.transform.childCount; i++)
                {
                    rewardGrid.transform.GetChild(i).gameObject.SetActive(false);
                }

                // Slots follow the dictionary's enumeration order. Extra slots are cloned from the
                // template with its scale copied.
                for (int i = 0; i < goods.Count; i++)
                {
                    GameObject go;
                    if (i < rewardGrid.transform.childCount)
                    {
                        go = rewardGrid.transform.GetChild(i).gameObject;
                    }
                    else
                    {
                        go = NGUITools.AddChild(rewardGrid.gameObject, rewardGridItemTemplate);
                        go.transform.localScale = rewardGridItemTemplate.transform.localScale;
                    }
                    go.SetActive(true);
                    // AddMissingComponent reuses an ItemContainer already on a recycled slot
                    // instead of adding another one.
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                    container.setGoods(goods.ElementAt(i).Key, 0, true);
                    container.setItemCount(goods.ElementAt(i).Value, true, false);
                    container.updateGoodsSprite();
                }
                rewardGrid.Reposition();

                // A daily task whose config has finish set turns the go button into a quick-finish
                // button.
                if (taskVo.SysDailyTask != null && taskVo.SysDailyTask.finish)
                {
                    btnGo.label.text = LanguageManager.GetWord("TaskView_300");
                    btnGo.onClick = OnQuickFinishClick;
                }
            }
            else
            {
                title1.text = LanguageManager.GetWord("TaskView_400");
                title2.text = LanguageManager.GetWord("TaskView_500");
                title3.text = LanguageManager.GetWord("TaskView_600");
                txtTaskName.text = TaskUtil.GetTaskTypeDesc(taskVo.type, true);
                // If no NPC config exists for the target id, a fallback word followed by the raw
                // id is shown.
                SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById((uint)taskVo.TargetNpcId);
                txt1.text = (npc != null ? npc.name : LanguageManager.GetWord("TaskView_700") + taskVo.TargetNpcId);
                string tip = taskVo.type == TaskType.Guild ? LanguageManager.GetWord("TaskView_800") : string.Empty;
                int lv = Singleton<TaskModel>.Instance.GetTaskTypeOpenLv(taskVo.type);
                // The open level is wrapped in NGUI colour markup. It is red when the player is
                // below it, so open level 20 at player level 15 gives [ff0000]20[-]; otherwise it
                // uses the same colour as the rest of the tip.
                tip += string.Format(LanguageManager.GetWord("TaskView_900"),
                    string.Format(MeVo.instance.Level < lv ? "[ff0000]{0}[-]" : "[8f602f]{0}[-]", lv));
                txt2.text = "[8f602f]" + tip;
                // The description comes from the daily-task config keyed by the task type.
                SysDailyTaskVo sysDailyTask = BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)taskVo.type);
                txt3.text = sysDailyTask.desc;
            }
        }

        /// <summary>
        /// Sums values for a repeated key instead of throwing on Add. For example, adding 5 and
        /// then 2 under one key stores 7.
        /// </summary>
        private void DicAddValue(Dictionary<uint, uint> goods, uint key, uint value)
        {
            if (goods.ContainsKey(key))
            {
                goods[key] += value;
            }
            else
            {
                goods.Add(key, value);
            }
        }



        private void OnQuickFinishClick(GameObject go)
        {
            // The type is read into a local at click time, and the confirm callback sends that
            // value.
            byte type = (byte)selectTask.SysTaskVo.type;
            int goodsCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100002);
            // needCount is total minus accept plus one, so total 10 and accept 7 give 4. With 3
            // items in the bag, the first tip reports a shortfall of 1; with 4 or more, the second
            // tip reports the full 4. Either way, confirming sends the quick-finish request with
            // the task type and 2.
            int needCount = selectTask.taskCountInfo.total - selectTask.taskCountInfo.accept + 1;
            string tip = string.Empty;
            string sound = string.Empty;
            string taskTypeName = TaskUtil.GetTaskTypeDesc(selectTask.type, true);
            //显示消耗道具
            if (goodsCount < needCount)
            {
                tip = string.Format(LanguageManager.GetWord("TaskView_1000"), needCount - goodsCount, taskTypeName);
                sound = "TaskQuickFinishUseDiam";
            }
            else
            {
                tip = string.Format(LanguageManager.GetWord("TaskView_1100"), needCount, taskTypeName);
                sound = "TaskQuickFinishUseItem";
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(tip, sound, () =>
            {
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, 2);
            });
        }

        private void OnBtnGoClick(GameObject go)
        {
            // Hands the task to TaskUtil.OnTaskClick and then closes the window.
            TaskUtil.OnTaskClick(selectTask);
            CloseView();
        }

        private void OnBtnGiveupClick(GameObject go)
        {
            // Giving up happens only after confirmation and uses selectTask as it stands when the
            // dialog is confirmed.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TaskView_1200"), "OK_CANCEL", () =>
            {
                Singleton<TaskModel>.Instance.GiveUpTask(selectTask.TaskId);
            });
        }

        private void OnTogChange(bool state)
        {
            // Toggles also fire when switched off. Those calls are ignored, so each tab change
            // refreshes once, from the toggle that became active.
            if (!state)
                return;
            if (UIToggle.current == togTaken)
            {
                togType = TaskTogView.taken;
            }
            else
            {
                togType = TaskTogView.canTake;
                _canShowHHHDCanAccept = false;
            }
            showAll();
        }

        /// <summary>
        /// 通过任务类型得到左边list对应的item若存在，否则返回null;
        /// </summary>
        public Button GetLeftGridItemByType(TaskType type)
        {
            // Rows are named with the type number, so the type is cast to byte and compared as a
            // string. Only an active row can match.
            byte i = (byte)type;
            for (int j = 0; j < grid.transform.childCount; j++)
            {
                Transform trans = grid.transform.GetChild(j);
                if (trans.gameObject.name == i.ToString() && NGUITools.GetActive(trans.gameObject))
                {
                    return trans.gameObject.GetComponent<Button>();
                }
            }
            return null;
        }
    }
}
