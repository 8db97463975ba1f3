/*
 * Runs the world boss lobby window. Init binds the buttons and shows the remaining attempts, boss
 * HP and inspire state from BossMode. If the boss is dead it starts a respawn countdown, and it
 * binds BossTopListView to the topList child. Opening asks BossMode for fresh info and opens the
 * ranking panel; closing cancels the countdown and closes that panel, and Destroy clears it.
 * BossMode's UPDATE_START reruns Init, and UPDATE_GUWU_INFO refreshes the inspire controls.
 */
using System;
using UnityEngine;
using Com.Game.Module.Manager;
using Proto;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.consts;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Role;

namespace Com.Game.Module.Boss
{
    public class BossView : BaseView<BossView>
    {
        //  world_boss
        private UILabel leftNum;
        private Button btngw;
        private Button btnStart;
        private UILabel bossTime;
        private UILabel hpLabel;
        private UIProgressBar hpBar;
        private uint time_end;

        public override string url
        {
            get
            {
                return "UI/Boss/WorldBossView.assetbundle";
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The rule button passes this same panel id to the rules window.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 45;
            }
        }
        public override bool IsShowMoney
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("bg/rule").onPress=(GameObject go, bool state) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            FindInChild<Button>("btn_close").onClick = (obj) => { CloseView(); };
            GameObject openPanel = FindChild("open");
            openPanel.SetActive(true);
            leftNum = this.FindInChild<UILabel>("open/leftTime");
            btngw = this.FindInChild<Button>("open/btn_guwu");
            btnStart = this.FindInChild<Button>("open/btn_start");
            bossTime = this.FindInChild<UILabel>("open/bossTime");
            hpBar = this.FindInChild<UIProgressBar>("bar_hp");
            hpLabel = this.FindInChild<UILabel>("bar_hp/lab");
            NGUITools.SetActive(bossTime, false);
            UpdateBossSate();
            if (Singleton<BossMode>.Instance.isDie)
            {
                // countdownTime is copied once into time_end, which UpdateBossTime then decrements
                // one second at a time.
                time_end = Singleton<BossMode>.Instance.countdownTime;
                NGUITools.SetActive(bossTime, true);
                UpdateBossTime();
            }

            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
            UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>(true);
            // Sprites in the prefab that have no atlas get ExperienceAtlas; sprites that already
            // have one keep it.
            foreach (UISprite sp in sprites)
            {
                if (sp.atlas == null)
                {
                    sp.atlas = atlas;
                }
            }
            // The ranking view is bound only the first time. Later Init runs, such as the one
            // after UPDATE_START, keep the existing binding.
            if (Singleton<BossTopListView>.Instance.gameObject == null)
            {
                Singleton<BossTopListView>.Instance.gameObject = FindChild("topList");
                Singleton<BossTopListView>.Instance.gameObject.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<BossMode>.Instance.GetInfo();
            Singleton<BossTopListView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            // The respawn countdown goes with the window, whose widgets it writes.
            vp_Timer.CancelAll("UpdateBossTime");
            Singleton<BossTopListView>.Instance.CloseView();
        }

        public override void Destroy()
        {
            Singleton<BossTopListView>.Instance.Clear();
        }

        /// <summary>
        /// 设置鼓舞
        /// </summary>
        private void SetGuwu()
        {
            // A positive inspire count hides the inspire button and shows fNum in its place.
            if (Singleton<BossMode>.Instance.GuwuCount > 0)
            {
                FindChild("open/fNum").SetActive(true);
                btngw.SetActive(false);
            }
            else
            {
                FindChild("open/fNum").SetActive(false);
                btngw.SetActive(true);
            }
        }

        private void onGuWuClick(GameObject go)
        {
            
            string cons = string.Format(LanguageManager.GetWord("BossView_600"), Singleton<BossMode>.Instance.GuwuCost);
            // GuWu runs only when OK is pressed in the confirm dialog; the cost is only formatted
            // into the prompt text.
            ConfirmMgr.Instance.ShowOkCancelAlert(cons, "OK_CANCEL", () => { Singleton<BossMode>.Instance.GuWu(); });
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        /// <summary>
        /// 更新boss
        /// </summary>
        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_START)
            {
                // Rerunning Init fetches the widgets again and reapplies state. The click handlers
                // are assigned rather than added, so they do not pile up.
                Init();
            }
            else if (code == Singleton<BossMode>.Instance.UPDATE_GUWU_INFO)
            {
                SetGuwu();
            }
        }

        /// <summary>
        /// 更新活动状态
        /// </summary>
        private void UpdateBossSate()
        {
            // Start and inspire are enabled only when attempts are left, the boss is alive and
            // there is no RestTimeLeft wait. Otherwise both are disabled, and the text shows
            // either the attempt count or, at zero attempts, a separate message.
            if (Singleton<BossMode>.Instance.RestTimes > 0 && !Singleton<BossMode>.Instance.isDie && Singleton<BossMode>.Instance.RestTimeLeft <= 0)
            {
                btngw.isEnabled = true;
                btnStart.isEnabled = true;
                leftNum.text = LanguageManager.GetWord("BossView_100") + Singleton<BossMode>.Instance.RestTimes;
                btnStart.onClick = (obj) => { Singleton<BossControl>.Instance.EnterBossScene(); };
                btngw.onClick = onGuWuClick;
            }
            else
            {
                btngw.isEnabled = false;
                btnStart.isEnabled = false;
                if (Singleton<BossMode>.Instance.RestTimes <= 0)
                {
                    leftNum.text = LanguageManager.GetWord("BossView_700");
                }
                else
                {
                    leftNum.text = LanguageManager.GetWord("BossView_100") + Singleton<BossMode>.Instance.RestTimes;
                }
            }

            // 处理血量信息
            uint cur = Singleton<BossMode>.Instance.curBossHp;
            uint total = Singleton<BossMode>.Instance.bossHp;
            hpLabel.text = cur + "/" + total;
            // A total of zero shows an empty bar instead of dividing. Otherwise, for example, 300
            // of 1200 gives 0.25; the float factor avoids integer division.
            hpBar.value = total == 0 ? 0 : (cur * 1f) / total;
            SetGuwu();
        }

        /// <summary>
        /// 倒计时复活
        /// </summary>
        private void UpdateBossTime()
        {
            if (time_end > 0)
            {
                // time_end is decremented before it is displayed, so a value of 125 shows 02:04
                // (124 / 60 = 2 and 124 % 60 = 4).
                time_end--;

                uint m = time_end / 60;
                uint s = time_end % 60;
                bossTime.text = ColorConst.Color2Text(LanguageManager.GetWord("BossView_800"))
                    + ColorConst.GreenText(String.Format("{0:D2}", m) + ":" + String.Format("{0:D2}", s));
                // Cancelling before rescheduling means a restart from Init does not leave a second
                // tick chain running under this name.
                vp_Timer.CancelAll("UpdateBossTime");
                vp_Timer.In(1.0f, UpdateBossTime);
            }
            else
            {
                // At zero the label hides and UpdateBossSate runs again, reapplying the button and
                // HP state from BossMode.
                NGUITools.SetActive(bossTime, false);
                UpdateBossSate();
            }
        }
    }
}
