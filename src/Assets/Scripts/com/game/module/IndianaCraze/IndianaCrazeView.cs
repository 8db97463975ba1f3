/*
 * Drives a panel of three treasure box slots with a difficulty picker. Init wires the toggles and
 * buttons and hides the box slots. Opening the view asks IndianaCrazeMode for data through
 * request3, and results come back through itemOpenUpdate, timeUpdate, setBtnAble and PrizeView.
 * itemOpenUpdate redraws each box by its state and binds its start button to start, speed up or
 * claim through request2. The chosen difficulty is kept in level, and the toggle handlers hold it
 * within what IndianaCrazeMode.openedlvl allows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.data;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.SystemData;
using com.game.utils;
using com.game.module.test;
using com.game.Public.Rules;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.IndianaCraze {

    class IndianaCrazeView : BaseView<IndianaCrazeView> {

        /// <summary>
        /// One slot per box, filled in Init from right/item1 to right/item3, so index 0 is item1;
        /// itemOpenUpdate writes into these by list position.
        /// </summary>
        private GameObject[] rightItem;
        private GameObject boxTips;
        private Button btn_combat;
        private Button closeButton;
        private UIToggle btn_easy;//难度
        private UIToggle btn_normal;
        private UIToggle btn_hard;
        private ItemContainer item;
        /// <summary>
        /// Selected difficulty from 1 to 3; starts at 1 to match the easy toggle being switched on
        /// in Init.
        /// </summary>
        public int level = 1;

        public override string url {
            get {
                return "UI/IndianaCraze/IndianaCrazeView.assetbundle";
            }
        }
        //必须
        public override ViewLayer layerType {
            get {
                return ViewLayer.MiddleLayer;
            }
        }

        //必须
        public override int panelID {
            get {
                // The same id is handed to RulesView when the help button is clicked.
                return 285;
            }
        }


        //必须
        public override bool isDestroy {
            get {
                return true;
            }
        }



        protected override void Init() {


            btn_easy = FindInChild<UIToggle>("left/easy");
            // This runs before onStateChange is assigned below, so easyBtnClick is not called
            // here; level already holds 1 from its initializer.
            btn_easy.value = true;
            btn_normal = FindInChild<UIToggle>("left/normal");
            btn_hard = FindInChild<UIToggle>("left/hard");
            btn_hard.onStateChange = hardBtnClick;
            btn_normal.onStateChange = normalBtnClick;
            btn_easy.onStateChange = easyBtnClick;

            //右上角按钮
            btn_combat = FindInChild<Button>("btn_combat");
            btn_combat.onClick = combatBtn;

            //宝箱tips
            boxTips = FindChild("RushBoxTips");
            boxTips.SetActive(false);

            //右边三个宝箱
            rightItem = new GameObject[3];
            // i runs from 1 to 3 to match the child names, and i - 1 gives the array slot.
            for (int i = 1; i < 4; i++) {
                rightItem[i - 1] = FindChild("right/item" + i);
                rightItem[i - 1].SetActive(false);
            }


            //关闭
            closeButton = FindInChild<Button>("btn_close");
            closeButton.onClick = delegate(GameObject go) {
             CloseView();
            };

            FindInChild<Button>("left/help").onClick = delegate(GameObject o) {
               RulesView.instance.ShowWindow(panelID);
            };

        }

        /// <summary>
        /// 设置按钮可点不可点
        /// </summary>
        /// <param name="level"></param>
        public void setBtnAble(int level) { 
            // A lock sprite named suo is shown on each locked button: normal unlocks from level 2,
            // hard only at level 3. For level 2 the normal lock hides and the hard lock stays
            // shown.
            btn_normal.FindChild("suo").SetActive(!(level >= 2));
            btn_hard.FindChild("suo").SetActive(!(level == 3));
        }



        protected override void HandleAfterOpenView() {//打开页面时处理逻辑
          //request3有2个要求，一打开页面请求，2.被自动匹配后请求
            Singleton<IndianaCrazeMode>.Instance.request3();


        }



        protected override void HandleBeforeCloseView() {//关闭页面时的处理
        }


        public override void RegisterUpdateHandler() {

        }

        public override void CancelUpdateHandler() {
        }


        public void itemOpenUpdate(List<PRushBox> boxList) {
            // boxList may hold at most three entries, since rightItem has only three slots; box i
            // is drawn into slot i.
            for (int i = 0; i < boxList.Count; i++) {
                rightItem[i].SetActive(true);
                SysGoldRushRewardVo goldBox = Singleton<IndianaCrazeMode>.Instance.GetGoldRushRewardVo(boxList[i].boxId);
                NGUITools.FindInChild<UILabel>(rightItem[i],"name").text = goldBox.name;
                string icon = UIUtils.getItemFrameNameByColor((int)goldBox.color);
                NGUITools.FindInChild<UISprite>(rightItem[i],"icon/goods").SetItemIcon(goldBox.icon);
                NGUITools.FindInChild<UISprite>(rightItem[i],"icon/border").spriteName=icon;
                // The background sprite name is the frame name with "1" appended, the same naming
                // iconTips uses.
                NGUITools.FindInChild<UISprite>(rightItem[i], "icon/bg").spriteName = icon+1;
                

                // goldBox and icon are declared inside the loop, so each slot's click captures its
                // own box. onClick is assigned rather than added, so a redraw replaces the earlier
                // handler.
                NGUITools.FindInChild<Button>(rightItem[i], "icon").onClick = delegate(GameObject o) {
                    iconTips(goldBox.icon, goldBox.name, goldBox.tips, icon);
                };

                // Copied into a local so the closures below keep this box's id.
                uint boxid=boxList[i].id;
                string lab_start = string.Empty;//开始按钮字
                string time = string.Empty;//时间
                if (boxList[i].state == 0) {//可开始
                    lab_start = LanguageManager.GetWord("IndianaCrazeView_100");//开始
                    time = TimeUtil.GetTimeMmss( (int)goldBox.time );//秒
                    NGUITools.FindInChild<Button>(rightItem[i], "btn_start").onClick = delegate(GameObject o) {
                        Singleton<IndianaCrazeMode>.Instance.request2(boxid,0,0);//开始
                    };
                } else if (boxList[i].state == 1) {//进行中
                    //加速
                    lab_start = LanguageManager.GetWord("IndianaCrazeView_200");//加速
                    // Seconds left are the box's expire timestamp minus the current server
                    // timestamp.
                    int remain = (int)boxList[i].expire - ServerTime.Instance.Timestamp;
                    time = TimeUtil.GetTimeMmss(remain);
                    int min = remain / 60;
                    int sec = remain - min * 60;
                    // The speed-up cost is 5 per whole minute plus 5 for any part minute. For
                    // remain = 125, min is 2 and sec is 5, so the cost is 10 + 5 = 15; for remain
                    // = 120 it is 10.
                    int zuanshi = min * 5;
                    if (sec > 0) {
                        zuanshi += 5;
                    }
                    NGUITools.FindInChild<Button>(rightItem[i], "btn_start").onClick = delegate(GameObject o) {
                        // The prompt shows min and the cost; confirming sends request2 with the
                        // seconds left and 1 as the third argument, where start sends 0 and claim
                        // sends 2.
                        ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("IndianaCrazeView_300") + min + LanguageManager.GetWord("IndianaCrazeView_400")+ zuanshi+ LanguageManager.GetWord("IndianaCrazeView_500"), "SELECT_ONE", () => {
                            Singleton<IndianaCrazeMode>.Instance.request2(boxid, (uint)remain,1);//加速
                        });
                    };

                } else if (boxList[i].state == 2) {//可领取
                    lab_start = LanguageManager.GetWord("IndianaCrazeView_600");//领取
                    // A claimable box has no time left, so the time label is fixed rather than
                    // computed.
                    time = "00:00";//领取
                    NGUITools.FindInChild<Button>(rightItem[i], "btn_start").onClick = delegate(GameObject o) {
                        Singleton<IndianaCrazeMode>.Instance.request2(boxid, 0,2);//领取
                    };
                }

                // If state is none of 0, 1 or 2, both labels are set to empty and the button keeps
                // whatever handler it had before.
                NGUITools.FindInChild<UILabel>(rightItem[i],"btn_start/label").text=lab_start;
                NGUITools.FindInChild<UILabel>(rightItem[i],"time").text=time;
            }

            // Hides the slots past the list's end. For Count = 1 the loop hides rightItem[2] and
            // then rightItem[1]; for Count = 0 it hides all three.
            if (boxList.Count < 3) {
                for (int i = 3; i > boxList.Count; i--) {
                    rightItem[i - 1].SetActive(false);
                }
            }
        }


        public void PrizeView(List<PKeyValue> reward) {//物品奖励
            // Queues the reward pairs into the shared new-items alert, and addComplete(0) then
            // shows them.
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(reward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
        }


        /**中间区域的icon tips**/
        private void iconTips(uint iconid, string name, string tips, string quality) {
            // Fills the shared popup with the clicked box's icon, frame and text; its close
            // handler is reassigned on every call.
            boxTips.SetActive(true);
            NGUITools.FindInChild<UISprite>(boxTips,"icon/goods").SetItemIcon(iconid);
            NGUITools.FindInChild<UISprite>(boxTips, "icon/border").spriteName = quality;
            NGUITools.FindInChild<UISprite>(boxTips, "icon/bg").spriteName = quality + 1;
            NGUITools.FindInChild<UILabel>(boxTips, "lab_name").text = name;
            NGUITools.FindInChild<UILabel>(boxTips, "lab_value").text = tips;
            NGUITools.FindInChild<Button>(boxTips, "btn_close").onClick = delegate(GameObject o) {
                boxTips.SetActive(false);
            };
        }



        /// <summary>
        /// 时间表
        /// </summary>
        /// <returns></returns>
        IEnumerator timeTrials(bool isHaveBox) {
            // isHaveBox does not change inside the loop. When it is false the coroutine ends at
            // once; when true it redraws the boxes from IndianaCrazeMode.chest every second,
            // skipping the redraw while the view is not open.
            while (isHaveBox) {
                yield return new WaitForSeconds(1f);
                if (IsOpened) {
                    itemOpenUpdate(Singleton<IndianaCrazeMode>.Instance.chest);
                }
            }
        }


        /// <summary>
        /// 定时刷新list
        /// </summary>
        /// <param name="boxList"></param>
        public void timeUpdate(List<PRushBox> boxList) {
            // Only a box in state 1 has a countdown, so one such box is enough to start the
            // per-second refresh.
            bool isHaveBox = false;
            foreach (PRushBox box in boxList) {
                if (box.state == 1) {//有宝箱没开，刷新
                    isHaveBox = true;
                }
            }
            // Each call starts a new coroutine through CoroutineManager.
            CoroutineManager.StartCoroutine(timeTrials(isHaveBox));

        }



        /// <summary>
        /// 自动匹配
        /// </summary>
        /// <param name="go"></param>
        private void combatBtn(GameObject go) {
            // When three boxes are already held, the player must confirm before the duel view
            // opens; otherwise it opens at once.
            if (Singleton<IndianaCrazeMode>.Instance.chest.Count == 3) {
                ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("IndianaCrazeView_700"), "SELECT_ONE", () => {
                    Singleton<IndianaCrazeDuelView>.Instance.OpenView();
                });
            } else {
                Singleton<IndianaCrazeDuelView>.Instance.OpenView();
            }
     
        }


        /// <summary>
        /// 简单
        /// </summary>
        /// <param name="state"></param>
        private void easyBtnClick(bool state) {
            // Toggles report both turning on and turning off; in all three handlers only the
            // turn-on case changes level.
            if (state) {
                level = 1;
            }
        }

        /// <summary>
        /// 困难
        /// </summary>
        /// <param name="state"></param>
        private void normalBtnClick(bool state) {
            if (state) {
                // With openedlvl at 1 normal is locked, so the selection is pushed back to easy
                // and level reset to 1 before returning.
                if (Singleton<IndianaCrazeMode>.Instance.openedlvl == 1) {
                    MessageManager.Show(LanguageManager.GetWord("IndianaCrazeView_800"));
                    btn_easy.value = true;
                    level = 1;
                    return;
                }
                level = 2;
            }
        }

        /// <summary>
        /// 噩梦
        /// </summary>
        /// <param name="state"></param>
        private void hardBtnClick(bool state) {
            if (state) {
                // Hard needs openedlvl other than 1 or 2: at 1 the selection falls back to easy,
                // at 2 to normal, each with a message and level set to match. Any other value, 0
                // included, selects hard.
                if (Singleton<IndianaCrazeMode>.Instance.openedlvl == 1) {//新手1 普通困难锁
                    MessageManager.Show(LanguageManager.GetWord("IndianaCrazeView_900"));
                    btn_easy.value = true;
                    level = 1;
                } else if (Singleton<IndianaCrazeMode>.Instance.openedlvl == 2) {//新手2 困难锁
                    MessageManager.Show(LanguageManager.GetWord("IndianaCrazeView_1000"));
                    btn_normal.value = true;
                    level = 2;
                } else {
                    level = 3;
                }
            }
        }


    }
}
