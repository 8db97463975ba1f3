/*
 * Runs a tabbed window over pay-rank lists, pay activities, gift packs, investment plans and daily
 * goals. Init binds each sub-view singleton to a hidden child panel. Each open then clones a
 * hidden template tab into the grid once per entry in the InvestPlanMode and DailyGoalMode data.
 * Each tab's name holds its entry's id, or list index for pay ranks, and each category keeps its
 * own list. onToggleChange finds the tab's list to choose the sub-view and parses the name as its
 * argument. Model events later refresh only the red dots, never the set of tabs.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    public class InvestPlanMainView : BaseView<InvestPlanMainView>, IView
    {
        private Button btn_close;
        /// <summary>
        /// Template tab: found once under the grid, hidden together with its red dot, and cloned by
        /// every Init*Toggle method. Only the clones are ever shown.
        /// </summary>
        public UIToggle btn_invest;
        private UIGrid grid;
        //充值排行榜按钮列表
        private List<GameObject> labPayTopListToggle;
        //投资计划按钮列表
        private List<GameObject> labPlanToggle;
        //活动按钮列表
        private List<GameObject> labAcivitieToggle;
        //豪礼按钮列表
        private List<GameObject> labHaoliToggle;
        //月卡按钮列表
        private List<GameObject> labMouthCardToggle;

        //直刷王集结活动id
        public static string DAILY_GOAL_ZSWJX_ID = "18";

        /// <summary>
        /// Compared with activity tab names, so in TW_CHECK mode the activity with this id gets no
        /// tab.
        /// </summary>
        public static string DAILY_GOAL_MRXF_ID = "200";//每日限购
        
        /// <summary>
        /// Passed in through OpenView(OpenType). The code tests only for Investplan and ZSWJX, so
        /// every other value simply counts as "not Investplan" when the first tab is picked.
        /// </summary>
        public enum OpenType
        {
            Investplan,
            Activities,
            Haoli,
            MouthCard,
            ZSWJX,
        };

        private OpenType openType;
        private UILabel labTitle;
        /// <summary>
        /// Becomes true once a tab has taken the initial selection during a build, so later
        /// Init*Toggle calls leave the selection alone. It is reset to false at each open.
        /// </summary>
        private bool setToggle;
 

        public override string url
        {
            get { return "UI/InvestPlan/InvestPlanView.assetbundle"; }
        }


        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void Destroy()
        {
            Singleton<InvestPlanView>.Instance.Clear();
            Singleton<ActivitiesView>.Instance.Clear();
            Singleton<HaoliView>.Instance.Clear();
            Singleton<MouthCardView>.Instance.Clear();
        }

        /// <summary>
        /// Creates the five empty tab lists and hides the template and its red dot. It also
        /// attaches each sub-view singleton to its named child panel, which stays hidden until a
        /// tab opens it.
        /// </summary>
        protected override void Init()
        {
            labPayTopListToggle = new List<GameObject>();
            labAcivitieToggle = new List<GameObject>();
            labHaoliToggle = new List<GameObject>();
            labPlanToggle = new List<GameObject>();
            labMouthCardToggle = new List<GameObject>();

            btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
            btn_invest = NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_tz");
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(btn_invest.gameObject, "hhhd"), false);
            btn_invest.SetActive(false);

            Singleton<PayTopList>.Instance.gameObject = FindChild("payTopList");
            Singleton<PayTopList>.Instance.gameObject.SetActive(false);

            Singleton<InvestPlanView>.Instance.gameObject = FindChild("investplan");
            Singleton<InvestPlanView>.Instance.gameObject.SetActive(false);

            Singleton<ActivitiesView>.Instance.gameObject = FindChild("activities");
            Singleton<ActivitiesView>.Instance.gameObject.SetActive(false);

            Singleton<HaoliView>.Instance.gameObject = FindChild("haoli");
            Singleton<HaoliView>.Instance.gameObject.SetActive(false);

            Singleton<MouthCardView>.Instance.gameObject = FindChild("mouthCard");
            Singleton<MouthCardView>.Instance.gameObject.SetActive(false);

            labTitle = NGUITools.FindInChild<UILabel>(gameObject, "bg/biaoti/title_bg/title");
            labTitle.text = LanguageManager.GetWord("InvestPlanMainView_100");
        }

        /// <summary>
        /// Builds one tab per pay-rank entry, named by its index in ListPayRank, which
        /// PayTopList.OpenView later receives. With isEnd false it skips entries whose start and
        /// end times are both zero. With isEnd true it skips any entry with a positive start or end
        /// time. Example: of three entries, if only index 1 has zero times, tabs "0" and "2" come
        /// first and "1" comes last.
        /// </summary>
        private void InitPayTopListToggle(bool isEnd)
        {
            List<PCustomDataType.PPayRankActivity> payRanks = Singleton<InvestPlanMode>.Instance.ListPayRank;

            for (int i = 0; i < payRanks.Count; i++)
            {
                if (isEnd && (payRanks[i].startTime > 0 || payRanks[i].endTime > 0))
                {
                    continue;
                }
                if (!isEnd && payRanks[i].startTime == 0 && payRanks[i].endTime == 0)
                {
                    continue;
                }

                GameObject tabObject = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                tabObject.name = i.ToString();
                labPayTopListToggle.Add(tabObject);

                UILabel labName = NGUITools.FindInChild<UILabel>(tabObject, "name");
                labName.text = payRanks[i].name;

                tabObject.SetActive(true);
                UIToggle toggle = tabObject.GetComponent<UIToggle>();
                toggle.onStateChange = onToggleChange;
                // The first tab created in this build, whatever its category, is switched on.
                // Later tabs skip this because setToggle stays true.
                if (!setToggle)
                {
                    setToggle = true;
                    toggle.value = true;
                }
            }

        }

        /// <summary>
        /// Walks SysInvestmentVo ids from 1001 in steps of 1000 while the id is below row count
        /// times 1001. For example, 3 rows give 1001, 2001 and 3001; a missing row is skipped.
        /// Plans whose price[0][0] is 1 are placed first, and table order is kept within each part.
        /// Finished and expired plans are then hidden before the red dots are set.
        /// </summary>
        private void InitPlanToggle()
        {
            int count = BaseDataMgr.instance.GetDicByType<SysInvestmentVo>().Values.Count;
            uint start = 1001;
            List<uint> keys = new List<uint>();
            List<uint> normalKeys = new List<uint>();

            for (uint key = start; key < count * start; key += 1000)
            {
                SysInvestmentVo sysInvestmentVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(key);

                if (sysInvestmentVo != null)
                {
                    //首充档案相关显示持续时间设置
                    if (sysInvestmentVo.price[0][0] == 1)//显示持续时间的豪礼显示在前面
                    {
                        keys.Add(key);
                    }
                    else
                    {
                        normalKeys.Add(key);
                    }
                }
            }
            keys.AddRange(normalKeys);
            normalKeys.Clear();
            for (int i = 0; i < keys.Count; i++)
            {
                SysInvestmentVo sysInvestmentVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(keys[i]);

                if (sysInvestmentVo != null)
                {
                    GameObject tabObject = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    tabObject.name = sysInvestmentVo.id.ToString();

                    UILabel labName = NGUITools.FindInChild<UILabel>(tabObject, "name");
                    labName.text = sysInvestmentVo.title;

                    tabObject.SetActive(true);
                    UIToggle toggle = tabObject.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    if (!setToggle)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labPlanToggle.Add(tabObject);
                }
            }

            List<GameObject> overdues = new List<GameObject>();
            for (int i = 0; i < labPlanToggle.Count; i++)
            {
                SysInvestmentVo sysInvestmentVo =BaseDataMgr.instance.GetDataById<SysInvestmentVo>(uint.Parse(labPlanToggle[i].name));
                // Group 3 plans are judged by HastPlanRewardIsOverdue, and every other group by
                // HastPlanRewardGetAll.
                if (sysInvestmentVo.group == 3)
                {

                    if (Singleton<InvestPlanMode>.Instance.HastPlanRewardIsOverdue(uint.Parse(labPlanToggle[i].name)))
                    {
                        labPlanToggle[i].SetActive(false);
                        overdues.Add(labPlanToggle[i]);
                    }
                }
                else if (Singleton<InvestPlanMode>.Instance.HastPlanRewardGetAll(uint.Parse(labPlanToggle[i].name)))
                {
                    labPlanToggle[i].SetActive(false);
                    overdues.Add(labPlanToggle[i]);
                }
            }
            // Hidden tabs stay in the grid as inactive children but leave labPlanToggle, so
            // onToggleChange and SetPlanTips no longer see them.
            listRemoveElement(labPlanToggle, overdues);
            SetPlanTips();
        }

        /// <summary>
        /// Removes each listed object from list and ignores any that are absent. Remove drops only
        /// the first match, which is enough because each tab is added once.
        /// </summary>
        private void listRemoveElement(List<GameObject> list, List<GameObject> listOverdues)
        {
            foreach (GameObject o in listOverdues)
            {
                if (list.Contains(o))
                {
                    list.Remove(o);
                }
            }
        }

        /// <summary>
        /// Builds one tab per ActivitiesData entry, named by the activity id that
        /// ActivitiesView.OpenView and CheckActivityTips receive. Null data gives no tabs.
        /// </summary>
        private void InitActivitiesToggle()
        {
            if (Singleton<InvestPlanMode>.Instance.ActivitiesData != null)
            {
                foreach (var activity in Singleton<InvestPlanMode>.Instance.ActivitiesData)
                {
                    if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && activity.id.ToString() == DAILY_GOAL_MRXF_ID) continue;
                    
                    GameObject tabObject = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    tabObject.name = activity.id.ToString();

                    UILabel labName = NGUITools.FindInChild<UILabel>(tabObject, "name");
                    labName.text = activity.tag;

                    tabObject.SetActive(true);
                    UIToggle toggle = tabObject.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    // Unlike pay-rank, plan and daily-goal tabs, an activity tab takes the initial
                    // selection only when the window was not opened for Investplan.
                    if (!setToggle && openType != OpenType.Investplan)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labAcivitieToggle.Add(tabObject);
                }
            }

            SetActivitiesTips();
        }
        /// <summary>
        /// 豪礼
        /// </summary>
        private void InitHaoliToggle()
        {
            // Builds one tab per HaoliInfo entry, named by gift id. Null data gives no tabs, and,
            // as with activities, the first tab is selected only when openType is not Investplan.
            if (Singleton<InvestPlanMode>.Instance.HaoliInfo != null)
            {
                foreach (var haoli in Singleton<InvestPlanMode>.Instance.HaoliInfo)
                {
                    GameObject tabObject = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    tabObject.name = haoli.id.ToString();

                    UILabel labName = NGUITools.FindInChild<UILabel>(tabObject, "name");
                    labName.text = haoli.tag;

                    tabObject.SetActive(true);
                    UIToggle toggle = tabObject.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    if (!setToggle && openType != OpenType.Investplan)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labHaoliToggle.Add(tabObject);
                }
            }

            SetHaoliTips();
        }

        /// <summary>
        /// Adds a tab only for ids in DailyGoalIdList that have a SysDailyGoalVo row. The tab name
        /// is later parsed as a byte for the red dot and as a uint for MouthCardView.
        /// </summary>
        private void InitMouthCardToggle()
        {
            List<uint> mouthCards = Singleton<InvestPlanMode>.Instance.DailyGoalIdList;


            foreach (uint id in mouthCards)
            {
                SysDailyGoalVo sysDailyGoalVo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(id);

                if(sysDailyGoalVo!=null)
                {
                    GameObject tabObject = NGUITools.AddChild(grid.gameObject, btn_invest.gameObject);
                    tabObject.name = sysDailyGoalVo.id.ToString();

                    UILabel labName = NGUITools.FindInChild<UILabel>(tabObject, "name");
                    labName.text = sysDailyGoalVo.name;

                    tabObject.SetActive(true);
                    UIToggle toggle = tabObject.GetComponent<UIToggle>();
                    toggle.onStateChange = onToggleChange;
                    if (!setToggle)
                    {
                        setToggle = true;
                        toggle.value = true;
                    }
                    labMouthCardToggle.Add(tabObject);
                }
                
                
            }

            SetMouthCardTips();
        }

        /// <summary>
        /// A plan tab's dot shows when any investment in the same config group as the tab's plan
        /// has state 1.
        /// </summary>
        private void SetPlanTips()
        {
            foreach (GameObject tabObject in labPlanToggle)
            {

                NGUITools.FindChild(tabObject, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.HasInvestPlanReward(ushort.Parse(tabObject.name)));

            }
           
        }

        private void SetActivitiesTips()
        {
            foreach (GameObject tabObject in labAcivitieToggle)
            {
                NGUITools.FindChild(tabObject, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckActivityTips(ushort.Parse(tabObject.name)));
            }
        }

        /// <summary>
        /// A gift tab's dot shows when that gift has an entry in STATE_CAN_REWARD. DataUpdated
        /// calls this on UPDATE_HAOLI_REWARD.
        /// </summary>
        public void SetHaoliTips()
        {
            foreach (GameObject tabObject in labHaoliToggle)
            {
                NGUITools.FindChild(tabObject, "hhhd").SetActive(Singleton<InvestPlanMode>.Instance.CheckHaoliTips(ushort.Parse(tabObject.name)));
            }
        }

        /// <summary>
        /// The dot shows only when DailyGoalMode has an entry for the id and that entry's state is
        /// 1. A missing entry hides the dot.
        /// </summary>
        public void SetMouthCardTips()
        {
            foreach (GameObject tabObject in labMouthCardToggle)
            {
                PCustomDataType.PDailyGoal pDailyGoal =
                    Singleton<DailyGoalMode>.Instance.GetPDailyGoal(byte.Parse(tabObject.name));

                NGUITools.FindChild(tabObject, "hhhd").SetActive(pDailyGoal != null && pDailyGoal.state == 1);
            }
        }

        /// <summary>
        /// RequestInvestPlanInfo is sent first, but the tabs are built from what the models hold at
        /// this moment. Later replies only reach DataUpdated. Tabs are created in this order: pay
        /// ranks with a time, activities, gifts, plans, daily goals, then pay ranks without times.
        /// setToggle is reset so the first eligible tab of this build is switched on.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<InvestPlanMode>.Instance.isFirstOpen = false;
            btn_close.onClick = onCloseClick;

            Singleton<InvestPlanControl>.Instance.RequestInvestPlanInfo();
            setToggle = false;
            InitPayTopListToggle(false);
            InitActivitiesToggle();
            InitHaoliToggle();
            InitPlanToggle();//首充档案
            InitMouthCardToggle();
            InitPayTopListToggle(true);

            //根据打开的界面类型去 显示红点
            if (!Singleton<InvestPlanMode>.Instance.InvestAllGet && openType == OpenType.Investplan && labPlanToggle.Count > 0)
            {
                //首充档案 所有可获取
                labPlanToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labAcivitieToggle.Count > 0)
            {
                // Used when the plan branch does not apply. The first activity tab wins, then the
                // first gift tab, then the first daily-goal tab; pay-rank tabs are never chosen
                // here. Example: opened for Investplan with InvestAllGet true and one activity
                // present, that activity's tab is selected.
                labAcivitieToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labHaoliToggle.Count > 0)
            {
                labHaoliToggle[0].GetComponent<UIToggle>().value = true;
            }
            else if (labMouthCardToggle.Count > 0)
            {
                    
                labMouthCardToggle[0].GetComponent<UIToggle>().value = true;
            }


            // Opening for ZSWJX then selects the daily-goal tab named DAILY_GOAL_ZSWJX_ID,
            // overriding the choice above. If no such tab exists, the earlier choice stands.
            if (openType == OpenType.ZSWJX)
            {
               
                for (int i = 0; i < labMouthCardToggle.Count; i++)
                {
                 
                    UnityEngine.Debug.LogWarning("labMouthCardToggle:" + labMouthCardToggle[i]);
                    if (labMouthCardToggle[i].name == DAILY_GOAL_ZSWJX_ID)
                    {
                        labMouthCardToggle[i].GetComponent<UIToggle>().value = true;
                        break;
                    }
                }

            }


        }

        /// <summary>
        /// CancelUpdateHandler removes the same two handlers, so the two methods must stay in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
            Singleton<DailyGoalMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<DailyGoalMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Maps model events to red-dot refreshes only. Activity rewards, gift rewards and
        /// investment info come from InvestPlanMode; info and goal updates come from DailyGoalMode.
        /// Any other code, UPDATE_PAYTOPLIST included, changes nothing here.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<InvestPlanMode>.Instance)
            {
                if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD)
                {
                    SetActivitiesTips();
                }
                else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD)
                {
                    SetHaoliTips();
                }
                else if (code == Singleton<InvestPlanMode>.Instance.UPDATE_INVEST_INFO)
                {
                    SetPlanTips();
                }
            }
            else if (sender == Singleton<DailyGoalMode>.Instance)
            {
                if (code == DailyGoalMode.UPDATE_INFO || code == DailyGoalMode.UPDATE_DG)
                {
                    SetMouthCardTips();
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<PayTopList>.Instance.CloseView();
            Singleton<InvestPlanView>.Instance.CloseView();
            Singleton<ActivitiesView>.Instance.CloseView();
            Singleton<HaoliView>.Instance.CloseView();
            Singleton<MouthCardView>.Instance.CloseView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Sub-view opened by the last selected tab. All tabs of a category share one singleton, so
        /// this view is closed before the next one opens.
        /// </summary>
        private IView oldOpenView;

        /// <summary>
        /// Acts only when a tab turns on; the previous view is closed through oldOpenView instead.
        /// UIToggle.current is the toggle that fired. Its list picks the sub-view, and its name
        /// supplies the index or id.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                if (oldOpenView != null)
                {
                    oldOpenView.CloseView();
                    oldOpenView = null;
                }

                if (labPayTopListToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<PayTopList>.Instance.OpenView(int.Parse(UIToggle.current.gameObject.name));
                    oldOpenView = Singleton<PayTopList>.Instance;
                }
                else if (labPlanToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<InvestPlanView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<InvestPlanView>.Instance;
                }
                else if (labAcivitieToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<ActivitiesView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<ActivitiesView>.Instance;
                }
                else if (labHaoliToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<HaoliView>.Instance.OpenView(ushort.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<HaoliView>.Instance;
                }
                else if (labMouthCardToggle.Contains(UIToggle.current.gameObject))
                {
                    Singleton<MouthCardView>.Instance.OpenView(uint.Parse(UIToggle.current.name));
                    oldOpenView = Singleton<MouthCardView>.Instance;
                }
            }
        }

        /// <summary>
        /// openType is stored before base.OpenView so that the tab selection in HandleAfterOpenView
        /// sees the requested type.
        /// </summary>
        public void OpenView(OpenType openType)
        {
            this.openType = openType;
            base.OpenView();
        }
    }
}
