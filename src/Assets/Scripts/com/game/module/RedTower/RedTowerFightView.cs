/*
 * Handles the tower's battle overlay: the mode's events fill its labels, and its Update ticks the
 * countdown. Opening it sends request88_1, and the server's answer arrives as UPDATE_INFO, which
 * sets time_end and chooses between this view's time label and the battle's own top time label.
 * The battle's label and stop button come in through SetObjects, which TryOpen calls before
 * OpenView, so _time is set before any UPDATE_INFO is handled.
 */
using UnityEngine;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.battle;
using Com.Game.Module.Copy;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.RedTower
{
    /// <summary>
    /// In-battle overlay for the tower map: player count or kill target, score, and a countdown
    /// driven once a second from Update. The fight screen opens it on the tower map (TryOpen).
    /// </summary>
    public class RedTowerFightView : BaseView<RedTowerFightView>, BattleViewNode
    {
        private UILabel lbl_integral;
        private UILabel lbl_title;
        private UILabel lbl_time;
        /// <summary>
        /// The battle view's top time label, handed in by SetObjects; it is shown instead of
        /// lbl_time when the tower state is not 0.
        /// </summary>
        private UILabel _time;
        /// <summary>
        /// Gates the per-second tick in Update; it is set on a state 0 info message and cleared
        /// when the countdown reaches zero.
        /// </summary>
        private bool TimeUpdate = false;
        private int time_end;

        /// <summary>
        /// These words are looked up when the view object is built, not each time it opens.
        /// </summary>
        private string startStr = LanguageManager.GetWord("RedTowerFightView_500");
        private string str2 = LanguageManager.GetWord("RedTowerFightView_600");

        public override string url
        {
            get { return "UI/RedTower/RedTowerFightView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            lbl_title = FindInChild<UILabel>("txt1");
            lbl_integral = FindInChild<UILabel>("txt2");
            lbl_time = FindInChild<UILabel>("txt3");
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<RedTowerMode>.Instance.request88_1();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedTowerMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParm;
        }

        public void DataUpdatedWithParm(object sender, int code, object param)
        {
            if (code == Singleton<RedTowerMode>.Instance.UPDATE_INFO)
            {
                // The payload is the { state, time } array built in RedTowerControl.Fun_88_1.
                uint[] info = param as uint[];
                // info[1] is the remaining seconds; info[0] == 0 starts the local countdown, any
                // other state shows the battle's own top time label.
                time_end = (int)info[1];
                if (info[0] == 0)
                {
                    curState = 0;
                    TimeUpdate = true;
                    NGUITools.SetActive(lbl_time, true);
                    NGUITools.SetActive(_time, false);
                }
                else {
                    NGUITools.SetActive(lbl_time, false);
                    NGUITools.SetActive(_time, true);
                }
            }
            else if (code == Singleton<RedTowerMode>.Instance.UPDATE_MAPPlayerCount)
            {
                // This unboxing cast only succeeds when the boxed value is a byte.
                updateMapPlayerCount((byte)param);
            }
            else if (code == Singleton<RedTowerMode>.Instance.UPDATE_TASK)
            {
                uint[] taskInfo = param as uint[];
                // The payload is { monster id, current, total }; the two counts are cast down to
                // short for display.
                updateTaskInfo(taskInfo[0], (short)taskInfo[1], (short)taskInfo[2]);
            }
            else if (code == Singleton<RedTowerMode>.Instance.UPDATE_score)
            {
                // This unboxing cast only succeeds when the boxed value is a uint.
                updateIntegralInfo((uint)param);
            }
        }

        private void updateMapPlayerCount(byte count)
        {
            lbl_title.text = LanguageManager.GetWord("RedTowerFightView_100") + count;
        }

        private void updateTaskInfo(uint monsterId, short curCount, short sum)
        {
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
            // Looks up the monster's config row by id to show its name, followed by a
            // "(current/total)" count.
            lbl_title.text = LanguageManager.GetWord("RedTowerFightView_200") + vo.name + string.Format(" （{0}/{1}）", curCount, sum) + "[-]";
        }

        private void updateIntegralInfo(uint score)
        {
            lbl_integral.text = LanguageManager.GetWord("RedTowerFightView_300") + score;
        }

        public bool TryOpen(BattleView battle)
        {
            // Opens only on the tower map; returning false leaves the battle screen to try its
            // other nodes.
            if (MapParser.Instance.isRedTower)
            {
                SetObjects(battle._btnStop, battle._topTimeLabel);
                OpenView();
                return true;
            }
            return false;
        }

        public void SetObjects(Button stop, UILabel _topTimeLabel)
        {
            _time = _topTimeLabel;
            // Replaces the battle stop button's click handler on the tower map, so leaving goes
            // through a confirm that asks to quit the copy.
            stop.onClick = (o) =>
            {
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("RedTowerFightView_400"),
                    "SELECT_ONE", () =>
                    {
                        Singleton<CopyMode>.Instance.ApplyQuitCopy();
                    });
            };
        }

        public override void Update()
        {
            // nextShowTipsTime starts at 0, so the first tick runs on the first frame after
            // TimeUpdate is set; after that it runs at most once a second.
            if (Time.time > nextShowTipsTime && TimeUpdate)
            {
                nextShowTipsTime = Time.time + 1.0f;
                showTime();
            }
        }

        private float nextShowTipsTime = 0.0f;
        private byte curState = 0;

        private void showTime()
        {
            // The value is decremented before display, so the first tick shows one second less
            // than the server sent. For example, 125 shows 02 and 04 with the minute and second
            // words, and a starting value of 1 goes straight to the zero display.
            time_end--;
            if (time_end <= 0)
            {
                TimeUpdate = false;
                lbl_time.text = "[ff0000]00:00:00[-]";
                return;
            }
            // Only minutes and seconds are shown; minutes are not wrapped into hours, so 3725
            // seconds shows as 62 and 05.
            int minute = time_end / 60;
            int second = time_end % 60;
            TimeUpdate = true;
            lbl_time.text = str2 + string.Format("{0:D2}", minute) + LanguageManager.GetWord("RedTowerFightView_700") + string.Format("{0:D2}", second) + LanguageManager.GetWord("RedTowerFightView_800");
        }
    }
}
