/*
 * Drives the lucky roulette window: one tab per roulette from the mode's infoList, an arrow that
 * turns in 36-degree steps, a six-row winners log, and buttons for draws and purchases. Choosing a
 * tab goes through SelectActivity, which stores the roulette in pvo (mirrored to the mode's
 * currRouletteVO) and refreshes the labels and reward icons. Draw buttons only send requests
 * through GiftLuckyRouletteControl. Results come back as dataUpdatedWithParam codes, and code 1003
 * starts a five-second arrow tween whose end records the reward and opens a popup. While isPlaying
 * is true, closing, tab changes, new draws, prompts and log polling are refused or skipped.
 */
using com.game.data;
using com.game.manager;
using com.game.module.GiftLuckyRoulette;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.TurnPlate
{
    public class GiftLuckyRouletteView : BaseView<GiftLuckyRouletteView>
    {
        /// <summary>
        /// Degrees per reward slot; 360 / 36 gives ten positions on the wheel.
        /// </summary>
        private const int STEP_ROTATION = 36;
        /// <summary>
        /// Nine full turns (9 x 360) added to every spin before the slot offset.
        /// </summary>
        private const int TURN_ROTATION = 3240;
        private UILabel lab_activity_time;
        private UILabel lab_activity_explain;
        private UILabel lab_surplus;
        private UILabel btn_openName;
        private UILabel btn_payName;
        private UILabel lbl_linshi1;
        private UILabel lbl_linshi10;
        private UIGrid menu_grid;
        /// <summary>
        /// Draw count that counts as a ten-draw: the threshold for sending the ten-draw request and
        /// the multiplier for the ten-draw price.
        /// </summary>
        private const int ITEM_NUM = 10;
        /// <summary>
        /// Tab toggles keyed by roulette id, filled in initMenu; every lookup assumes the id has a
        /// tab.
        /// </summary>
        private Dictionary<uint, UIToggle> toggleDic = new Dictionary<uint, UIToggle>();
        private GameObject menuTemplate;
        private Button btn_Pay;
        private Button btn_openOne;
        private UISprite arrow;
        private UIWidgetContainer lab_prompt;
        private UIGrid logGrid;
        /// <summary>
        /// Six rows built once in initLogItem and reused by UpdateLog.
        /// </summary>
        private List<RouletteRewardLogItem> logItemList = new List<RouletteRewardLogItem>();
        private GameObject logTemplate;
        private PCustomDataType.PLuckyRoulette _pvo;
        /// <summary>
        /// Set by TurnToIndex and cleared by OnRotationEnd.
        /// </summary>
        private bool isPlaying;
        // 上次操作时间
        private float lastTime = 0f;
        public override string url
        {
            get
            {
                return "UI/GiftLuckyRoulette/GiftLuckyRoulette.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        /// <summary>
        /// Selected roulette. The setter copies every assignment to the mode's currRouletteVO so
        /// the mode and the view agree on the selection; Destroy clears only the backing field.
        /// </summary>
        private PCustomDataType.PLuckyRoulette pvo
        {
            get
            {
                return _pvo;
            }
            set
            {
                _pvo = value;
                Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = _pvo;
            }
        }


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (e) =>
            {
                if (isPlaying)
                {
                    return;
                }
                CloseView();
            };
            menu_grid = FindInChild<UIGrid>("menu_grid");
            menuTemplate = FindChild("menu_grid/btn_menu");

            arrow = FindInChild<UISprite>("arrow");

            lab_activity_time = FindInChild<UILabel>("right_bottom/lab_activity_time");
            lab_activity_explain = FindInChild<UILabel>("right_bottom/lab_activity_explain");
            btn_Pay = FindInChild<Button>("btn_Pay");
            btn_payName = FindInChild<UILabel>("btn_Pay/label");
            btn_openOne = FindInChild<Button>("btn_openOne");
            btn_openName = FindInChild<UILabel>("btn_openOne/label");
            lab_surplus = FindInChild<UILabel>("lab_surplus");
            logGrid = FindInChild<UIGrid>("right_up/logGrid");
            logTemplate = FindChild("right_up/logGrid/logItem");

            lbl_linshi1 = FindInChild<UILabel>("1_lsxiaohao");
            // Both price labels start hidden; updateSurplusLab shows them only for type 4
            // roulettes.
            lbl_linshi1.gameObject.SetActive(false);
            lbl_linshi10 = FindInChild<UILabel>("10_lsxiaohao");
            lbl_linshi10.gameObject.SetActive(false);
            lab_prompt = FindInChild<UIWidgetContainer>("lab_prompt");
            lab_prompt.onClick = OnShowPrompt;
            btn_openOne.onClick = OnTurn;
            btn_Pay.onClick = Pay;
            // initMenu comes after the lookups because selecting a tab can reach SelectActivity,
            // which writes to these labels. AddRewardListLog then flushes rewards already waiting
            // in the mode's rewardList.
            initMenu();
            initLogItem();
            AddRewardListLog();
        }

        private void initLogItem()
        {
            // Exactly six rows are created; UpdateLog indexes logItemList 0 to 5 and relies on
            // this count.
            for (int i = 0; i < 6; i++)
            {
                RouletteRewardLogItem logItem = new RouletteRewardLogItem();
                GameObject go = NGUITools.AddChild(logGrid.gameObject, logTemplate);
                logItem.buildView(go);
                logItemList.Add(logItem);
            }
            logGrid.Reposition();
        }


        protected override void HandleAfterOpenView()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam += OnDataUpdateParam;
            GiftLuckyRouletteGetLog();
            // The window stays hidden behind the waiting view until the first log reply arrives as
            // code 5.
            this.gameObject.SetActive(false);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            // Polls the log every 2 seconds for up to 100000000 repeats; HandleBeforeCloseView
            // cancels the timer by the method's name.
            vp_Timer.In(2f, GiftLuckyRouletteGetLog, 100000000, null);
        }

        private void GiftLuckyRouletteGetLog() {
            // No log request goes out mid-spin, so the log rows are not refreshed while the arrow
            // turns.
            if (isPlaying)
            {
                return;
            }
            Singleton<GiftLuckyRouletteControl>.Instance.GetLog();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam -= OnDataUpdateParam;
            Singleton<GiftLuckyRouletteMode>.Instance.StopRandomLogInterval();
            vp_Timer.CancelAll("GiftLuckyRouletteGetLog");
        }

        private void OnDataUpdateParam(object sender, int code, object param)
        {

            switch (code)
            {
                // 福袋数量更新
                case 1002:
                    updateSurplusLab();
                    break;
                // 服务器抽中某个奖励
                case 1003:
                    // A reward that arrives during a spin gets no spin of its own; it is only
                    // flushed into the log through AddRewardListLog.
                    if (isPlaying)
                    {
                        AddRewardListLog();
                        return;
                    }
                    Proto.GiftLuckyRouletteOpenMsg_29_36 reward = Singleton<GiftLuckyRouletteMode>.Instance.GetNextReward();
                    // If the reward belongs to another roulette, its tab is selected first, while
                    // isPlaying is still false, so the toggle handler in initMenu accepts the
                    // change. The slot index is then looked up against the resulting pvo.
                    if (reward.id != pvo.id)
                    {
                        toggleDic[reward.id].value = true;
                    }
                    int index = Singleton<GiftLuckyRouletteMode>.Instance.getRewardIndexById(pvo, reward.goodsid, reward.num);
                    TurnToIndex(index);
                    AddRewardListLog();
                    break;
                // 更新中奖日志
                case 1004:
                    UpdateRewardLog();
                    break;
                case 5:
                    // Only the first log reply reveals the window and closes the waiting view;
                    // later replies just refresh the rows.
                    if(gameObject!=null && !gameObject.activeSelf)
                    {
                        gameObject.SetActive(true);
                        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                    }
                    UpdateLog();
                    break;
                case 6:
                    GiftLuckyRouletteGetLog();
                    break;
            }
        }

        private void UpdateLog()
        {
            // Nothing changes until a tab is selected and the mode holds a log list for that
            // roulette id.
            if (pvo == null ||
                !Singleton<GiftLuckyRouletteMode>.Instance.dicLog.ContainsKey(pvo.id)) {
                return;
            }
            List<PCustomDataType.PLuckyRouletteLog> dianZanPaiHang = Singleton<GiftLuckyRouletteMode>.Instance.dicLog[pvo.id];
            if (dianZanPaiHang==null)
            {
                return;
            }

            // With four entries, rows 0 to 3 show them and rows 4 and 5 are hidden; entries after
            // the sixth are not shown.
            for(int i = 0; i < 6; i++)
            {
                RouletteRewardLogItem logItem = logItemList[i];
                if(i < dianZanPaiHang.Count)
                {
                    logItem.setInfo(dianZanPaiHang[i]);
                    logItem.Show();
                } else
                {
                    logItem.Hide();
                }
            }
            logGrid.Reposition();
        }

        // 添加中奖日志
        private void AddRewardListLog()
        {
            // Each queued reward is logged under the local player's name. When showid names a
            // SysTrumpVo, goodsid and num are logged; otherwise showid and shownum are logged.
            // OnRotationEnd uses the same rule.
            foreach(Proto.GiftLuckyRouletteOpenMsg_29_36 reward in Singleton<GiftLuckyRouletteMode>.Instance.rewardList)
            {
                SysTrumpVo equipVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(reward.showid);
                if(equipVo != null)
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.goodsid, reward.num);
                }
                else
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.showid, reward.shownum);
                }
            }
            UpdateRewardLog();
            // Clearing after the loop keeps the same rewards from being logged again on the next
            // call.
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Clear();
        }

        private void initMenu()
        {
            List<PCustomDataType.PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            // Each toggle handler captures this iteration's local pvo, so every tab selects its
            // own roulette; during a spin the handler re-selects the current tab instead.
            for (int i = 0; i < infoList.Count; i++)
            {
                PCustomDataType.PLuckyRoulette pvo = infoList[i];
                GameObject tempGo = NGUITools.AddChild(menu_grid.gameObject, menuTemplate);
                UIToggle toggle = tempGo.GetComponent<UIToggle>();
                toggle.SetActive(true);
                UILabel bgLabel = toggle.FindInChild<UILabel>("background/label");
                bgLabel.text = pvo.name;
                UILabel hightLabel = toggle.FindInChild<UILabel>("hightlight/label");
                hightLabel.text = pvo.name;
                toggle.onStateChange = (st) =>
                {
                    if (st)
                    {
                        if (isPlaying)
                        {
                            toggleDic[this.pvo.id].value = true;
                            return;
                        }
                        SelectActivity(pvo);
                    }
                };
                toggleDic.Add(pvo.id, toggle);
            }
            // 打开页面，默认选择滚轮接口
            PCustomDataType.PLuckyRoulette defaultTrump = infoList[0];
            // The second roulette is the default when there are at least two, otherwise the first.
            // At least one roulette is required, because infoList[0] above is read
            // unconditionally.
            if (infoList.Count > 1)
            {
                defaultTrump = infoList[1];
            }
            // The mode gets the default directly, without the pvo setter. this.pvo is therefore
            // still null when the toggle change reaches SelectActivity, so its same-roulette check
            // cannot skip the first selection.
            Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = defaultTrump;
            toggleDic[defaultTrump.id].value = true;
            menu_grid.Reposition();
        }

        /** 选择相应的滚轮接口 */
        private void SelectActivity(PCustomDataType.PLuckyRoulette pvo)
        {
            // Re-selecting the current roulette does nothing, so repeated toggle events cause no
            // extra log requests.
            if (this.pvo == pvo)
            {
                return;
            }
            this.pvo = pvo;
            GiftLuckyRouletteGetLog();
            // When both times are zero, a fixed text is shown instead of a date range.
            if (pvo.startTime == 0 && pvo.endTime == 0)
            {
                lab_activity_time.text = LanguageManager.GetWord("GiftLuckyRouletteView_100");
            }
            else
            {
                lab_activity_time.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_200"), TimeUtil.GetTimeYyyymmdd2(pvo.startTime),
                    TimeUtil.GetTimeYyyymmdd2(pvo.endTime));
            }
            lab_activity_explain.text = pvo.desc;
            updateSurplusLab();
            resetItems(pvo.reward);
        }

        // 改变剩余次数
        private void updateSurplusLab()
        {
            // The remaining-count text has three cases: free draws first, then a limit of 0, and
            // otherwise count and sum formatted into the text.
            if (pvo.free > 0)
            {
                lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1200") + pvo.free;
            }
            else if (pvo.limit == 0)
            {
                lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1300");
            }
            else
            {
                lab_surplus.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
            }
            // For roulettes other than type 4, the main button's text depends on whether count
            // reaches ITEM_NUM, which matches the single or ten request that OnTurn sends. Type 4
            // shows prices instead: the single price only when no free draws remain, and the ten
            // price as price x 10 (a price of 50 gives 500).
            if (pvo.type != 4)
            {
                lbl_linshi1.gameObject.SetActive(false);
                lbl_linshi10.gameObject.SetActive(false);
                if (pvo.count >= ITEM_NUM)
                {
                    btn_openName.text =  LanguageManager.GetWord("GiftLuckyRouletteView_700");
                }
                else
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_800");
                }
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_900");
            }
            else
            {
                lbl_linshi1.gameObject.SetActive(pvo.free == 0);
                lbl_linshi1.text = pvo.price.ToString();
                lbl_linshi10.gameObject.SetActive(true);
                lbl_linshi10.text = (pvo.price * ITEM_NUM).ToString();
                btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1000");
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1100");
            }
            UpdateTabRedPoint();
        }

        // 更新tab栏界面
        private void UpdateTabRedPoint()
        {
            List<PCustomDataType.PLuckyRoulette> infoList = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            foreach(PCustomDataType.PLuckyRoulette info in infoList)
            {
                UISprite tabTips = toggleDic[info.id].FindInChild<UISprite>("tips");
                // A tab shows its dot when it has draws left and is not type 4, or when it has
                // free draws; the selected tab's dot is always turned off.
                NGUITools.SetActive(tabTips, (info.count > 0 && info.type!=4) || info.free!=0 );
                if (pvo !=null && info.id == pvo.id)
                {
                    NGUITools.SetActive(tabTips, false);
                }
            }
        }

        private void resetItems(List<PCustomDataType.PKeyValue> reward)
        {
            // Walks the indexes from last to first, so with 3 rewards i takes 2, 1, 0. Reward i
            // goes to the child items/reward_i, which must exist for every index.
            for (int i = reward.Count; --i > -1;)
            {
                PCustomDataType.PKeyValue item = reward[i];
                // AddMissingComponent reuses a container added by an earlier selection instead of
                // stacking another.
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/reward_" + i)).initContainer();
                container.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                container.setGoods(item.key, 0, true);
                container.updateGoodsSprite();
                container.setItemCount(item.val, true);
            }
        }

        /** 点击抽奖 */
        private void OnTurn(GameObject go)
        {
            if(pvo == null)
            {
                return;
            }
            if (isPlaying)
            {
                return;
            }
            if (pvo.type != 4)
            {
                // For roulettes other than type 4, zero remaining shows a message. Ten or more
                // sends the ten-draw request; otherwise the single request is sent and the button
                // is disabled until OnRotationEnd re-enables it.
                if (pvo.count == 0)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GiftLuckyRouletteView_400"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
                if (pvo.count >= ITEM_NUM)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                }
                else
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    btn_openOne.isEnabled = false;
                }
            }
            else
            {
                // For type 4, the single request is sent in both branches. With fewer diamonds
                // than the price the button stays enabled; otherwise it is disabled until the spin
                // ends.
                if (MeVo.instance.GetMoneyByType(com.game.consts.StoreShopConst.MoneyType.Diamond) < pvo.price)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    return;
                }
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                btn_openOne.isEnabled = false;
            }
        }

        // 转动到某个位置
        private void TurnToIndex(int index)
        {
            isPlaying = true;
            float step = STEP_ROTATION;
            // For index 3: 36 x 3 = 108 degrees, so the target z is -(3240 + 108) = -3348, which
            // rests at the same angle as -108 after nine extra turns.
            float itemRotation = step * index;
            Vector3 d = new Vector3(0, 0, (TURN_ROTATION + itemRotation) * -1);//避免转一圈，可以下次摇时连续转！！！
            Hashtable ht;
            ht = new Hashtable();
            ht.Add("time", 5f);
            ht.Add("rotation", d);
            // OnRotationEnd runs when the 5-second eased tween finishes, and it clears isPlaying.
            ht.Add("oncomplete", (System.Action)OnRotationEnd);
            ht.Add("easeType", iTween.EaseType.easeOutCubic);
            iTween.RotateTo(arrow.gameObject, ht);
            com.game.sound.SoundMgr.Instance.PlayUIAudio("3026", 0f, false);
        }

        // 转动结束回调
        private void OnRotationEnd()
        {
            com.game.sound.SoundMgr.Instance.Stop("3026", false);
            isPlaying = false;
            btn_openOne.isEnabled = true;
            // The result comes from the mode's currReward, and a SysTrumpVo under showid decides
            // between logging goodsid/num and showid/shownum.
            Proto.GiftLuckyRouletteOpenMsg_29_36 reward = Singleton<GiftLuckyRouletteMode>.Instance.currReward;
            SysTrumpVo equipVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(reward.showid);
            if (equipVo != null)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.goodsid, reward.num);
                UpdateRewardLog();
                // Treasure rewards open the treasure view and return here, without the log request
                // that the other path makes.
                Singleton<com.game.module.GetTrumpEffectView.CommonGetTreasureView>.Instance.OpenGetTrump(equipVo.id, null);
                return;
            }
            Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward.showid, reward.shownum);
            UpdateRewardLog();
            GiftLuckyRouletteGetLog();
            // Other rewards request a fresh log and are passed to the new-items popup.
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(reward.showid, reward.shownum);
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
        }

        /** 显示提示信息 */
        private void OnShowPrompt(GameObject go)
        {
            // Ignored before a roulette is selected or during a spin; otherwise the roulette's
            // sweetPrompt is shown in the rules window.
            if (pvo == null)
            {
                return;
            }
            if (isPlaying)
            {
                return;
            }
            com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("GiftLuckyRouletteView_600"), pvo.sweetPrompt);
        }

        /** 更新奖励记录 */
        public void UpdateRewardLog()
        {

        }

        public override void Destroy()
        {
            toggleDic.Clear();
            logItemList.Clear();
            // The backing field is cleared directly, so the mode's currRouletteVO keeps its value.
            _pvo = null;
        }

        private void Pay(GameObject go)
        {
            // Clicks less than 1.5 seconds after the last accepted one are ignored; lastTime is
            // updated only after a click passes both checks.
            if ((Time.time - lastTime) < 1.5f) return;
            if (isPlaying)
            {
                return;
            }
            // 兑换
            if (pvo.type != 4)
            {
                // Roulettes other than type 4 open UI guide 41, while type 4 sends the ten-draw
                // request for the selected roulette.
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(41);
            }
            else
            {
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
            }
            lastTime = Time.time;
        }



    }
}
