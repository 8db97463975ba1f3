/*
 * Keeps the player's daily liveness state received from the server and serves the activity panel
 * built from ExperienceItem rows. LivenessInfo replaces the per-activity progress and
 * claimed-reward tables and must run before UpdateLivenessInfo, RewardCallback or IsShowTips,
 * which read or add to them. The update methods then raise DataUpdate codes so listeners refresh.
 * It also filters and orders the activity list, computes the panel's red-point state and formats
 * next boss opening times. It routes an activity click to its panel and remembers which panel
 * types were opened, so the activity view can be hidden and shown again around them.
 */
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.SummonBoss;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using Com.Game.Module.Adventure;
using Com.Game.Module.Exploration;
using com.game.module.Quiz;
using Com.Game.Module.Boss;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.PvpDuel;
using com.game.module.ResourceDomain;
using com.game.module.ResourceFight;
using Com.Game.Module.TeamCopy;
using com.game.module.StarMaze;
using Com.Game.Module.Guild;
using Com.Game.Module.TrumpFight;
using Assets.Scripts.com.game.module.Task;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Fishing;

namespace com.game.module.Experience
{
    public class ExperienceMode : BaseMode<ExperienceMode>
    {
        /// <summary>
        /// Progress per activity id (count and value), read by ExperienceItem and CheckIsEnd; null
        /// until LivenessInfo runs.
        /// </summary>
        public Dictionary<uint, PLiveness> Infos { get; private set; }

        /// <summary>
        /// Liveness reward ids already claimed; the byte value is always 1 and only the key
        /// matters.
        /// </summary>
        public Dictionary<ushort, byte> RewardInfo { get; private set; }

        public ushort CurLivenessValue { get; private set; }

        public ushort GetRewardId { get; private set; }

        private List<SysLivenessVo> ls;

        public string NextOpenTime_Weapon_BOSS { get; private set; }

        public string NextOpenTime_Fashion_BOSS { get; private set; }

        public string NextOpenTime_Random_BOSS { get; private set; }

        /// <summary>
        /// Event codes passed to DataUpdate so listeners can tell which part changed.
        /// </summary>
        public const int UPDATE_EXPERIENCE_BTN_STATE = 1;
        public const int UPDATE_LIVENESS = 2;
        public const int UPDATE_REWARD = 3;
        public const int UPDATE_MONEY = 4;

        public bool IsShowTips
        {
            get
            {
                // Example: value 60 with tiers 20, 40 and 80, where 20 is claimed, returns true
                // because 40 is reached but unclaimed.
                if (CurLivenessValue <= 0) return false;

                ls = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
                foreach (SysLivenessVo vo in ls)
                {
                    if (vo.unikey <= CurLivenessValue && !RewardInfo.ContainsKey(Convert.ToUInt16(vo.unikey)))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Activity types opened through OpenExperieItem, without duplicates and without 117;
        /// nothing here removes entries.
        /// </summary>
        List<int> list_activityId = new List<int>();

        /// <summary>
        /// Cached filtered list; CheckRedPoint loads it once if empty, and GetActList refreshes it.
        /// </summary>
        private List<SysDailyActivityVo> datas;
        /// <summary>
        /// 活动红点
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPoint()
        {
            if (datas == null)
            {
                datas = GetActList();
            }

            // The first open activity in list order decides the result: a timed one (type 2)
            // returns onceRedPoint_XSHD, and any other returns true.
            foreach (SysDailyActivityVo item in datas)
            {
                if (ExperienceItem.CheckIsOpen(item.id))
                {
                    if (item.type == 2) //限时活动
                    {
                        return onceRedPoint_XSHD;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public List<SysDailyActivityVo> GetActList()
        {
            datas = RemoveCloseItem(BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>());
            return datas;
        }

        /// <summary>
        /// Builds a new list of the entries whose id passes GameConfig.isFuncOpen, keeping their
        /// order; the input list is not changed.
        /// </summary>
        public List<SysDailyActivityVo> RemoveCloseItem(List<SysDailyActivityVo> datas)
        {
            List<SysDailyActivityVo> newDatas = new List<SysDailyActivityVo>();
            //检查是否开启
            for (int i = 0; i < datas.Count; i++)
            {
                if (GameConfig.isFuncOpen(datas[i].id))
                {
                    newDatas.Add(datas[i]);
                }
            }
            return newDatas;
        }

        /// <summary>
        /// Comparer applied in this order: open activities first, then unfinished before finished,
        /// then unlocked before level-locked, with locked ones by ascending open level, then
        /// entries whose info is "0" first, then by order. Example: both open, unfinished and
        /// unlocked, with l.info "0" and r.info anything else, gives -1.
        /// </summary>
        public int SortCompare(SysDailyActivityVo l, SysDailyActivityVo r)
        {
            bool lb = ExperienceItem.CheckIsOpen(l.id);
            bool lr = ExperienceItem.CheckIsOpen(r.id);
            if (lb)
            {
                if (!lr)
                {
                    return -1;
                }
            }
            else
            {
                if (lr)
                {
                    return 1;
                }
            }

            // A finished side is placed after an unfinished one; two finished sides go on to the
            // rules below.
            bool le = CheckIsEnd(l), re = CheckIsEnd(r);
            if (le != re) return le ? 1 : -1;

            int openlvl_l = OpenLevelLimitManager.GetOpenLevel(l.id);
            int openlvl_r = OpenLevelLimitManager.GetOpenLevel(r.id);

            // When both sides are level-locked, open levels are compared, so a level-20 lock sorts
            // before a level-40 lock.
            if (openlvl_l > MeVo.instance.Level)
            {
                if (openlvl_r > MeVo.instance.Level)
                {
                    return openlvl_l.CompareTo(openlvl_r);
                }
                return 1;
            }
            else
            {
                if (openlvl_r > MeVo.instance.Level)
                {
                    return -1;
                }
            }


            if (l.info == "0")
            {
                if (r.info != "0") return -1;
            }
            else if (r.info == "0")
            {
                return 1;
            }

            return l.order.CompareTo(r.order);
        }

        /// <summary>
        /// An activity with no Infos entry counts as unfinished, and a limit or max of 0 turns that
        /// check off. Example: limit 5 with count 5 is finished, as is max 100 with value 120.
        /// </summary>
        private bool CheckIsEnd(SysDailyActivityVo vo)
        {
            //检查次数
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
            {
                PLiveness pinfo = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id];
                int cur = pinfo.count;
                int reward = pinfo.value;
                if (vo.limit > 0 && pinfo.count >= vo.limit) return true;
                if (vo.max > 0 && pinfo.value >= vo.max) return true;
            }

            return false;
        }

        /// <summary>
        /// Type 1 and 2 entries format hour and minute into their own strings; other types are
        /// ignored, and a later entry of the same type overwrites an earlier one.
        /// </summary>
        public void SummonBossNextTime(List<PSummonNextTime> nextTimes)
        {
            foreach (var a in nextTimes)
            {
                if (a.bossType == 1)
                {
                    NextOpenTime_Weapon_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_300"), a.hour, a.min);
                }
                else if (a.bossType == 2)
                {
                    NextOpenTime_Fashion_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_400"), a.hour, a.min);
                }
            }
        }

        public void BossRandomNextTime(List<PRandomBoss> randomBosses)
        {
            // Shifts the server timestamp by 28800 seconds and takes the remainder of a
            // 86400-second day to get hour and minute; example: a remainder of 37800 gives hour
            // 10, minute 30.
            var timestamp = ServerTime.Instance.Timestamp;
            var sec = ((timestamp + 28800) % 86400);
            var hour = sec / 3600;
            var min = sec % 3600 / 60;
            // The first entry born later today gets the upcoming text and stops the loop. Each
            // earlier entry sets the other text with the first entry's time, which stays if none
            // is later. Example at 10:30 with entries 9:00 and 12:00: the loop ends with the 12:00
            // text. An empty list leaves the string unchanged.
            foreach (var a in randomBosses)
            {
                if (hour < a.bornHour || (hour == a.bornHour && min < a.bornMin))
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_500"), a.bornHour, a.bornMin);
                    break;
                }
                NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_600"), randomBosses[0].bornHour, randomBosses[0].bornMin);
            }
        }

        #region 活动面板
        /// <summary>
        /// Replaces both tables instead of merging and raises no DataUpdate; a repeated id or
        /// reward id in the message would make Dictionary.Add throw.
        /// </summary>
        public void LivenessInfo(LivenessInfoMsg_53_1 msg)
        {
            this.CurLivenessValue = msg.value;
            Infos = new Dictionary<uint, PLiveness>();
            RewardInfo = new Dictionary<ushort, byte>();
            foreach (PLiveness pinfo in msg.info)
            {
                Infos.Add(pinfo.id, pinfo);
            }

            foreach (ushort reward in msg.rewardInfo)
            {
                RewardInfo.Add(reward, 1);
            }

        }

        /// <summary>
        /// Adds or overwrites the single activity entry, then signals UPDATE_LIVENESS; it relies on
        /// Infos created by LivenessInfo.
        /// </summary>
        public void UpdateLivenessInfo(LivenessInfoUpdateMsg_53_2 msg)
        {
            CurLivenessValue = msg.value;
            if (Infos.ContainsKey(msg.info.id))
            {
                Infos[msg.info.id] = msg.info;
            }
            else
            {
                Infos.Add(msg.info.id, msg.info);
            }
            DataUpdate(UPDATE_LIVENESS);
        }

        public void UpdateMoney(uint value)
        {
            MeVo.instance.livenessCoin = value;
            DataUpdate(UPDATE_MONEY);
        }

        /// <summary>
        /// Records the claim once, then reads the tier's reward as numbers where the first is the
        /// goods id and the second the amount. It shows them in the new-items alert before
        /// signaling UPDATE_REWARD.
        /// </summary>
        public void RewardCallback(ushort id)
        {
            GetRewardId = id;
            if (!RewardInfo.ContainsKey(id))
            {
                RewardInfo.Add(id, 1);
            }
            SysLivenessVo vo = BaseDataMgr.instance.GetDataById<SysLivenessVo>(id);
            int[] reward = StringUtils.GetStringToInt(vo.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods((uint)reward[0], (uint)reward[1]);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            DataUpdate(UPDATE_REWARD);
        }

        public void OpenExperieItem(int type)
        {
            #region 日常任务
            // Types from 10000 up to 10000 plus the number of TaskType values are daily tasks. For
            // example, 10003 navigates to TaskType value 3 and closes the activity view. These
            // types are not added to list_activityId.
            if (type >= 10000 && type <= 10000 + Enum.GetValues(typeof(TaskType)).Length)
            {
                Singleton<TaskNavigator>.Instance.OnClickTask((TaskType)(type - 10000));
                Singleton<ExperienceView>.Instance.CloseView();
                return;
            }
            #endregion

            // Recording the type lets OpenTheViewIsHideExperView and CloseTheViewIsShowExperView
            // recognise the opened panel; 117 is kept out.
            if (!this.list_activityId.Contains(type) && type != 117)
            {
                this.list_activityId.Add(type); //把要打开的界面加到列表中  类似面板切换管理
            }

            switch (type)
            {
                case 19: //冲塔
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                    break;
                case 138://帮派大盗
                    // The view receives a callback that changes scene when invoked: 138 and 188
                    // target scene 42000, and 181 targets 17001. 188 only changes scene while
                    // GuildMode.IsMTaskOpened is set.
                    Singleton<com.game.module.ResourceFight.TreasureRobView>.Instance.OpenView(138, () => {
                        Singleton<MapMode>.Instance.changeScene(42000, false, 0, 0);
                    });
                    break;
                case 20://跨服奇遇
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                case 40://世界BOSS
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
                case 45://巅峰战场
                    Singleton<BossView>.Instance.OpenView();
                    break;
                case 47://守护圣宗
                    // Needs a guild (guildId above 0); otherwise shows an error text.
                    if (MeVo.instance.guildId > 0) Singleton<GuardMainView>.Instance.OpenView();
                    else MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_100"));
                    break;
                case 49://皇城答题
                    // Enters scene 40003 only while QuizMode is ready or started, the same test
                    // CheckIsOpen uses for 49; otherwise shows an error.
                    if (Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart)
                    {
                        Singleton<MapMode>.Instance.changeScene(40003, true, 5f, 1.5f);
                    }
                    else MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_200"));
                    break;
                case 53://五行历练
                    Singleton<FiveRefineView>.Instance.OpenView();
                    break;
                case 61://pvp
                    Singleton<PVPDuelView>.Instance.OpenView();
                    break;
                case 62://组队副本
                    Singleton<TeamCopyView>.Instance.OpenView();
                    break;
                case 74://bos随机伏击
                    Singleton<BossRandomView>.Instance.OpenView();
                    break;
                case 141://世界boss系统答题
                    Singleton<CommonMode>.Instance.OpenPanel(type);
                    break;
                case 158:
                    // Opens the activity view while StarMaze reports its tips; otherwise opens the
                    // rules window for 158.
                    if (Singleton<StarMazeMode>.Instance.ShowTips)
                        Singleton<StarMazeActivityView>.Instance.OpenView();
                    else
                        RulesView.instance.ShowWindow(type);
                    break;
                case 181://主城大盗
                    Singleton<com.game.module.ResourceFight.TreasureRobView>.Instance.OpenView(181, () => {
                        Singleton<MapMode>.Instance.changeScene(17001, true, 0, 0);
                    });
                    break;
                case 188:
                    Singleton<com.game.module.ResourceFight.TreasureRobView>.Instance.OpenView(188, () =>
                    {
                        if(Singleton<GuildMode>.Instance.IsMTaskOpened)
                        Singleton<MapMode>.Instance.changeScene(42000, true, 0, 0);
                        else
                            MessageManager.ShowError(LanguageManager.GetWord("Common.NotActivityTime"));
                    });
                    break;
                case 262:
                    Singleton<TrumpFightInfoView>.Instance.OpenView();
                    break;
                case 240://垂钓
                    Singleton<FishingView>.Instance.OpenView();
                    break;
                default:
                    // Any type without a case is handed to the UI guide lookup by the same id.
                    UIGuideConst.openByUIGuideID(type);
                    break;
            }

        }

        /// <summary>
        /// 更新活动按钮状态
        /// </summary>
        /// <param name="type"></param>
        public void UpdateActBtn(int type, bool state)
        {
            // Wraps type and state in an event for listeners under UPDATE_EXPERIENCE_BTN_STATE.
            DataUpdateWithParam(UPDATE_EXPERIENCE_BTN_STATE, new ExperienceActBtnUpdateEvent(type, state));
        }

        /// <summary>
        /// Returns true for a panel id recorded by OpenExperieItem and hides the activity view's
        /// game object if that view is open; unrecorded ids return false and change nothing.
        /// </summary>
        public bool OpenTheViewIsHideExperView(int panelId)
        {
            for (int i = 0; i < this.list_activityId.Count; i++)
            {
                if (panelId == list_activityId[i])
                {
                    if (Singleton<ExperienceView>.Instance.IsOpened)
                        Singleton<ExperienceView>.Instance.gameObject.SetActive(false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For a recorded panel id, shows the activity view again if it is open and opens
        /// MoneyView; unrecorded ids do nothing.
        /// </summary>
        public void CloseTheViewIsShowExperView(int panelId)
        {
            for (int i = 0; i < this.list_activityId.Count; i++)
            {
                if (panelId == list_activityId[i])
                {
                    if (Singleton<ExperienceView>.Instance.IsOpened)
                        Singleton<ExperienceView>.Instance.gameObject.SetActive(true);
                    Singleton<com.game.module.main.MoneyView>.Instance.OpenView();
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Read by CheckRedPoint for timed activities; it starts true, and nothing here changes it.
        /// </summary>
        public bool onceRedPoint_XSHD = true;
    }
}
