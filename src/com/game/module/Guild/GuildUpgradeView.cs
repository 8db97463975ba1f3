/*
 * Shows the guild level-up dialog: the current level, the gold and guild fund the next upgrade
 * costs, and an upgrade button. The numbers come from GuildMode's entry for the player's own guild
 * together with the SysGuildLevelVo row for its level. They are drawn when the dialog opens and
 * again whenever GuildMode reports UPDATE_GUILD_INFO, which is the refresh that follows a level-up
 * request.
 */
using System;
using com.game.data;
using com.game.manager;
using com.net;
using Proto;
using UnityEngine;
using com.game.utils;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using Com.Game.Module.Manager;

namespace Com.Game.Module.Guild
{
	public class GuildUpgradeView : BaseView<GuildUpgradeView>
	{
		private UILabel labLevel;
		private UILabel labGold;
		private UILabel labFund;
		private Button btnUpgrade;
		private Button btnClose;

		public override string url
		{
			get
			{
				return "UI/Guild/GuildUpgrade.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override ShowTweenType isShowTween
		{
			get
			{
				return ShowTweenType.SCALE;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			labLevel = FindInChild<UILabel>("tanchuang1/level/value");
			labGold = FindInChild<UILabel>("tanchuang1/gold/value");
			labFund = FindInChild<UILabel>("tanchuang1/fund/value");
			btnUpgrade = FindInChild<Button>("tanchuang1/btn_queding");
			btnClose = FindInChild<Button>("tanchuang1/btn_close");
			btnClose.onClick = (GameObject go) =>
			{
				CloseView();
			};
			btnUpgrade.onClick = UpgradeOnClick;
		}

		protected override void HandleAfterOpenView()
		{
			UpdateInfo();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateLevelUpHandle;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateLevelUpHandle;
		}

		private void UpdateLevelUpHandle(System.Object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
			{
				UpdateInfo();
			}
		}

		/// <summary>
		/// Returns without drawing while GuildMode has no entry for the player's guild.
		/// </summary>
		private void UpdateInfo()
		{
			GuildBasicInfoMsg_31_6 m = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
			if (m == null)
			{
				return;
			}
			labLevel.text = m.info.lvl.ToString();

			SysGuildLevelVo vo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(m.info.lvl);
			labGold.text = vo.need_gold.ToString();
			labFund.text = m.other.fund + "/" + vo.need_fund;
			// The button is enabled only for the president with enough of both gold and fund. With
			// fund 800 against a need of 1000, it shows "800/1000" in red and stays disabled.
			if (Singleton<GuildMode>.Instance.CheckPresident() && MeVo.instance.gold >= (ulong)vo.need_gold && m.other.fund >= vo.need_fund)
			{
				btnUpgrade.isEnabled = true;
			}
			else
			{
				btnUpgrade.isEnabled = false;
			}
			labGold.color = MeVo.instance.gold >= (ulong)vo.need_gold ? Color.white : Color.red;
			labFund.color = m.other.fund >= vo.need_fund ? Color.white : Color.red;
		}

		/// <summary>
		/// The waiting view blocks further clicks until GuildMode answers the level-up request.
		/// </summary>
		private void UpgradeOnClick(GameObject go)
		{
			Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
			Singleton<GuildMode>.Instance.GuildLevelUp();
		}
	}

}
