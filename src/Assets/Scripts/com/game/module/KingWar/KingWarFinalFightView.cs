/*
 * Drives the in-battle overlay for the king war finals map. It fills six stat labels from
 * KingWarMode.FightInfo, refreshing them whenever the mode raises update code 14. It also runs one
 * shared countdown label in one of three modes: quitting, reviving after death, or leaving once
 * the event ends. Update checks for a new second at most once per frame, and ShowReviveTime
 * decrements both counters on that tick. The current mode, held in cdType, decides the label text
 * and what the cancel button does. Update also adds 40 to the player's MP every five seconds while
 * the view is updating.
 */
using Proto;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{

	public class KingWarFinalFightView : BaseView<KingWarFinalFightView>, BattleViewNode
	{
		//实时统计标签
		private UILabel lab_roleNum;
		
		/// <summary>
		/// The six stat labels are rewritten together by UpdateBattleInfo.
		/// </summary>
		private UILabel lab_currCount;
		
		private UILabel lab_hurtAdd;
		
		private UILabel lab_kill;

		private UILabel lab_assist;

		private UILabel lab_die;

		//关闭界面倒数标签
		private UILabel labOver;

		//复活倒数标签
		private UILabel labRevive;

		/// <summary>
		/// Selects how ShowReviveTime and OnCancelBtn treat the counters. It is set by SetObjects
		/// (QUIT), Revive (DIE), the end-of-event timer (ActOver) and by Update once the counters
		/// run out.
		/// </summary>
		private CDType _cdType;
        CDType cdType
        {
            get { return _cdType; }
            set { _cdType = value; }
        }

		private Button cancelBtn;

        protected override void Init()
		{
			
            lab_roleNum = FindInChild<UILabel>("lab_roleNum");
            lab_currCount = FindInChild<UILabel>("lab_currCount");
            lab_hurtAdd = FindInChild<UILabel>("lab_hurtAdd");
            lab_kill = FindInChild<UILabel>("lab_kill");
            lab_assist = FindInChild<UILabel>("lab_assist");
            lab_die = FindInChild<UILabel>("lab_die");
            
            labOver = FindInChild<UILabel>("timeover");
			NGUITools.SetActive(labOver, false);

            labRevive = FindInChild<UILabel>("revive");
			NGUITools.SetActive(labRevive, false);

            // The "Notice" object and its label are looked up, but nothing here reads them
            // afterwards.
            GameObject go = FindChild("Notice");
            UILabel t = FindInChild<UILabel>("Notice/label");

            cancelBtn = FindInChild<Button>("revive/btn_quit");
            cancelBtn.onClick = OnCancelBtn;

            // On the finals map, clears the notice list and queues a single rumor-type notice, so
            // no earlier notices remain queued alongside it.
            if (MapParser.Instance.IsKingWarFinals)
            {
                Singleton<global::com.game.module.Chat.NoticeMode>.Instance.ClearList();
                Singleton<global::com.game.module.Chat.NoticeMode>.Instance.AddNotice(NoticeType.Rumor, LanguageManager.GetWord("PVPLuanDouBattleView_200"));//尊敬的玩家，正在匹配赛决赛中，请勿退出游戏！
            }
		}

        /// <summary>
        /// Takes over the battle's stop button. Pressing it starts a five-second quit countdown and
        /// relabels the cancel button so a second press can abort the quit.
        /// </summary>
        public void SetObjects(Button btn_quit)
        {
            btn_quit.onClick = (GameObject obj) => {
                time = 5;
				cdType = CDType.QUIT;
                cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_100");//确认退出
            };
        }

        //打开界面重置状态
        protected override void HandleAfterOpenView()
        {
            // Clears both counters and the pending revive, so a countdown left over from an
            // earlier opening cannot fire.
            time = 0;
            reviveTime = 0;
            needRevive = false;
            NGUITools.SetActive(labRevive, false);
            UpdateBattleInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // The bonus-damage value on the player is reset only when closing off the finals map.
            if (!MapParser.Instance.IsKingWarFinals)
            {
                MeVo.instance.HurtAdd_LD = 0;
            }
        }

		/// <summary>
		/// In DIE or ActOver mode the button leaves the copy at once. In QUIT mode it zeroes the
		/// quit counter, which stops the countdown before it reaches the automatic quit.
		/// </summary>
		private void OnCancelBtn(GameObject go)
		{
			if(cdType == CDType.DIE || cdType == CDType.ActOver)//主动离场
			{
                Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
            }else
            if(cdType == CDType.QUIT)//主动退出的情况
			{
				time = 0;
			}
				
		}

        /// <summary>
        /// UpdateTime is the next whole-second tick; UpMpTime is when MP was last topped up.
        /// </summary>
        private float UpdateTime;
        private float UpMpTime;

        //退出倒数时间
        int time;
        //复活倒数时间
        float reviveTime;
        bool needRevive;

        public override void Update()
        {
            if (Time.time > UpdateTime)
            {
                // Scheduling from the current time means a long frame delays the next tick rather
                // than producing several ticks at once.
                UpdateTime = Time.time + 1;

                if (time > 0 || reviveTime > 0)
                {
                    ShowReviveTime();
                }
            }

            // This check runs every frame, not only on ticks. As soon as the quit counter is zero
            // it hides the label and picks the next mode from whether a revive countdown is still
            // running.
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                if (reviveTime > 0 )
                {
                    cdType = CDType.DIE;
                }else{
                    if (needRevive)
                    {
                        // A revive still pending when the counters are exhausted is triggered here
                        // with ReLife(4). The normal path is ReLife(3), reached from
                        // ShowReviveTime.
                        Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(4);
                        needRevive = false;
                    }
                    cdType = CDType.Normal;
                }
                    
            }

            // A fixed MP gain: 40 every 5 seconds, measured against Time.time.
            if (Time.time - UpMpTime >= 5)
            {
                UpMpTime = Time.time;
                MeVo.instance.CurMp += 40;
            }

            
        }
	    
        /// <summary>
        /// Both counters are decremented before the text is built, so a counter set to 5 first
        /// shows 4. The mode then decides which counter is shown and what happens when it reaches
        /// zero.
        /// </summary>
        private void ShowReviveTime()
        {
            time --;
            reviveTime --;
            
            NGUITools.SetActive(labRevive, true);
            cancelBtn.SetActive(true);

            if (cdType == CDType.DIE)
            {
                labRevive.text = reviveTime + LanguageManager.GetWord("PVPLuanDouBattleView_500");//秒后复活
                // The cancel button is hidden while reviving, which undoes the SetActive(true)
                // call just above.
                cancelBtn.SetActive(false);
                if (reviveTime == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    needRevive = false;
                    Singleton<Com.Game.Module.Role.RoleMode>.Instance.ReLife(3);
                }
            }
            else if (cdType == CDType.QUIT)
            {
                labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");//秒后退出
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
                }
            }
            else if (cdType == CDType.ActOver)
            {
                labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time + LanguageManager.GetWord("PVPLuanDouBattleView_500");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
                }
            }
        }
        /// <summary>
        /// Starts a five-second revive. The mode switches to DIE only from Normal, so a running
        /// quit or end-of-event countdown keeps its own mode.
        /// </summary>
        public void Revive()
		{
			reviveTime = 5;
			needRevive = true;
            if (cdType == CDType.Normal)
            {
                cdType = CDType.DIE;
                cancelBtn.SetActive(false);
                cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");//放弃
            }
		}

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                // Code 14 is raised after both full and partial stat updates in KingWarMode.
                case KingWarMode.UPDATE_CODE_14:
                    {
                        UpdateBattleInfo();
                        break;
                    }
                case KingWarMode.UPDATE_CODE_1:
                    {
                        // Code 1 means the event state changed; only the finalsEnd state is
                        // handled here.
                        if (Singleton<KingWarMode>.Instance.state == KingWarState.finalsEnd)
                        {
                            NGUITools.SetActive(labOver, true);
                            labOver.text = LanguageManager.GetWord("KingWarFinalFightView_100");//决斗赛结束！
                            // The label starts at three times its size and shrinks to normal over
                            // 0.2 seconds, as a pop-in effect.
                            labOver.transform.localScale = new Vector3(3, 3, 3);
                            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
                            vp_Timer.In(2.0f, () =>
                            {
                                // This starts two seconds after the banner. Because ShowReviveTime
                                // decrements before displaying, a value of 11 first shows as 10
                                // and reaches 0 on the eleventh tick, which leaves the copy.
                                time = 11;
								cdType = CDType.ActOver;
								cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_800");//确认离场
                            });
                        }
                        break;
                    }

            }
        }

        private void UpdateBattleInfo()
        {
            KingWarRealRecordMsg_65_14 _data = Singleton<KingWarMode>.Instance.FightInfo;
            // FightInfo starts as an empty message in KingWarMode, so this return only matters if
            // it is later set to null.
            if (_data == null)
                return;
            lab_roleNum.text = LanguageManager.GetWord("PVPLuanDouBattleView_900") + _data.roleNum.ToString();
            lab_currCount.text = LanguageManager.GetWord("PVPLuanDouBattleView_1000") + _data.score.ToString();
            // hurtAdd is stored in ten-thousandths. For example, 1250 / 10000 = 0.125, which the
            // P1 format shows as about 12.5%.
            lab_hurtAdd.text = LanguageManager.GetWord("PVPLuanDouBattleView_1100") + string.Format("{0:P1}",_data.hurtAdd / 10000f);
            lab_kill.text = LanguageManager.GetWord("PVPLuanDouBattleView_1200") + _data.kill.ToString();
            lab_assist.text = LanguageManager.GetWord("PVPLuanDouBattleView_1300") + _data.assist.ToString();
            lab_die.text = LanguageManager.GetWord("PVPLuanDouBattleView_1400") + _data.dead.ToString();

        }

        /// <summary>
        /// Called by the battle view: on the finals map it opens the top view, wires the stop
        /// button and opens this view; on any other map it closes this view.
        /// </summary>
        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.IsKingWarFinals)
            {
                battle.OpenTopView();
                SetObjects(battle._btnStop);
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
}

}
