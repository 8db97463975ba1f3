/*
 * Acts as the main guild window and hosts four tab sub-views (info, members, benefits,
 * activities). Each sub-view singleton is bound to a child node of this panel. Every tab toggle's
 * onChange goes to TabViewOnClick, which opens or closes the matching sub-view. On opening, the
 * window selects the tab given by toggleIndex, requests the guild data the tabs draw from, and
 * shows the waiting view. A once-per-second poll in Update drives the pending-application dot on
 * the members tab.
 */
using com.game.consts;
using com.game.manager;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Trump;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.game.vo;
using com.net;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
	public class GuildView : BaseView<GuildView>
	{
		#region
		public Button btnClose;

		private UIToggle togInfo;
		private UIToggle togMember;
		private UIToggle togBenefit;
		private UIToggle togActivity;

		/// <summary>
		/// Dot on the members tab; it starts hidden and Update syncs it to GuildMode.ShowApplyTips.
		/// </summary>
		private UISprite hhhd_GuildApply;
		#endregion

		#region 业务参数
		public enum ToggleIndex
		{
			IndexInfo = 1,
			IndexMember = 2,
			IndexBenefit = 3,
			IndexActivity = 4,
		}
		/// <summary>
		/// Read in HandleAfterOpenView, so a value assigned before OpenView decides which tab opens
		/// first.
		/// </summary>
		public ToggleIndex toggleIndex = ToggleIndex.IndexInfo;
		/// <summary>
		/// Time.time after which Update next polls; starting at zero makes the first poll happen on
		/// the first frame.
		/// </summary>
		private float nextShowTipsTime = 0;

		#endregion

		public override string url
		{
			get
			{
				return "UI/Guild/GuildNewView.assetbundle";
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
		public override int panelID
		{
			get
			{
				return 7;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override void Destroy()
		{

		}

		protected override void Init()
		{
			btnClose = FindInChild<Button>("btn_close");
			togInfo = FindInChild<UIToggle>("function/ckb_info");
			togMember = FindInChild<UIToggle>("function/ckb_member");
			togBenefit = FindInChild<UIToggle>("function/ckb_benefit");
			togActivity = FindInChild<UIToggle>("function/ckb_activity");

			hhhd_GuildApply = FindInChild<UISprite>("function/ckb_member/hhhd");
			NGUITools.SetActive(hhhd_GuildApply, false);

			// The sub-views do not load assets of their own here; they are given child nodes of
			// this panel, so they live and die with it.
			Singleton<GuildInfoView>.Instance.gameObject = FindChild("info");
			Singleton<GuildMemberView>.Instance.gameObject = FindChild("member");
			Singleton<GuildBenefitView>.Instance.gameObject = FindChild("benefit");
			Singleton<GuildActivityView>.Instance.gameObject = FindChild("activity");

			// The rule view sits on the "menu" node and starts closed.
			Singleton<GuildRuleView>.Instance.gameObject = FindChild("menu");
			Singleton<GuildRuleView>.Instance.CloseView();

			btnClose.onClick = CloseOnClick;
			EventDelegate.Add(togInfo.onChange, TabViewOnClick);
			EventDelegate.Add(togMember.onChange, TabViewOnClick);
			EventDelegate.Add(togBenefit.onChange, TabViewOnClick);
			EventDelegate.Add(togActivity.onChange, TabViewOnClick);
		}

		/// <summary>
		/// Closes the four tab sub-views along with the main window.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			Singleton<GuildInfoView>.Instance.CloseView();
			Singleton<GuildMemberView>.Instance.CloseView();
			Singleton<GuildBenefitView>.Instance.CloseView();
			Singleton<GuildActivityView>.Instance.CloseView();
		}

		private void CloseAllSubView()
		{
			Singleton<GuildInfoView>.Instance.CloseView();
			Singleton<GuildMemberView>.Instance.CloseView();
		}

		/// <summary>
		/// Polls at most once per second instead of every frame; the dot follows
		/// GuildMode.ShowApplyTips with up to a second of delay.
		/// </summary>
		public override void Update()
		{
			if (Time.time > nextShowTipsTime)
			{
				nextShowTipsTime = Time.time + 1f;
				NGUITools.SetActive(hhhd_GuildApply, Singleton<GuildMode>.Instance.ShowApplyTips);
			}
		}

		/// <summary>
		/// NGUI fires onChange both for the toggle being switched off and for the one switched on,
		/// so a tab change closes the old sub-view and opens the new one. UIToggle.current
		/// identifies which toggle fired.
		/// </summary>
		void TabViewOnClick()
		{
			UIToggle toggle = UIToggle.current;
			if (UIToggle.current.Equals(togInfo))
			{
				if (!toggle.value)
				{
					Singleton<GuildInfoView>.Instance.CloseView();
				}
				else
				{
					Singleton<GuildInfoView>.Instance.OpenView();
				}
			}
			else if (UIToggle.current.Equals(togMember))
			{
				if (!toggle.value)
				{
					Singleton<GuildMemberView>.Instance.CloseView();
				}
				else
				{
					Singleton<GuildMemberView>.Instance.OpenView();
				}
			}
			else if (UIToggle.current.Equals(togBenefit))
			{
				if (!toggle.value)
				{
					Singleton<GuildBenefitView>.Instance.CloseView();
				}
				else
				{
					Singleton<GuildBenefitView>.Instance.OpenView();
				}
			}
			else if (UIToggle.current.Equals(togActivity))
			{
				if (!toggle.value)
				{
					Singleton<GuildActivityView>.Instance.CloseView();
				}
				else
				{
					Singleton<GuildActivityView>.Instance.OpenView();
				}
			}
		}

		void CloseOnClick(GameObject go)
		{
			CloseView();
		}

		public override void OpenView()
		{
			base.OpenView();
			// The local flag makes this branch run only on the first opening ever, and then it
			// asks GuildMode to re-check its tips.
			if(!LocalVarManager.GetBool("Guild_View_Has_Open"))
			{
				LocalVarManager.SetBool("Guild_View_Has_Open",true);
				Singleton<GuildMode>.Instance.NeedReCheckTips = true;
			}
		}

		protected override void HandleAfterOpenView()
		{
			// Setting value to true raises onChange, so TabViewOnClick opens the chosen sub-view.
			if (toggleIndex == ToggleIndex.IndexInfo)
			{
				togInfo.startsActive = true;
				togInfo.value = true;
			}
			else if (toggleIndex == ToggleIndex.IndexMember)
			{
				togMember.startsActive = true;
				togMember.value = true;
			}
			else if (toggleIndex == ToggleIndex.IndexBenefit)
			{
				togBenefit.startsActive = true;
				togBenefit.value = true;
			}
			else if (toggleIndex == ToggleIndex.IndexActivity)
			{
				togActivity.startsActive = true;
				togActivity.value = true;
			}

			Singleton<GuildMode>.Instance.RequestPrayInfo();
			Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);
			Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, true);
			Singleton<GuildMode>.Instance.GetLuckDiceInfo();
			Singleton<GuildMode>.Instance.GetGuildGiftInfo();
			Singleton<GuildMode>.Instance.GetHiringInfo();

			// Clears cached lists so the tabs do not show stale data from an earlier opening while
			// the new requests are in flight.
			Singleton<GuildMode>.Instance.VerifyList = null;
			Singleton<GuildMode>.Instance.ClearMemberList(1);
			Singleton<GuildMode>.Instance.DepotItems = null;

			// The application list is requested only when CheckPermission passes.
			if (Singleton<GuildMode>.Instance.CheckPermission())
			{
				Singleton<GuildMode>.Instance.VerifyGuildList();
			}
			Singleton<WaitingView>.Instance.OpenView();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateGuildIdChangedHandle;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateGuildIdChangedHandle;
		}

		/// <summary>
		/// Closes the window when the player's guild id becomes zero, since every tab depends on
		/// membership.
		/// </summary>
		private void UpdateGuildIdChangedHandle(System.Object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_GUILD_ID_CHANGED == type)
			{
				if (MeVo.instance.guildId == 0)
				{
					CloseView();
				}
			}
		}
	}
}
