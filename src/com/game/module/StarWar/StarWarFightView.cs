/*
 * Shows up to three task progress lines and a timed announcement label during a star-war battle.
 * TryOpen opens the view only on a star-war map. While it is open, UPDATE_TASK events from
 * StarWarMode redraw the lines from its task list, and UPDATE_MESSAGE events show the message
 * label, which Update hides again after five seconds.
 */
using com.game.module.test;
using System;
using com.game.data;
using com.game.consts;
using com.game.module.Experience;
using com.game.manager;

namespace com.game.module.StarWar
{
    class StarWarFightView : BaseView<StarWarFightView>, BattleViewNode
    {

        UILabel[] labList = new UILabel[3];
        UILabel message;
        float closeMessageTime;

        protected override void Init()
        {
            message = FindInChild<UILabel>("message");
            NGUITools.SetActive(message, false);
            for (int i = 0; i < 3; ++i)
            {
                labList[i] = FindInChild<UILabel>(i.ToString());
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateTasks();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<StarWarMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == StarWarMode.UPDATE_TASK)
            {
                UpdateTasks();
            }
            else if (code == StarWarMode.UPDATE_MESSAGE)
            {
                // Each new message restarts the five-second window instead of adding to it.
                closeMessageTime = UnityEngine.Time.time + 5;
                NGUITools.SetActive(message, true);
            }
        }

        void UpdateTasks()
        {
            // Keeps tasks whose state is below 2, in the taskId order StarWarMode sorts them into;
            // with five such tasks, only the first three appear.
            var tasks = Singleton<StarWarMode>.Instance.Tasks.FindAll(e =>  e.state < 2 );
            for (int i = 0; i < labList.Length; ++i)
            {
                if (i < tasks.Count)
                {
                    var sw = tasks[i];
                    var x = BaseDataMgr.instance.GetDataById<SysStarWarVo>(sw.taskId);
                    labList[i].text = string.Format("{0}({1}/{2})",x.name, sw.num, sw.max);
                    // After the filter above, state 0 is white and the remaining state, 1, is
                    // green.
                    labList[i].color = (sw.state == 0) ? ColorConst.WHITE_COLOR : ColorConst.GREEN_COLOR;
                }
                else
                {
                    // A null text blanks labels past the number of remaining tasks, so lines from
                    // a longer earlier list do not stay.
                    labList[i].text = null;
                }
            }
        }

        public bool TryOpen(game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.isStarWar)
            {
                // Returns true only after opening; on any other map the view closes and false is
                // returned.
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        public override void Update()
        {
            if (message.gameObject.activeSelf && UnityEngine.Time.time > closeMessageTime)
            {
                NGUITools.SetActive(message, false);
            }
        }
    }
}
