/*
 * Shows the guild prayer panel: three prayer tiers built once in Init from price and item data,
 * plus the player's prayer rank and the rewards for it. A tier button stores its tier in prayType
 * and btnPray, asks for confirmation on tier 2, and then ConfirmPray sends GuildMode.Pray.
 * UpdateInfo runs on open and again on each UPDATE_QIFU event. It redraws the remaining prayer
 * count, button states, rank and reward slots.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto ;
using com.game.utils;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using com.game.module.Guild;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Com.Game.Module.Guild {
	public class GuildQifuView : BaseView<GuildQifuView> {
		//info
		private UILabel labLevel;
		private UILabel labGold;
		private UILabel labFund;
		
		private Button  btnUpgrade;
		private Button btnClose;
		
		//祈福
		private GameObject qifuObj;
		//祈福——我的排名未上榜
		private GameObject qifuNone;
		//祈福——我的奖励
		private GameObject qifuReward;
		private UILabel qifuNum;
		private UILabel qifuTip;
		private ItemContainer[] qifuRewardItems;
		private List<SysGuildRankRewardVo> rankRewardVos; 

		private byte prayType;
		private  Button btnPray;
		private List<Button> prayButtons;
		
		public override string url {get{return "UI/Guild/GuildQifu.assetbundle";}}	
		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy{
			get {
				return true;
			}
		}
		
		protected override void Init() {
			// Rank rewards are looked up by position, so entry k - 1 of this list serves rank k.
			rankRewardVos = BaseDataMgr.instance.GetDataListByType<SysGuildRankRewardVo>();
			//祈福
			qifuNone = FindChild("down/none");
			qifuReward = FindChild("down/Reward");
			qifuNum = FindInChild<UILabel>("down/Reward/num");
			qifuTip = FindInChild<UILabel>("info/tip");
			// Three slots; UpdateInfo fills one slot for each id/count pair in a reward's goods.
			qifuRewardItems = new ItemContainer[3];
			for (int i = 0; i < 3; i++) {
				qifuRewardItems[i] = FindChild("down/Reward/items/" + i).AddComponent<ItemContainer>().initContainer();
			}
			
			prayButtons = new List<Button>();
			// Tiers are numbered 1 to 3 to match the objects "info/1" to "info/3", and index i - 1
			// picks each tier's entry in the price arrays.
			for (int i = 1; i <= 3; i++) {
				GameObject tierObj = FindChild("info/" + i);
				UILabel conNameLab = NGUITools.FindInChild<UILabel>(tierObj, "name");
				UILabel conNumLab = NGUITools.FindInChild<UILabel>(tierObj, "num");
				UILabel conNumTLab = NGUITools.FindInChild<UILabel>(tierObj, "contribute");
				Button btnOk = NGUITools.FindInChild<Button>(tierObj, "btn_ok");
				UISprite iconSpr = NGUITools.FindInChild<UISprite>(tierObj, "icon1");
				
				GameObject itemObj = NGUITools.FindChild(tierObj, "item");
				ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
				container.initContainer();
				
				Singleton<ItemManager>.Instance.InitItem(container, 900013u, ItemType.BaseGoods);
				container.setGoods(900013u, 0, true);
				SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4605u);
				SysPriceVo priceVoD = BaseDataMgr.instance.GetDataById<SysPriceVo>(4606u);
				// The count label uses the diam array of one price record, while the button shows
				// the gold array of the other.
				conNumLab.text = priceVoD.diam[i - 1].ToString();
				btnOk.label.text = priceVo.gold[i - 1].ToString();
				if (i == 1) {
					conNameLab.text = LanguageManager.GetWord("GuildView_200");
					conNumTLab.text = LanguageManager.GetWord("GuildView_300") + priceVoD.diam[i - 1];
				} else if (i == 2) {
					conNameLab.text = LanguageManager.GetWord("GuildView_400");
					conNumTLab.text = LanguageManager.GetWord("GuildView_500") + priceVoD.diam[i - 1];
					iconSpr.spriteName = "icon_bz_1";
				} else {
					conNameLab.text = LanguageManager.GetWord("GuildView_600");
					conNumTLab.text = LanguageManager.GetWord("GuildView_700") + priceVoD.diam[i - 1];
					iconSpr.spriteName = "icon_ls_1";
				}
				prayButtons.Add(btnOk);
				btnOk.onClick = (btnObj) => {
					// The tier number is parsed from the button's parent name, so those names must
					// stay numeric. prayType and btnPray are fields so that ConfirmPray, run later
					// as the confirmation callback, acts on the last clicked tier.
					prayType = byte.Parse(btnObj.transform.parent.gameObject.name);
					btnPray = btnObj.GetComponent<Button>();
					if (prayType == 2) {
						ConfirmMgr.Instance.ShowCommonAlert2(
							string.Format(LanguageManager.GetWord("GuildQifuView_100"), btnPray.label.text),
							"SHENSHOU_QIFU", ConfirmPray, LanguageManager.GetWord("ConfirmView.Ok"), null,
							LanguageManager.GetWord("ConfirmView.Cancel"), null);
					} else {
						ConfirmPray();
					}
				};
			}
			
			btnClose = FindInChild<Button>("info/btn_close");
			btnClose.onClick = (go) => {
				this.CloseView();
			};
		}
		private void ConfirmPray() {
			GuildMode.Instance.Pray(prayType);
			WaitingView.Instance.DelayOpenView(btnPray);
		}
		
		protected override void HandleAfterOpenView() {
			UpdateInfo();
		}
		
		public override void RegisterUpdateHandler() {
			GuildMode.Instance.dataUpdated += UpdateQifuInfoHandle;
		}
		public override void CancelUpdateHandler() {
			GuildMode.Instance.dataUpdated -= UpdateQifuInfoHandle;
		}
		private void UpdateQifuInfoHandle(object sender, int type) {
			if (GuildMode.Instance.UPDATE_QIFU == type) {
				UpdateInfo();
			}
		}
		private void UpdateInfo() {
			for (int i = 0; i < prayButtons.Count; i++) {
				// Every tier button is disabled once prayTimes reaches maxPrayTimes.
				NGUITools.SetButtonEnabled(prayButtons[i], GuildMode.Instance.prayTimes < GuildMode.Instance.maxPrayTimes);
			}
			qifuNone.SetActive(GuildMode.Instance.Pos <= 0);
			qifuReward.SetActive(GuildMode.Instance.Pos > 0);
			// Remaining prayers are the maximum minus those used, e.g. a maximum of 3 with 1 used
			// shows 2 of 3.
			byte tmPray = (byte)(GuildMode.Instance.maxPrayTimes - GuildMode.Instance.prayTimes);
			qifuTip.text = string.Format(LanguageManager.GetWord("GuildView_2100"), tmPray,GuildMode.Instance.maxPrayTimes);
			
			//我的排名
			if (GuildMode.Instance.Pos > 0) {
				qifuNum.text = LanguageManager.GetWord("GuildView_3800") + GuildMode.Instance.Pos + LanguageManager.GetWord("GuildView_3900");
				// Pos is 1-based, so Pos 2 reads rankRewardVos[1].
				SysGuildRankRewardVo rewardVo = rankRewardVos[GuildMode.Instance.Pos - 1];
				// goods is a flat id,count list, and the pair at index i goes to slot i/2. For
				// example, [a,5,b,2] fills slot 0 with 5 of a and slot 1 with 2 of b.
				int[] goods = StringUtils.GetArrayStringToInt(rewardVo.goods);
				for (int i = 0; i < goods.Length; i+= 2) {
					ItemContainer container = qifuRewardItems[i/2];
					container.setGoods((uint)goods[i],0,true);
					container.setItemCount((uint)goods[i+1],true);
					container.updateGoodsSprite();
				}
			}
		}
	}
}
