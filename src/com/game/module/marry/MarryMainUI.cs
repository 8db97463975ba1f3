/*
 * Runs the in-wedding HUD: a countdown to the map's end time, a leave button, and buttons for the
 * invite window, fireworks and candy sprinkling. Init reads the fireworks and sprinkle diamond
 * prices and wires the buttons. HandleAfterOpenView shows the HUD only on the wedding map and the
 * wedding and sprinkle buttons only to the couple, then fills in the remaining use counts. Update
 * refreshes the clock once a second, runs a three-step auto-quit after the wedding ends, and draws
 * the sprinkle cooldown every frame. MarryMode's UPDATE_FIREWORKSINFO and UPDATE_SPRINKLETIME
 * events refresh the use counts.
 */
using System;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using UnityEngine;
using com.u3d.bases.loader;
using com.game.module.SystemData;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;

namespace com.game.module.marry
{
	public class MarryMainUI : BaseView<MarryMainUI>
	{
		#region Override
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		protected override void Init()
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)EnumPrice.MarryFireworks);
		    uint[] diams = vo.diam;
		    // Fireworks show the first price entry, while sprinkling shows the last entry of its
		    // own price array.
		    fireDiam = diams[0];
            vo = BaseDataMgr.instance.GetDataById<SysPriceVo>((uint)EnumPrice.MarrySprinkle);
            diams = vo.diam;
		    sprinkleDiam = diams[diams.Length-1];

            FindInChild<Button>("topright/btn_zanting").onClick = delegate
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_100"), ConfirmMgr.OK_CANCEL, delegate
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                });
            };

            btn_wedding = FindInChild<Button>("topright/btn_wedding");
            btn_wedding.onClick = OnWedding;

            btn_fireworks = FindInChild<Button>("topright/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            UISprite us = FindInChild<UISprite>("topright/btn_fireworks/icon");
            us.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            us.spriteName = "600025";

            btn_sprinkle = FindInChild<Button>("topright/btn_sprinkle");
            btn_sprinkle.onClick = OnSprinkle;
            us = FindInChild<UISprite>("topright/btn_sprinkle/icon");
            us.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            us.spriteName = "610233";

		    labTime = FindInChild<UILabel>("topright/time");
		    labQuitTime = FindInChild<UILabel>("quitTime");
            sprinkleCd = FindInChild<UISprite>("topright/btn_sprinkle/cd");
    	}
        /// <summary>
        /// Unscaled time before which sprinkling is blocked; it is set only when a sprinkle is
        /// confirmed.
        /// </summary>
        float nextSprinkleTime;
        /// <summary>
        /// Sprinkle cooldown length in seconds, also used as the divisor for the cooldown fill.
        /// </summary>
        const byte ST_CD = 1; 
		/// <summary>
		/// Time.time of the next once-per-second refresh, so the clock and quit countdown do not
		/// update every frame.
		/// </summary>
		private float nextUpTime;
		/// <summary>
		/// Makes sure the quit request is sent only once after the countdown reaches zero.
		/// </summary>
		private bool quit = false;
        public override void Update()
        {
            if (gameObject.activeInHierarchy && Time.time > nextUpTime)
            {
                nextUpTime = Time.time + 1;
                // Remaining seconds are the map end timestamp minus server time, held at 0 once
                // passed; for example 1000 minus 940 gives 60 seconds for GetTimeMmss.
                int lestTime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                if (lestTime < 0) lestTime = 0;
                labTime.text = TimeUtil.GetTimeMmss(lestTime);

                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg != null)
                {
                    if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == MarryWeddingStateMsg.ST_AFTER)
                    {
                        NGUITools.SetActive(labQuitTime, true);
                        labQuitTime.text = quitTime + LanguageManager.GetWord("MarryMainUI_200");
                        // With quitTime set to 3 on open, the label reads 3, 2 and 1 on the first
                        // three ticks of the ended state, then 0 on the fourth, when quit becomes
                        // true and one quit request is sent.
                        if (quitTime > 0)
                        {
                            quit = false;
                            quitTime--;
                        }
                        else if (!quit)
                        {
                            quit = true;
                            Singleton<CopyMode>.Instance.ApplyQuitCopy();
                        }
                    }
                }
            }

            // Uses unscaled realtimeSinceStartup like OnSprinkle. With 0.4 s left and ST_CD of 1,
            // the fill is 0.4, falling to 0 when the cooldown ends.
            if (nextSprinkleTime > Time.realtimeSinceStartup)
            {
                sprinkleCd.fillAmount = (this.nextSprinkleTime - Time.realtimeSinceStartup) / ST_CD;
            }
            else
            {
                sprinkleCd.fillAmount = 0;
            }
        }
		/// <summary>
		/// Seconds left before the automatic quit once the wedding has ended; reset to 3 on every
		/// open.
		/// </summary>
		int quitTime;
        protected override void HandleAfterOpenView()
        {
            quitTime = 3;
            sprinkleCd.fillAmount = 0;
            NGUITools.SetActive(labQuitTime, false);
            // The count setters run last because they skip any button not active in the hierarchy;
            // off the wedding map, or for a non-couple player's sprinkle button, nothing is filled
            // in.
            gameObject.SetActive(MapParser.Instance.IsMarryMap);
            btn_wedding.SetActive(MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB);
            btn_sprinkle.SetActive(MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdA || MeVo.instance.Id == Singleton<MarryMode>.Instance.MarryIdB);

            SetFireworksTimesSt();
            SetSprinkleTimeSt();
        }

        private void SetFireworksTimesSt()
        {
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                Proto.MarryFireworksInfoMsg_61_37 msg = Singleton<MarryMode>.Instance.MarryFireworksInfoMsg;
                if (msg != null)
                {
                    // When no fireworks message is held, fireTimes keeps its earlier value, which
                    // HandleBeforeCloseView resets to 0.
                    fireTimes = msg.totalTimes - msg.useTimes;
                }

                UILabel label = NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "times");
                label.text = fireTimes.ToString();

                label = NGUITools.FindInChild<UILabel>(btn_fireworks.gameObject, "price");
                label.text = fireDiam.ToString();
            }
        }

		private void SetSprinkleTimeSt()
		{
            if(btn_sprinkle != null && btn_sprinkle.gameObject.activeInHierarchy)
            {
                Proto.MarryCandyPriceInfoMsg_61_35 msg = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg;
                if (Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg == null) return;

                int lastTimes = msg.totalTimes - msg.useTimes;
                UILabel label = NGUITools.FindInChild<UILabel>(btn_sprinkle.gameObject, "times");
                label.text = lastTimes.ToString();

                UILabel priceLabel = NGUITools.FindInChild<UILabel>(btn_sprinkle.gameObject, "price");
                GameObject priceSp = NGUITools.FindChild(btn_sprinkle.gameObject, "sp");
                uint price = msg.price;
                // price is unsigned, so this branch means exactly 0: the label shows the
                // MarryMainUI_300 word in place of a number and the sp sprite is hidden.
                if (price <= 0)
                {
                    priceLabel.text = LanguageManager.GetWord("MarryMainUI_300");
                    priceSp.SetActive(false);
                }
                else
                {
                    priceLabel.text = price.ToString();
                    priceSp.SetActive(true);
                }
            }
		}

		protected override void HandleBeforeCloseView()
		{
			fireTimes = 0;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MarryMode>.Instance.dataUpdated -= UpdatedData;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<MarryMode>.Instance.dataUpdated += UpdatedData;
		}
		private void UpdatedData(object sender, int code)
		{
			if (code == MarryMode.UPDATE_FIREWORKSINFO)
			{
				SetFireworksTimesSt();
			}
			else if (code == MarryMode.UPDATE_SPRINKLETIME)
			{
				SetSprinkleTimeSt();
			}
		}
		#endregion

		#region Static
        Button btn_wedding;
        Button btn_fireworks;
        Button btn_sprinkle;
        private int fireTimes;
		private uint fireDiam;
		private uint sprinkleDiam;
		private UILabel labTime;
		private UILabel labQuitTime;
		private UISprite sprinkleCd;

		public void OnWedding(GameObject obj)
		{
            Singleton<MarryInviteView>.Instance.OpenView();
		}

		public void OnFireworks(GameObject obj)
		{
			// This check uses the cached fireTimes, so with no fireworks message since opening,
			// the count is 0 and only the message is shown.
			if (fireTimes <= 0)
			{
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"));
				return;
			}
			ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("MarryMainUI_500"), string.Format("[FED600]{0}[-]", (this.fireDiam + LanguageManager.GetWord("MarryMainUI_600")))), "Fireworks", delegate
			{
				Singleton<MarryControl>.Instance.UseFireworks();
			});
		}

		/// <summary>
		/// Checks, in order: no candy info shows a message, no uses left shows an alert, and an
		/// active cooldown returns without feedback. Only confirming the dialog starts the cooldown
		/// and sends the request, so cancelling leaves sprinkling ready.
		/// </summary>
		public void OnSprinkle(GameObject obj)
        {
            if (Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg == null)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_700"));
                return;
            }
            int lastTimes = Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.totalTimes - Singleton<MarryMode>.Instance.MarryCandyPriceInfoMsg.useTimes;
            if (lastTimes <= 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_800"), ConfirmMgr.OK_CANCEL);
                return;
            }
            else if (nextSprinkleTime > Time.realtimeSinceStartup)
            {
                return;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert2(String.Format(LanguageManager.GetWord("MarryMainUI_900"), string.Format("[FED600]{0}[-]", (this.sprinkleDiam + LanguageManager.GetWord("MarryMainUI_1000"))), lastTimes), "Sprinkle", delegate
            {
                nextSprinkleTime = Time.realtimeSinceStartup + ST_CD;
                Singleton<MarryControl>.Instance.SprinkleCandy();
            });
		}
		#endregion

	}
}
