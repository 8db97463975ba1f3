/*
 * Runs the in-party HUD. About once a second it refreshes the round and countdown text from
 * PartyMode, a change-time counter and an automatic-quit countdown. A fireworks button shows the
 * remaining uses and the diamond price, and asks for confirmation before requesting a use through
 * PartyControl. PartyMode events set the counters and the fireworks count. The whole HUD hides
 * itself when the current map is not the party map.
 */
using UnityEngine;
using Proto;
using com.game.manager;
using Com.Game.Utils;
using com.game.data;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using com.game.module.PVPPK;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.Bag;
using com.game;
using com.game.module.Experience;

namespace com.game.module.Party
{
    class PartyMainUI : BaseView<PartyMainUI>
    {
        private Button btn_fireworks;

        /// <summary>
        /// Remaining fireworks uses, worked out from PartyMode's fireworks info.
        /// </summary>
        private int fireTimes = 0;

        /// <summary>
        /// Diamond price of one use, read once in Init.
        /// </summary>
        private uint fireDiam = 0;

        private UILabel labTime;

        private UILabel labChangeTime;

        private UILabel labQuitTime;

        private GameObject goChangeTime;

        private Button btn_quit;

        /// <summary>
        /// Seconds left on the change counter. Set from the UPDATE_CHANGETIME event and lowered by
        /// one per tick.
        /// </summary>
        private float changeTime = 0;

        /// <summary>
        /// Seconds before the view quits the copy automatically. 0 means no quit is pending.
        /// </summary>
        private int quitTime = 0;

        /// <summary>
        /// Time.time at which Update next does work, which limits refreshes to about one per
        /// second.
        /// </summary>
        private float nextTime = 0;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            SysPriceVo expendVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4510);
            uint[] diams = expendVo.diam;
            // Only the first entry of the price row's diamond array is used.
            fireDiam = diams[0];

            btn_fireworks = FindInChild<Button>("topright/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            UISprite sp = FindInChild<UISprite>("topright/btn_fireworks/icon");
            sp.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            sp.spriteName = "600025";
            labTime = FindInChild<UILabel>("topright/time");
            goChangeTime = FindChild("changeTime");
            labChangeTime = FindInChild<UILabel>("changeTime/time");
            labQuitTime = FindInChild<UILabel>("quitTime");
            btn_quit = FindInChild<Button>("quitTime/btn_quit");
            btn_quit.onClick = OnQuit;
        }

        private void OnQuit(GameObject obj)
        {
            Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy();
        }

        public override void Update()
        {
            // Does nothing while the HUD is hidden, for example off the party map.
            if (gameObject.activeInHierarchy)
            {
                if (Time.time > nextTime)
                {
                    // For example, a tick at 12.3 sets nextTime to 13.3. Frames before that are
                    // skipped.
                    nextTime = Time.time + 1;
                    // State is null until the first state message arrives, and labTime keeps its
                    // old text until then.
                    if (Singleton<PartyMode>.Instance.State != null)
                    {
                        if (Singleton<PartyMode>.Instance.State.state == 1)
                        {
                            labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_100"), Singleton<PartyMode>.Instance.State.round, TimeUtil.GetCountdown((int)Singleton<PartyMode>.Instance.Countdown));
                        }
                        else if (Singleton<PartyMode>.Instance.State.state == 2)
                        {
                            // Round 15 uses its own text key. Other rounds in state 2 share
                            // PartyMainUI_300.
                            if (Singleton<PartyMode>.Instance.State.round == 15)
                            {
                                labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_200"), Singleton<PartyMode>.Instance.State.round, TimeUtil.GetCountdown((int)Singleton<PartyMode>.Instance.Countdown));
                            }
                            else
                            {
                                labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_300"), Singleton<PartyMode>.Instance.State.round, TimeUtil.GetCountdown((int)Singleton<PartyMode>.Instance.Countdown));
                            }
                        }
                        else
                        {
                            labTime.text = LanguageManager.GetWord("PartyMainUI_400");
                        }
                    }
                    // The value is shown before it is lowered. A start of 3 shows 3, 2 and 1 over
                    // three ticks, then the group hides.
                    goChangeTime.SetActive(changeTime > 0);
                    if (changeTime > 0)
                    {
                        labChangeTime.text = changeTime.ToString();
                        changeTime--;
                    }
                    NGUITools.SetActive(labQuitTime, quitTime > 0);
                    // A start of 10 shows 10 down to 1. The tick that brings it to 0 calls OnQuit,
                    // whose argument is unused.
                    if (quitTime > 0)
                    {
                        labQuitTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_500"), quitTime);
                        quitTime--;
                        if (quitTime <= 0)
                        {
                            OnQuit(null);
                        }
                    }
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            quitTime = 0;
            // Keeps the HUD hidden outside the party map, and with it every Update refresh.
            gameObject.SetActive(MapParser.Instance.IsPartyMap);
            SetFireworksTimesSt();
        }

        private void SetFireworksTimesSt()
        {
            // Skipped while the button is inactive. The times and price labels are looked up again
            // on each call.
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                BallFireworksInfoMsg_94_3 msg = Singleton<PartyMode>.Instance.MarryFireworksInfoMsg;
                if (msg != null)
                {
                    // For example, total 5 and used 2 leave 3. With no info yet, the previous
                    // value stays.
                    fireTimes = msg.totalTimes - msg.useTimes;
                }
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "times").text = fireTimes.ToString();
                NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "price").text = fireDiam.ToString();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Reset so that a reopened view shows 0 until fireworks info arrives.
            fireTimes = 0;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
        }

        private void UpdatedDataWithParam(object sender, int code, object param)
        {
            if (code == PartyMode.UPDATE_FIREWORKSINFO)
            {
                SetFireworksTimesSt();
            }
            else if (code == PartyMode.UPDATE_CHANGETIME)
            {
                // The payload is the int from UpdateChangeTime, which is stored in the float
                // counter. A new-items alert that is open is closed when this arrives.
                changeTime = (int)param;
                if (Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.IsOpened)
                {
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.CloseView();
                }
            }
            else if (code == PartyMode.UPDATE_STATE)
            {
                // State 0 starts the ten-second automatic quit.
                if (Singleton<PartyMode>.Instance.State.state == 0)
                {
                    quitTime = 10;
                }
            }
        }

        public void OnFireworks(GameObject obj)
        {
            // With no uses left, a message is shown and nothing is sent.
            if (fireTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"));
                return;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("MarryMainUI_500"),
            string.Format("[FED600]{0}[-]", fireDiam + LanguageManager.GetWord("MarryMainUI_600"))), "Fireworks",delegate 
            {
                Singleton<PartyControl>.Instance.UseFireworks();
            });
        }
    }
}
