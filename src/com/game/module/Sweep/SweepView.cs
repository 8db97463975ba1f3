/*
 * Runs the sweep board screen: a fixed 10-column by 7-row grid of SweepItem cells, a status
 * header, an action popup and a scrolling log. The board and labels are drawn from state cached in
 * SweepMode. The view sends requests through SweepControl and redraws when the mode raises
 * dataUpdated or dataUpdatedWithParam, which are registered and removed in pairs. Cells are
 * addressed by the list index (row - 1) * 10 + (column - 1), so the creation order in Init must
 * match that formula. The log keeps a running y position in startY; full rebuilds reset it and
 * single appends extend it.
 */
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.SurviveDungeon;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Chat;
using Proto;
using UnityEngine;

namespace com.game.module.Sweep
{
    class SweepView : BaseView<SweepView>
    {
        /// <summary>
        /// Board dimensions; items holds ROW * COLUMN = 70 cells whatever size the current level
        /// uses.
        /// </summary>
        private const int COLUMN = 10, ROW = 7;
        public override bool isDestroy
        {
            get { return true; }

        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private UILabel txt_time;
        private UILabel txt_life;
        private UILabel txt_remainBomb;
        private UILabel txt_remainTime;
        private UILabel txt_level;
        private UILabel txt_flag;
        private UILabel tip;
        private Button btn_add;
        private Button btn_open;
        private Button btn_flag;
        private Button btn_closeOperate;
        private Button btn_chat;
        private Button btn_reward;
        private int remainTime;

        public override string url
        {
            get
            {
                return "UI/Sweep/SweepView.assetbundle";
            }
        }

        private byte curLevel = 0;
        private GameObject operatePanel;
        private float xOffset, yOffset;
        private SweepItem curSelectedItem;
        private GameObject logTemp,logContent;
        /// <summary>
        /// Vertical gap between consecutive log lines, added to each label's height when stacking
        /// them downward.
        /// </summary>
        private int logGap = 5;
        private float startY, startX,originalstartY;
        private UIScrollView scrollView;
        public override int panelID
        {
            get
            {
                return 246;
            }
        }

        protected override void Init()
        {
            base.Init();
            // The cell already in the layout becomes items[0], and the loop clones it 69 times, so
            // the list fills in row-major order.
            items.Clear();
            curLevel = 0;
            FindInChild<Button>("btn_rule").onClick = (GameObject e) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), panelID, null);
            };
            FindInChild<Button>("btn_close").onClick = (GameObject e) =>
            {
                CloseView();
            };
            GameObject firstItem = FindChild("rightPanel/Grid/item");
            GameObject content = FindChild("rightPanel/Grid");
            SweepItem item = NGUITools.AddMissingComponent<SweepItem>(firstItem);
            item.init();
            item.addItemClickCallBack(sweeItemClick);
            items.Add(item);
            GameObject source = item.gameObject;
            for (int i = 1; i < ROW * COLUMN; i++)
            {
              
                item = NGUITools.AddChild(content, source.gameObject).GetComponent<SweepItem>();
                
                // Row and column are 1-based, e.g. i = 23 gives row 3, column 4, which matches the
                // index formula used by updateGrid.
                item.row = i/COLUMN + 1;
                item.col = i % COLUMN + 1;
                items.Add(item);
                item.addItemClickCallBack(sweeItemClick);
                item.init();
            }

            txt_time = FindInChild<UILabel>("rightPanel/txt_time");
            txt_life = FindInChild<UILabel>("rightPanel/txt_life");
            txt_remainBomb = FindInChild<UILabel>("rightPanel/txt_remainBomb");
            txt_remainTime = FindInChild<UILabel>("rightPanel/txt_remainTime");
            txt_level = FindInChild<UILabel>("rightPanel/txt_level");
            txt_flag = FindInChild<UILabel>("rightPanel/txt_flag");
            btn_add = FindInChild<Button>("rightPanel/btn_add");
            btn_open = FindInChild<Button>("operatePanel/btn_open");
            btn_flag = FindInChild<Button>("operatePanel/btn_flag");
            btn_chat = FindInChild<Button>("logPanel/btn_chat");
            btn_reward = FindInChild<Button>("rightPanel/btn_reward");
            btn_reward.onClick = onViewReward;
            btn_chat.onClick = onChat;
            
            btn_closeOperate = FindInChild<Button>("operatePanel/btn_close");
            tip = FindInChild<UILabel>("operatePanel/tip");
            btn_open.onClick = onOpenGrid;
            btn_flag.onClick = onFlagGrid;
            btn_closeOperate.onClick = onCloseOperatePanel;
            btn_add.onClick = onAdd;

            operatePanel = FindChild("operatePanel");
            logTemp = FindChild("logPanel/content/txt");
            // The hidden log template's position is the origin for every log line laid out later.
            startX = logTemp.transform.localPosition.x;
            originalstartY = logTemp.transform.localPosition.y;
            logContent = FindChild("logPanel/content");
            scrollView = FindInChild<UIScrollView>("logPanel/content");
            logTemp.SetActive(false);
            NGUITools.SetActive(txt_time, false);
            NGUITools.SetActive(txt_remainTime, false);
            // The offset between the action popup and the first cell is measured once, so the
            // popup can be placed beside whichever cell is clicked.
            xOffset = operatePanel.transform.localPosition.x - firstItem.transform.localPosition.x;
            yOffset = operatePanel.transform.localPosition.y - firstItem.transform.localPosition.y;

            // The original content position and clip offset are saved so a full log rebuild can
            // scroll the list back to its top.
            originalContentY = logContent.transform.localPosition.y;
            panel = FindInChild<UIPanel>("logPanel/content");
            panelOffset = panel.clipOffset;
        }

        private void onChat(GameObject go)
        {
            Singleton<ChatView>.Instance.OpenGuildChatView();
        }

        private void onViewReward(GameObject go)
        {
            Singleton<SweepReward>.Instance.OpenView();
        }

        private void onAdd(GameObject go)
        {
            // Buying needs the player's own info, which arrives only with a self-info update.
            if (Singleton<SweepMode>.Instance.selfInfo == null)
            {
                return;
            }
            // The price array is indexed by how many purchases have already been made, and the
            // last entry applies once that count runs past the end, e.g. with three prices and
            // five purchases the third price is shown.
            uint[] ds = BaseDataMgr.instance.GetDataById<SysPriceVo>(4799).diam;
            uint cur = Singleton<SweepMode>.Instance.selfInfo.opBuyCount;
            uint diam = 0;
            if (ds.Length > cur)
            {
                diam = ds[cur];
            }
            else
            {
                diam = ds[ds.Length - 1];
            }
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("SweepView_700"), diam), "OK_CANCEL", delegate()
            {
                Singleton<SweepControl>.Instance.requesetBuyTime(1);
            });
        }

        private void onCloseOperatePanel(GameObject go)
        {
            operatePanel.SetActive(false);
        }

        private void onOpenGrid(GameObject go)
        {
            // Sends the current level and the 1-based row and column of the cell last clicked,
            // with operation code 1; onFlagGrid sends the same with code 2.
            Singleton<SweepControl>.Instance.requestOperate(curLevel, (byte)curSelectedItem.row, (byte)curSelectedItem.col, 1);
            operatePanel.SetActive(false);
        }

        private void onFlagGrid(GameObject go)
        {
            Singleton<SweepControl>.Instance.requestOperate(curLevel, (byte)curSelectedItem.row, (byte)curSelectedItem.col, 2);
            operatePanel.SetActive(false);
        }

        private void sweeItemClick(SweepItem item)
        {
            operatePanel.SetActive(true);
            Vector3 pos = item.gameObject.transform.localPosition;
            float y = pos.y + yOffset;
            float x = pos.x + xOffset;
            // Rows 5 to 7 put the popup at the height of items[30], the first cell of row 4.
            // Columns 8 to 10 place it 310 units left of the cell. Other cells use the measured
            // offset.
            if (item.row >= 5)
            {
                y = items[30].transform.localPosition.y + yOffset;
            }
            if (item.col >= 8)
            {
                x = item.gameObject.transform.localPosition.x - 310;
            }
            operatePanel.transform.localPosition = new Vector3(x, y, pos.z);
            curSelectedItem = item;
            // The tip names the cell by its row number and by its column converted with num2Alp.
            tip.text = string.Format(LanguageManager.GetWord("SweepView_100"), item.row, Singleton<SweepMode>.Instance.num2Alp(item.col));
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // The board is drawn first from the cached info; then fresh mine info is requested and
            // entry is announced through SweepControl.
            updateSweepInfo();
            Singleton<SweepControl>.Instance.requestMineInfo();
            Singleton<SweepControl>.Instance.noticeEnter();
       
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            // Stops the repeating countdown started by updateSelfInfo before the view closes.
            vp_Timer.CancelAll("SweepViewCountDown");

            Singleton<SweepControl>.Instance.noticeExit();
        }

        private void updateSweepInfo()
        {
            MineSweepingInfoMsg_100_2 info = Singleton<SweepMode>.Instance.info;
            updateTopInfo(info);
            updateLevel(info.level);
            updateGridList(info.posList);
            updateLogList(info.logList);
        }

        private void updateTopInfo(MineSweepingInfoMsg_100_2 info)
        {
            txt_life.text = info.hp.ToString();
            txt_remainBomb.text = info.mineNum.ToString();
            txt_level.text = info.level.ToString();
            txt_flag.text = info.flagNum.ToString();
        }

        private void updateGrid(PCustomDataType.PMineSweepingPos data)
        {
            // data.x is the row and data.y the column, both 1-based, e.g. x = 3, y = 4 updates
            // items[23].
            int index = (data.x - 1) * 10 + data.y - 1;
            items[index].updateGridState(data.state, data.data);
        }

        private void updateLevel(byte value)
        {
            // The board is resized only when the level changes; curLevel starts at 0 in Init, so
            // the first info received redraws it unless its level is 0.
            if (curLevel != value)
            {
                curLevel = value;
                SysMinesweeperVo vo = BaseDataMgr.instance.GetDataById<SysMinesweeperVo>(value);
                // size holds rows then columns, and only the top-left block of that size is
                // enabled, e.g. size [5, 8] enables cells with i < 5 and j < 8 and disables the
                // other 30.
                uint[] size = vo.size;
                int row = (int)size[0];
                int column = (int)size[1];
                for (int i = 0; i < ROW; i++)
                {
                    for (int j = 0; j < COLUMN; j++)
                    {
                        int index = i * 10 + j;
                        SweepItem item = items[index];
                        if (i < row && j < column)
                        {
                            item.setEnabled(true);
                        }
                        else
                        {
                            item.setEnabled(false);
                        }
                    }
                }
            }
        }

        List<SweepItem> items = new List<SweepItem>();

        private float originalContentY;
        private UIPanel panel;
        private Vector2 panelOffset;
        private void ScrollToBottom(float lastY)
        {
           // offsetY is how far the content has moved since Init. Adding it and a constant 327 to
           // the y of the next free line gives finalY, and a negative finalY moves the content up
           // by that amount, e.g. lastY = -400 with no offset gives finalY = -73 and a move of 73
           // units.
           var offsetY = logContent.transform.localPosition.y - originalContentY;
           var finalY = lastY + offsetY + 327;

            if (finalY < 0)
            {
                scrollView.DisableSpring();  
                scrollView.MoveRelative(new Vector3(0, -finalY, 0));         
            }
        }
        private void updateGridList(List<PCustomDataType.PMineSweepingPos> posList)
        {
            foreach (PCustomDataType.PMineSweepingPos p in posList)
            {
                updateGrid(p);
            }
        }

        private void updateSelfInfo()
        {
            NGUITools.SetActive(txt_time, true);
            NGUITools.SetActive(txt_remainTime, true);
            MineSweepingSelfInfoMsg_100_1 msg = Singleton<SweepMode>.Instance.selfInfo;
            // opCd is used as a count of seconds for the countdown below.
            remainTime = (int)msg.opCd; 
            txt_time.text = msg.opCount.ToString();
            vp_Timer.CancelAll("SweepViewCountDown");
            // Any earlier countdown is cancelled first; the new one starts with no delay and ticks
            // every second until SweepViewCountDown cancels it.
            vp_Timer.In(0, SweepViewCountDown, 0, 1f);
        }

        private void SweepViewCountDown()
        {
            // The label shows the current value before decrementing, so 0 is displayed once; e.g.
            // starting at 2 shows 2, 1 and 0 on three ticks, and the fourth tick cancels the
            // timer.
            if (remainTime < 0)
            {
                vp_Timer.CancelAll("SweepViewCountDown");
                return;
            }
            txt_remainTime.text = TimeUtil.GetTimeMmss(remainTime);
            remainTime--;
        }
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<SweepMode>.Instance.dataUpdated += DataUpdated;
            Singleton<SweepMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<SweepMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<SweepMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 3 is the only parameterised event handled, and it carries a single-cell sync
            // message.
            switch (code)
            {
                case 3:
                    synSweepInfo((MineSweepingSyncMsg_100_4)param);
                    break;
            }
        }

        private void synSweepInfo(MineSweepingSyncMsg_100_4 msg)
        {
            // Header values come from the mode's cached full info, while the cell and the log line
            // come from the message itself.
            MineSweepingInfoMsg_100_2 info = Singleton<SweepMode>.Instance.info;
            updateTopInfo(info);
            updateGrid(msg.posList);
            addLogItem(msg.logList);
        }

        private void updateLogList(List<PCustomDataType.PMineSweepingLog> logs)
        {

            // A full rebuild resets the clip offset and content position to their Init values,
            // then stacks lines downward from originalstartY.
            panel.clipOffset = panelOffset;
            logContent.transform.localPosition = new Vector3(logContent.transform.localPosition.x, originalContentY,
                logContent.transform.localPosition.z);
            int size = logs.Count;

            // 更新已经实例化了的
            // 1.超出日志条数的，则隐藏；
            // 2.实例不够的，则需要添加
            Transform tc = logContent.transform;
            startY = originalstartY;
            // Existing children are reused in order: those within the log count show a line, and
            // the rest are hidden but still repositioned.
            for (int i = 0; i < tc.childCount; i++)
            {
                Transform item = tc.GetChild(i);
                item.localPosition = new Vector3(startX, startY, 0);
                if (size > i)
                {
                    UILabel label = NGUITools.FindInChild<UILabel>(item.gameObject);
                    item.gameObject.SetActive(true);
                    label.text = Singleton<SweepMode>.Instance.formatLog(logs[i]);
                    startY -= label.height + logGap;
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            // 实例不够时，继续添加
            if (size > tc.childCount)
            {
                // When there are more log entries than children, fresh clones of the template
                // continue the stack from startY.
                for (int i = tc.childCount; i < size; i++)
                {
                    GameObject itemInstance = NGUITools.AddChild(logContent, logTemp);
                    UILabel label = NGUITools.FindInChild<UILabel>(itemInstance);
                    itemInstance.transform.localPosition = new Vector3(startX
                        , startY, 0);
                    itemInstance.SetActive(true);
                    label.text = Singleton<SweepMode>.Instance.formatLog(logs[i]);
                    startY -= label.height + logGap;
                }
            }

            // After the rebuild, startY holds the y where the next appended line will go.
            ScrollToBottom(startY);
        }

        private void addLogItem(PCustomDataType.PMineSweepingLog log)
        {
            Transform tc = logContent.transform;
            UILabel instance = null;
            int column = tc.childCount;

            // The first hidden child is reused, and a new clone is made only when every child is
            // already shown.
            for (int i = 0; i < column; i++)
            {
                Transform cell = tc.GetChild(i);
                if (!cell.gameObject.activeSelf)
                {
                    instance = NGUITools.FindInChild<UILabel>(cell.gameObject);
                    break;
                }
            }

            if (instance == null)
            {
                instance = NGUITools.FindInChild<UILabel>(NGUITools.AddChild(logContent, logTemp));
            }
            instance.gameObject.SetActive(true);
            // The line goes at startY, which then drops by the line's height plus logGap for the
            // next append.
            instance.gameObject.transform.localPosition = new Vector3(startX, startY, 0);
            instance.text = Singleton<SweepMode>.Instance.formatLog(log);
            startY -= instance.height + logGap;

            ScrollToBottom(startY);
        }

        private void DataUpdated(object sender, int code)
        {
            // Code 1 refreshes the player's own counters and timer, 2 redraws the whole board, and
            // 4 plays the level result as a coroutine.
            switch (code)
            {
                case 1:
                    updateSelfInfo();
                    break;
                case 2:
                    updateSweepInfo();
                    break;
                case 4:
                    CoroutineManager.StartCoroutine(synResult());
                    break;
            }
        }

        private IEnumerator synResult()
        {
            MineSweepingResultMsg_100_5 result = Singleton<SweepMode>.Instance.result;
            LevelState state = (LevelState)result.state;
            // Listed cells are handled one at a time, 0.1 seconds apart.
            float time = 0.1f;
            if (state == LevelState.GAME_VOER)
            {
                // On game over every listed bomb is made visible first, then each one plays its
                // bomb effect in turn.
                List<PCustomDataType.PMineSweepingPos> pos = result.list;

                foreach (PCustomDataType.PMineSweepingPos item in pos)
                {
                    int index = (item.x - 1) * 10 + item.y - 1;
                    items[index].setBombVisible(true);
                }

                foreach (PCustomDataType.PMineSweepingPos data in pos)
                {
                    int index = (data.x - 1) * 10 + data.y - 1;
                    items[index].playBomb();
                    yield return new WaitForSeconds(time);
                    // The loop stops early if the view closes during the wait.
                    if (!IsOpened)
                    {
                        break;
                    }
                }
            }
            else
            {
                List<PCustomDataType.PMineSweepingPos> pos = result.list;
                foreach (PCustomDataType.PMineSweepingPos data in pos)
                {
                    int index = (data.x - 1) * 10 + data.y - 1;
                    // For any other result, each listed cell is set to state 1 with its bomb
                    // shown, one per step.
                    items[index].updateGridState(1, 0);
                    items[index].setBombVisible(true);
                    yield return new WaitForSeconds(time);
                    if (!IsOpened)
                    {
                        break;
                    }
                }
            }
            // Only a view that is still open follows up: a victory requests new sweep info, and
            // any other result is passed to promptTip.
            if (IsOpened)
            {
                if (state == LevelState.VICTORY)
                {
                    Singleton<SweepControl>.Instance.requestSweepInfo();
                }
                else
                {
                    Singleton<SweepControl>.Instance.promptTip(state);
                }
            }
        }
    }
}
