/*
 * Runs the daily-goal panel, where two tabs, daily goals and growth goals, share one scrolling
 * grid. Init finds the widgets, hides the row template and the experience row, and collects the
 * prebuilt grow rows. Choosing a tab either asks DailyGoalMode to fetch that list or draws the
 * cached one. DailyGoalMode's dataUpdated event, subscribed in RegisterUpdateHandler, then drives
 * redraws, reward alerts and hiding the experience row, according to a type code and only for the
 * tab on screen. UpdateInfo and UpdateGrowInfo each hide the other tab's rows, pick guideButton
 * for the guide system and run a one-shot guide callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Manager;
using PCustomDataType;
using com.game.Public.Confirm;
using com.game.module.test;
using Com.Game.Module.Waiting;

namespace com.game.module.DailyGoal
{
    public class DailyGoalView : BaseView<DailyGoalView>
    {
        public enum NAVIGATION_TYPE
        {
            /**每日目标 */
            NAV_DAILY_GOAL = 1,
            /** 成长目标*/
            NAV_GROW_GOAL = 2
        }
        GameObject item;
        /// <summary>
        /// Daily rows keyed by goal id. They are built once from config the first time UpdateInfo
        /// gets a list, then reused.
        /// </summary>
        Dictionary<byte, DailyGoalObj> items;

		UIGrid grid;

        /// <summary>
        /// Grow rows, beginning with the prefab's grow0, grow1, ... children. UpdateGrowInfo adds
        /// clones but never removes rows.
        /// </summary>
        List<GrowGoalObj> growItems;

        /// <summary>
        /// Button the guide should point at. It is chosen again on every redraw and is null when no
        /// row qualifies.
        /// </summary>
        public Button guideButton;

        /// <summary>
        /// Each callback runs once after the next matching redraw and is then cleared.
        /// </summary>
        public EventDelegate.Callback GuideAwardCallback;
        public EventDelegate.Callback GuideGrowOpenViewCallback;
        public EventDelegate.Callback GuideRewardCallback;

        public Button btnClose;
        public Button btnRewardOk;
        /// <summary>
        /// Row for claiming stored experience with coins or diamonds. It starts hidden and is
        /// hidden again after a claim (type 5) or on switching to the grow tab.
        /// </summary>
        private GameObject getExpObj;
        /// <summary>
        /// Empty-list marker, shown when no row of the current tab is visible.
        /// </summary>
        private GameObject noneObj;

        public override string url
        {
            get
            {
                return "UI/DailyGoal/DailyGoalView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 24;
            }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        protected override void Init()
        {
            // The grid child named 0 is the experience row. It is filled in here but kept hidden.
            getExpObj = NGUITools.FindChild(gameObject,"contents/grid/0");
			getExpObj.SetActive(false);
            InitGetExp(getExpObj);

            chkDaily = FindInChild<UIToggle>("BG/function/chb_menu_daily");
            chkGrow = FindInChild<UIToggle>("BG/function/chb_menu_grow");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "contents/grid");
            // Resetting the scroll view after each layout keeps the list aligned when rows appear
            // or disappear.
            grid.onReposition = NGUITools.FindInChild<UIScrollView>(gameObject, "contents").ResetPosition;
            btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            btnClose.onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            // The item row is only a template: it stays hidden and is cloned under its parent for
            // every daily row and every extra grow row.
            item = NGUITools.FindChild(gameObject, "contents/grid/item");
            item.SetActive(false);
            items = new Dictionary<byte, DailyGoalObj>();

            noneObj = FindChild("none");
            noneObj.SetActive(false);

            growItems = new List<GrowGoalObj>();

            // The starting values are set before the shared TabViewOnClick handler is added to
            // both toggles.
            chkDaily.value = true;
            chkGrow.value = false;
            EventDelegate.Add(chkDaily.onChange,TabViewOnClick);
            EventDelegate.Add(chkGrow.onChange,TabViewOnClick);

            NGUITools.FindChild(chkDaily.gameObject,"tips").SetActive(false);

            // Collects grow0, grow1, ... and stops at the first missing name, so the prefab
            // decides how many rows exist up front.
            int index = 0;
			GameObject go = NGUITools.FindChild(grid.gameObject,"grow"+index);
			while (go != null) {
                GrowGoalObj growGoalObj = new GrowGoalObj(go);
                growItems.Add(growGoalObj);
                ++index;
                go =  NGUITools.FindChild(grid.gameObject, "grow" + index);
            }
        }

        void InitGetExp(GameObject expPanel)
        {
			// The reward label shows the full GetExp_Exp amount after its localized prefix.
			NGUITools.FindInChild<UILabel>(expPanel,"reward").text = LanguageManager.GetWord("DailyGoalView_300")+Singleton<DailyGoalMode>.Instance.GetExp_Exp;
            UISprite icon = NGUITools.FindInChild<UISprite>(expPanel, "item/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = "900120";
			NGUITools.FindInChild<UISprite>(expPanel,"item/pzk").spriteName = "frame_item_B";
			NGUITools.FindInChild<UISprite>(expPanel,"item/effect_background").spriteName = "frame_item_B1";

            // The two buttons show the coin and diamond prices and call OnGetExp with 1 and 2.
            Button coinButton = NGUITools.FindInChild<Button>(expPanel, "btn_haf");
            coinButton.label.text = Singleton<DailyGoalMode>.Instance.GetExp_Coin.ToString();
            coinButton.onClick = delegate(GameObject o)
            {
                OnGetExp(1);
            };

			Button button = NGUITools.FindInChild<Button>(expPanel,"btn_all");
			button.label.text = Singleton<DailyGoalMode>.Instance.GetExp_Diam.ToString();
            button.onClick = delegate(GameObject o)
            {
				OnGetExp(2);
            };

			NGUITools.FindInChild<UISprite>(expPanel,"neikuang3").spriteName = "diban07";
        }

        /// <summary>
        /// Type 2 pays diamonds for half of GetExp_Exp, and any other type pays coins for a
        /// quarter; 1000 experience shows 500 or 250. Amounts are wrapped in NGUI colour tags, and
        /// DailyGoalMode.GetExp(type) runs only if the player presses OK.
        /// </summary>
        void OnGetExp(byte type)
        {
            string typeTxt = null;
            string expTxt = null;
            if (type == 2)
            {
                typeTxt = string.Format("[279800]{0}[-]", Singleton<DailyGoalMode>.Instance.GetExp_Diam) + LanguageManager.GetWord("DailyGoalView_400");
                expTxt = string.Format("[ff7000]{0}[-]", (Singleton<DailyGoalMode>.Instance.GetExp_Exp / 2)) + "(50%)";
            }
            else
            {
                typeTxt = string.Format("[279800]{0}[-]", Singleton<DailyGoalMode>.Instance.GetExp_Coin) + LanguageManager.GetWord("DailyGoalView_500");
                expTxt = string.Format("[ff7000]{0}[-]", (Singleton<DailyGoalMode>.Instance.GetExp_Exp / 4)) + "(25%)";
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("DailyGoalView_600"),typeTxt,expTxt), "OK_CANCEL", () =>
            {
                Singleton<DailyGoalMode>.Instance.GetExp(type);
            },NGUIText.Alignment.Automatic);
        }

        protected override void HandleAfterOpenView()
        {
            // Checks the toggle for the tab stored in currentClickNavID when the view opens.
            if (currentClickNavID == NAVIGATION_TYPE.NAV_DAILY_GOAL)
            {
                chkDaily.startsActive = true;
                chkDaily.value = true;
            }else
            {
                chkGrow.startsActive = true;
                chkGrow.value = true;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated += UpdateHandle;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<DailyGoalMode>.Instance.dataUpdated -= UpdateHandle;
        }

        /// <summary>
        /// DailyGoalMode type codes 1, 2 and 5 are acted on only while the daily tab is current,
        /// and 3 and 4 only on the grow tab. Other codes are ignored. For 4, the reward alert is
        /// shown before the list is redrawn.
        /// </summary>
        void UpdateHandle(object sender,int type) 
        {
            if (currentClickNavID == NAVIGATION_TYPE.NAV_DAILY_GOAL)
            {
                if (type == 1)
                {//初始化或者领取之后刷新数据
                    UpdateInfo(Singleton<DailyGoalMode>.Instance.dailyGoalList);
                }
                else if (type == 2)
                {//领取奖励
                    UpdateReward(Singleton<DailyGoalMode>.Instance.RewardId);
                }
                else if (type == 5)
                {//领取活跃度
                    getExpObj.SetActive(false);
                    grid.Reposition();
                    // The daily tab's tip dot stays on while daily rewards or the experience tip
                    // remain.
                    NGUITools.FindChild(chkDaily.gameObject, "tips").SetActive(Singleton<DailyGoalMode>.Instance.ShowTipsDaily|| Singleton<DailyGoalMode>.Instance.showExpTips);
                }
            }else if (currentClickNavID == NAVIGATION_TYPE.NAV_GROW_GOAL)
            {
                if (type == 3)
                {//初始化成长目标
                    UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
                }
                else if (type == 4)
                {//成长目标领取奖励
					UpdateGrowReward(Singleton<DailyGoalMode>.Instance.GrowRewardId);
                    UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
                }
            }
        }

        public UIToggle chkDaily;
        public UIToggle chkGrow;
        public bool bGuideGo;
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_DAILY_GOAL;
        /// <summary>
        /// onChange fires for the toggle being turned off as well as the one turned on. Only the
        /// toggle that became checked switches the tab, so each switch loads data once. Moving to
        /// the grow tab also hides the experience row.
        /// </summary>
        void TabViewOnClick()
        {
            bool tabSwitch = false;
            UIToggle toggle = UIToggle.current;
            if (toggle.Equals(chkDaily))
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_DAILY_GOAL;
                    tabSwitch = true;
                }
            }
            else if (toggle.Equals(chkGrow))
            {
                if (UIToggle.current.value)
                {
                    currentClickNavID = NAVIGATION_TYPE.NAV_GROW_GOAL;
                    tabSwitch = true;
                    getExpObj.SetActive(false);
                }
            }
            if (tabSwitch)
            {
                setClickNavState(currentClickNavID);
            }
        }

        /// <summary>
        /// If the tab's list is not cached yet, DailyGoalMode is asked to fetch it from the server;
        /// otherwise the cached list is drawn at once.
        /// </summary>
        void setClickNavState(NAVIGATION_TYPE type)
        {
            switch (type)
            {
                case NAVIGATION_TYPE.NAV_DAILY_GOAL:
                    chkDaily.value = true;
                    if (Singleton<DailyGoalMode>.Instance.dailyGoalList == null)
                    {
                        Singleton<DailyGoalMode>.Instance.GetInfoFromSever();
                    }else 
                    {
                        UpdateInfo(Singleton<DailyGoalMode>.Instance.dailyGoalList);
                    }
                    break;
                case NAVIGATION_TYPE.NAV_GROW_GOAL:
                    chkGrow.value = true;
                    if (Singleton<DailyGoalMode>.Instance.growTaskList == null)
                    {
                        Singleton<DailyGoalMode>.Instance.GetGrowInfoFromSever();
                    }else
                    {
                        UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A null list hides every daily row and shows the empty marker; UpdateGrowInfo calls it
        /// this way to clear this tab. Otherwise grow rows are hidden through UpdateGrowInfo(null),
        /// each server record is applied, and guideButton is picked. The two methods call each
        /// other only with null, which returns early, so they cannot loop.
        /// </summary>
        void UpdateInfo(List<PCustomDataType.PDailyGoal> DgList)
        {
            // The tip dot also counts the experience row while it is still showing.
            NGUITools.FindChild(chkDaily.gameObject, "tips").SetActive(Singleton<DailyGoalMode>.Instance.ShowTipsDaily || getExpObj.activeInHierarchy||Singleton<DailyGoalMode>.Instance.showExpTips);
            if (DgList == null)
            {//所有物品隐藏
                foreach (var dgo in items.Values)
                {
                    dgo.SetActive(false);
                }
                noneObj.SetActive(true);
                return;
            }
            //未初始化
            if (items == null || items.Count <= 0)
            {
                items = new Dictionary<byte, DailyGoalObj>();

                // Goals 17 and 18 get no row. Each clone starts hidden until Update decides.
                List<data.SysDailyGoalVo> dailyGoalList = BaseDataMgr.instance.GetDailyGoalVoList();
                foreach (var daily in dailyGoalList)
                {
                    if (daily.id == 17 || daily.id == 18)
                    {
                        continue;
                    }
                    GameObject o = NGUITools.AddChild(item.transform.parent.gameObject, item);
                    o.SetActive(false);
                    DailyGoalObj dailyGoalObj = new DailyGoalObj(o, daily);
                    items.Add((byte)daily.id, dailyGoalObj);
                }
            }
            
            //成长目标全部设为不能看
            UpdateGrowInfo(null);
            // Server time as hour*100+minute, the same form as each row's window.
            float time = GetSeverTime(SystemData.ServerTime.Instance.Timestamp);

            // Searches for a timed goal whose window contains now. If none does, nextTimeGoal
            // becomes the goal starting soonest after now; with windows 1200-1400 and 1800-2000 at
            // 1500, the 1800 goal is chosen. Untimed goals (-1) are skipped.
            bool hasTimeShow = false;
            DailyGoalObj nextTimeGoal = null;
            foreach (var dgo in items.Values)
            {
                if (dgo.startTime < 0)
                {
                    continue;
                }
                if (dgo.startTime <= time && dgo.endTime >= time)
                {
                    hasTimeShow = true;
                    break;
                }
                if (nextTimeGoal == null || nextTimeGoal.startTime > dgo.startTime)
                {
                    if (dgo.startTime > time)
                    {
                        nextTimeGoal = dgo;
                    }
                }
            }
            

            bool none = true;
            guideButton = null;
            float maxId = 10000000;
            foreach (var daily in DgList)
            {
                if (items.ContainsKey(daily.id))
                {
                    DailyGoalObj dailyGoalObj = items[daily.id];

                    dailyGoalObj.Update(daily,time);

                    // With no window open, the upcoming timed goal is shown even though Update hid
                    // it, so the player can see what comes next.
                    if (!hasTimeShow && dailyGoalObj == nextTimeGoal)
                    {
                        dailyGoalObj.SetActive(true);
                    }
                    if (dailyGoalObj.item.activeSelf)
                    {
                        none = false;
                    }
                    // Since claimable rows are named 1000+id and others 2000+id, the smallest
                    // parsed name is the lowest id among rows whose button shows. The claim
                    // buttons compete unless bGuideGo is set, in which case the go buttons compete
                    // and rows without one are hidden.
                    if (!bGuideGo && dailyGoalObj.join.gameObject.activeInHierarchy && maxId > int.Parse(dailyGoalObj.item.name))
                    {
                        maxId = int.Parse(dailyGoalObj.item.name);
                        guideButton = dailyGoalObj.join;
                    }
                    if (bGuideGo && dailyGoalObj.btnGo.gameObject.activeInHierarchy && maxId > int.Parse(dailyGoalObj.item.name))
                    {
                        maxId = int.Parse(dailyGoalObj.item.name);
                        guideButton = dailyGoalObj.btnGo;
                    }
                    if(bGuideGo && !dailyGoalObj.btnGo.gameObject.activeInHierarchy)
                    {
                        dailyGoalObj.SetActive(false);
                    }
                }
            }

            noneObj.SetActive(none);

            grid.Reposition();

            // The guide callback runs after layout. bGuideGo is reset afterwards, so it affects a
            // single redraw.
            if (GuideAwardCallback != null)
            {
                GuideAwardCallback();
                GuideAwardCallback = null;
            }
            bGuideGo = false;
        }

        /**更新领取奖励*/
        void UpdateReward(byte id)
        {
            // Hides the claimed row and marks its record in DailyGoalMode's list as fully claimed
            // (2), so the redraw keeps it hidden. The reward from DailyGoalObj.getReward goes to
            // the new-items alert. The list is redrawn even when the id has no row.
            if (items.ContainsKey(id))
            {
                DailyGoalObj dailyGoalObj = items[id];
                dailyGoalObj.SetActive(false);
                foreach (PDailyGoal pdg in Singleton<DailyGoalMode>.Instance.dailyGoalList)
                {
                    if (pdg.id == id)
                    {
                        pdg.state = 2;
                        break;
                    }
                }
                uint itemID;
                uint itemNum;
                DailyGoalObj.getReward(id, out itemID, out itemNum);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(itemID, itemNum);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
            }
            UpdateInfo(Singleton<DailyGoalMode>.Instance.dailyGoalList);
        }

        /// <summary>
        /// A null list hides all grow rows and shows the empty marker. Otherwise the daily rows are
        /// hidden, rows are cloned until there is one per task, and the first DgList.Count rows are
        /// shown and updated in list order while the rest are hidden. With 3 prebuilt rows and 5
        /// tasks, 2 rows are cloned; a later list of 2 tasks hides 3 of them.
        /// </summary>
        void UpdateGrowInfo(List<PCustomDataType.PGrowTask> DgList)
        {
            if (DgList == null)
            {
                foreach (var gDgo in growItems)
                {
                    gDgo.SetActive(false);
                }
                noneObj.SetActive(true);
                return;
            }
            UpdateInfo(null);

            int oldItemCount = growItems.Count;
            int newItemCount = DgList.Count;
            noneObj.SetActive(newItemCount == 0);
            for (int i = 0; i < newItemCount - oldItemCount; i++)
            {
                GameObject o = NGUITools.AddChild(item.transform.parent.gameObject, item);
                o.SetActive(false);
                GrowGoalObj growGoalObj = new GrowGoalObj(o);
                growItems.Add(growGoalObj);
            }
            guideButton = null;
            uint minTaskId = uint.MaxValue;
            for (int i = 0; i < growItems.Count; i++)
            {
                if (i < newItemCount)
                {
                    growItems[i].SetActive(true);
                    growItems[i].Update(DgList[i]);
                    // guideButton becomes the claim button of the claimable (state 1) task with
                    // the lowest id.
                    if (DgList[i].id < minTaskId && DgList[i].state == 1)
                    {
                        minTaskId = DgList[i].id;
                        guideButton = growItems[i].join;
                    }
                }else
                {
                    growItems[i].SetActive(false);
                }
            }
            grid.Reposition();

            if (GuideGrowOpenViewCallback != null)
            {
                GuideGrowOpenViewCallback();
                GuideGrowOpenViewCallback = null;
            }
        }

        /**更新成长目标领取奖励*/
        void UpdateGrowReward(uint id) 
        {
            // Finds the row holding the claimed task to read its reward for the alert. It stops at
            // the first match.
            for (int i = 0; i < growItems.Count; i++)
            {
                GrowGoalObj growGoalObj = growItems[i];
                if (growGoalObj.growGoal.id == id)
                {
                    uint itemID;
                    uint itemNum;
                    growGoalObj.getReward(id,out itemID,out itemNum);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(itemID, itemNum);
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                    break;
                }
            }

            // When the task's config has no follow-up (next is 0), the grow list is redrawn here.
            data.SysGrowTaskVo growTaskVo = BaseDataMgr.instance.GetDataById<data.SysGrowTaskVo>(id);
            if (growTaskVo.next == 0)
            {//没有下一个了
                UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
            }
        }
        /// <summary>
        /// Converts a server timestamp via TimeUtil.GetTime into hour*100+minute; 14:05 gives 1405,
        /// matching DailyGoalObj.startTime and endTime.
        /// </summary>
        public int GetSeverTime(int t)
        {
            DateTime severDate = utils.TimeUtil.GetTime(t);
            int hour = int.Parse(string.Format("{0:HH}", severDate));
            int mm = int.Parse(string.Format("{0:mm}", severDate));
            return hour * 100 + mm;
        }

        public override void OnReConnect()
        {
            // After a reconnect, an open view requests fresh data for its current tab and then
            // closes.
            if (IsOpened)
            {
                if (currentClickNavID == NAVIGATION_TYPE.NAV_DAILY_GOAL)
                {
                    Singleton<DailyGoalMode>.Instance.GetInfoFromSever();
                }else
                {
                    Singleton<DailyGoalMode>.Instance.GetGrowInfoFromSever();
                }
                CloseView();
            }
        }

        void OnClickClose(GameObject obj)
        {
            CloseView();
        }
    }
}
