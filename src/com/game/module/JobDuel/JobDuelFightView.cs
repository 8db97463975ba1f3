/*
 * Shows the opponent's panel during a job duel fight: head icon, level, live HP and MP bars, a
 * match score and a countdown label borrowed from the battle view. A battle view calls TryOpen,
 * which on a job duel map hands over its timer label and stop button and then opens this view.
 * While open, the view listens to MapMode for countdown and player events and to JobDuelMode for
 * score and round-result events. The opponent record comes from PlayerMgr and is cleared on close
 * or Clear, after which the panel stays hidden until an opponent is found again.
 */
using com.game;
using com.game.ui;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using com.game.module.fight.vo;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.login.rolecreate;
using Proto;
using com.u3d.bases.display.vo;
using UnityEngine;
using com.game.data;
using com.game.module.SystemData;
using com.game.module.fight.arpg;
using com.game.sound;
using com.game.module.RoleReborn;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

using com.game.module.Experience;
using com.game.module.battle;
using com.u3d.bases.controller;

namespace com.game.module.JobDuel
{
	public class JobDuelFightView : BaseView<JobDuelFightView>, BattleViewNode
	{
		UILabel remainTimeLabel;
        UILabel vserHealthLabel;
        UILabel vserMagicLabel;
        UISlider vserSldHp;
        UISlider vserSldMagic;
        UISprite vserHeadSprite;
        private UILabel vserName;
        int pvHash;
        /// <summary>
        /// Opponent record read on every Update for the bars; while it is null, every display
        /// method returns without changing anything.
        /// </summary>
        PlayerVo vsPlayerAttr;
        UnityEngine.GameObject reborn;
        UnityEngine.GameObject noReborn;
        UILabel score;
        uint remainTime;
        bool isSend;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Must run before UpdateLeftTime, which writes to remainTimeLabel; the stop button
        /// borrowed from the battle view is hidden for the duel.
        /// </summary>
        public void SetObjects(UILabel label,Button stop)
        {
            remainTimeLabel = label;
            stop.SetActive(false);
        }

        protected override void Init()
        {
            pvHash = 0;
            //查找控件
            vserHealthLabel = FindInChild<UILabel>("sld_hp/hp");
            vserMagicLabel = FindInChild<UILabel>("sld_mp/hp");
            vserSldHp = FindInChild<UISlider>("sld_hp");
            vserSldMagic = FindInChild<UISlider>("sld_mp");
            vserHeadSprite = FindInChild<UISprite>("icon_touxiang");
            reborn = FindChild("reborn");
            noReborn = FindChild("noReborn");
            score = FindInChild<UILabel>("score");
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            // The shared atlas and a fixed 75 by 77 size are set once here; UpdatePlayersInfo
            // reassigns the atlas before it changes the sprite name.
            vserHeadSprite.SetDimensions(75, 77);
        }

        public override void RegisterUpdateHandler()
        {
            // Code 2 from MapMode refreshes the countdown and code 40004 fills in a missing
            // opponent, as handled in UpdateLeftTimeHandler.
            Singleton<MapMode>.Instance.dataUpdated += UpdateLeftTimeHandler;
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
			// Hidden first so nothing shows before an opponent is known; UpdatePlayersInfo
			// reactivates it, either just below or later from Update.
			gameObject.SetActive (false);
            UpdateLeftTime();
            InitPlayerInfo();
            //屏蔽点击屏幕
            PkStartCountdownControl.SetGameControl(false);
            // Fetched after InitPlayerInfo, so on an open after close or Clear the first display
            // pass sees null and the panel waits for Update to reveal it.
            vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= UpdateLeftTimeHandler;
            Singleton<JobDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }


        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == JobDuelMode.UPDATE_VS_SCORE)
            {
                // The payload is the score message forwarded unchanged by
                // JobDuelMode.UpdateVsScore; the text puts the own score first, so 2 and 1 give
                // "2:1".
                var msg = (JobDuelVsBattleScoreMsg_102_20)param;
                Debug.Log("msg.type:" + msg.type);
                Debug.Log("my_score:" + msg.self);
                Debug.Log("other_score:" + msg.other);
                //决赛下半场没有比分
                score.SetActive(msg.type <= 3);
                score.text = msg.self + ":" + msg.other;
            }
            else if (code == JobDuelMode.UPDATE_VS_RESULT)
            {
                // Unboxing needs param to hold exactly a boxed uint; JobDuelMode.UpdateVsResult
                // raises this code only for round types up to 3.
                var msg = (uint)param;
                ReciveChallengeResult(msg);
                // After a won round (result 1), a player in changed-body form who has a pet runs
                // that pet's change-body action.
                if (msg == 1 )
                {
                    if (MeVo.instance.ChangedBody && AppMap.Instance.me.ChangeBodyPet != null)
                    {
                        AppMap.Instance.me.ChangeBodyPet.Controller.trumpSkillController.DoMyChangeBody();
                    }
                }
            }
        }

        private void ReciveChallengeResult(uint result)
        {
            // Result 1 plays one UI effect; any other value, including 0, plays the other.
            if (result == 1)
            {
                EffectMgr.Instance.CreateUIEffect("30002");
            }
            else
            {
                EffectMgr.Instance.CreateUIEffect("30009");
            }
        }



        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Cleanup runs only for an opened view, so closing a view that never opened leaves
            // screen input as it is.
            if (!this.IsOpened)
            {
                return;
            }
            pvHash = 0;
            //在放开点击屏幕
            PkStartCountdownControl.SetGameControl(true);
            vsPlayerAttr = null;
        }

        void InitPlayerInfo()
        {
            UpdateOtherInfo();
            UpdatePlayersInfo();
        }

        void UpdatePlayersInfo()
        {
            if (vsPlayerAttr == null)
            {
                return;
            }
            // Reveals the panel only once an opponent exists; the level goes through the reborn
            // helper into the two level objects with white text.
            this.gameObject.SetActive(true);
            vserHeadSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            vserHeadSprite.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vsPlayerAttr.job);
            Singleton<RoleRebornControl>.Instance.setLvView(vsPlayerAttr.Level, reborn, noReborn, "[FFFFFF]");
        }

        void UpdateOtherInfo()
        {
            UpdateVserInfo();
        }


        private void UpdateLeftTimeHandler(object sender, int code)
        {
            // Any code other than 2 and 40004 is ignored.
            if (code == 2)
            {
                UpdateLeftTime();
            }
            else if (code == 40004)
            {
                if (vsPlayerAttr == null)
                {
                    vsPlayerAttr = PlayerMgr.instance.getOnePlayer();
                }
            }
        }

        public void UpdateLeftTime()
        {
            if (MapMode.expire == 999999)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                SetLeftTimeValue();
            }
            // vp_Timer cancels by callback method name, so this string must match
            // UpdatePvpduelFightViewLeftTime; it keeps repeated calls from stacking several
            // timers.
            vp_Timer.CancelAll("UpdatePvpduelFightViewLeftTime");
            int time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // First tick after one second, then one-second steps, with the whole seconds left
            // passed as the repeat count.
            vp_Timer.In(1f, UpdatePvpduelFightViewLeftTime, time, 1, null);
        }


        private void UpdatePvpduelFightViewLeftTime()
        {
            SetLeftTimeValue();
        }


        /// <summary>
        /// 设置界面上倒计时的值
        /// </summary>
        private void SetLeftTimeValue()
        {
            // Seconds left by server time, clamped at zero so an expired match reads 00:00.
            int leftTimestamp = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if (leftTimestamp < 0)
            {
                leftTimestamp = 0;
            }

            // For 125 seconds: 125 / 60 = 2 and 125 % 60 = 5, giving "02:05"; padding applies only
            // below 10, so 6000 seconds gives "100:00".
            int timeMin = leftTimestamp / 60;
            string timeMinString = timeMin < 10 ? "0" + timeMin : timeMin + string.Empty;

            int timeSecond = leftTimestamp % 60;
            string timeSecondString = timeSecond < 10 ? "0" + timeSecond : timeSecond + string.Empty;

            remainTimeLabel.text = timeMinString + ":" + timeSecondString;

			if (leftTimestamp <= 0)
			{
				isSend = true;
			}
			else
			{
				isSend = false;
			}
        }

        public void UpdateVserInfo()
        {
            if (vsPlayerAttr == null)
            {
                return;
            }
            // Mana values are cast to int for display.
            UpdateVserHealth(vsPlayerAttr.CurHp, vsPlayerAttr.Hp);
            UpdateVserMagic((int)vsPlayerAttr.CurMp, (int)vsPlayerAttr.Mp);
        }

        public void UpdateVserHealth(ulong curHp, ulong hp)
        {
            if (curHp < 0)
            {
                curHp = 0;
            }
            vserHealthLabel.text = curHp + "/" + hp;
            // Tweens the bar to the fraction over half a second; 300 of 1200 HP moves it to 0.25.
            TweenSlider.Begin(vserSldHp.gameObject, 0.5f, (float)curHp / hp);
        }

        public void UpdateVserMagic(int curMp, int mp)
        {
            if (curMp < 0)
            {
                curMp = 0;
            }
            vserMagicLabel.text = curMp + "/" + mp;
            // Same half-second tween as the HP bar; 50 of 200 MP moves it to 0.25.
            TweenSlider.Begin(vserSldMagic.gameObject, 0.5f, (float)curMp / mp);
        }

        public override void Update()
        {
            base.Update();
            // While the panel is hidden this retries revealing it on each tick; the bars refresh
            // on every tick either way and do nothing while no opponent is set.
            if (!this.gameObject.activeInHierarchy)
            {
                UpdatePlayersInfo();
            }
            UpdateVserInfo();
        }

        public override void Clear()
        {
            vsPlayerAttr = null;
        }

        public bool TryOpen(BattleView battle)
        {
            // Only a job duel map takes over the battle top bar; the battle's second timer label
            // is handed over before OpenView so the countdown has a label to write to.
            if (MapParser.Instance.IsJobDuel)
            {
                battle.CloseTopView();
                SetObjects(battle._topTimeLabel2, battle._btnStop2);
                OpenView();
				return true;
            }
            else
            {
                // On other maps the score label is hidden, and false tells the caller this view
                // did not open.
                score.SetActive(false);
            }
			return false;
        }

	}
}
