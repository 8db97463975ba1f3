/*
 * Manages a pop-up grid of feature shortcut buttons on the main screen. Init wires each button to
 * the view it opens and lists them in layout order. HandleAfterOpenView shows a button only when
 * both the level check and the function switch allow it, then places the visible ones in rows of
 * nine. OpenHdOrGnView toggles the grid from outside and installs a global click handler, so a
 * click elsewhere closes it. OpenView and CloseView also swap the visibility of MainTopLeftView's
 * btnBianQiang and the GlobalBuffView, and Update refreshes the red dots once per second.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.module.Contract;
using com.game.module.test;
using com.game.module.PrimordialSpirit;
using Com.Game.Module.Card;
using com.game.module.SoulStar;
using com.game.module.Achievement;
using com.game.module.Alchemy.Medicine;
using com.game.module.Ruin;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.BossBook;
using Assets.Scripts.com.game.module.Weapon;
using com.game.module.FightAwake;
using com.game.module.GuardSprite;
using com.game.module.Forge;

namespace com.game.module.main
{
	public class MainTopGongNengView : BaseView<MainTopGongNengView>
	{
		#region 组件声明

		/// <summary>
		/// Order here is the layout order: the nth visible button takes the nth grid slot.
		/// </summary>
		private List<Button> list_allBtn = new List<Button>();

		public Button btn_bossTj;
		public Button btn_qiyue;
		public Button btn_medicine;
		public Button btn_achievement;
		public Button btnWeapon;
		public Button btnSoul;
		public Button btnCard;
        public Button btnForge;
        public Button btn_Sprite;
        public Button btn_MagicLoop;
        public Button btn_FightAwake;
        public Button btn_Ruin;

		private UISprite hhhd_bossBook;
		private UISprite hhhd_qiyue;
		private UISprite hhhd_medicine;
		private UISprite hhhd_achievement;
		private UISprite hhhd_weapon;
		private UISprite hhhd_soul;
		private UISprite hhhd_card;
		private UISprite hhhd_FightAwake;

		#endregion

		private float nextShowTipsTime = 0;

		protected override void Init()
		{
			btn_bossTj = FindInChild<Button>("grid/btn_bosstj");
			btn_qiyue = FindInChild<Button>("grid/btn_qiyue");
			btn_medicine = FindInChild<Button>("grid/btn_medicine");
			btn_achievement = FindInChild<Button>("grid/btn_achievement");
			btnWeapon = FindInChild<Button>("grid/btn_Weapon");
			btnSoul = FindInChild<Button>("grid/btnSoul");
			btnCard = FindInChild<Button>("grid/btnCard");
            btnForge = FindInChild<Button>("grid/btn_forge");
            btn_Sprite = FindInChild<Button>("grid/btn_sprite");
            btn_MagicLoop = FindInChild<Button>("grid/btnMagicLoop");
            btn_FightAwake = FindInChild<Button>("grid/btnFightAwake");
            btn_Ruin = FindInChild<Button>("grid/btn_ruin");

			btn_bossTj.onClick = bosstjIconOnClick;
			btn_qiyue.onClick = qiYueIconOnClick;
			btn_medicine.onClick = medicineOnClick;
			btn_achievement.onClick = achievementOnClick;
			btnWeapon.onClick = WeaponOnClick;
			btnSoul.onClick = SoulStarOnClick;
			btnCard.onClick = CardOnClick;
            btnForge.onClick = forgeOnClick;
            // These four buttons use inline handlers. MagicLoop goes through the UI guide id, like
            // Soul, Card and Weapon below.
            btn_Sprite.onClick = (GameObject o) => { Singleton<GuardSpriteNewView>.Instance.OpenView(); };
            btn_MagicLoop.onClick = (GameObject o) => { UIGuideConst.openByUIGuideID((int)CfgUnLockConst.MagicLoop); };
            btn_FightAwake.onClick = (GameObject o) => { Singleton<FightAwakeView>.Instance.OpenView(); };
            btn_Ruin.onClick = (GameObject o) => { Singleton<RuinView>.Instance.OpenView(); };

			// Every red dot starts hidden. Update shows it later from each module's ShowTips flag.
			hhhd_bossBook = FindInChild<UISprite>("grid/btn_bosstj/hhhd");
			NGUITools.SetActive(hhhd_bossBook, false);
			hhhd_qiyue = FindInChild<UISprite>("grid/btn_qiyue/hhhd");
			NGUITools.SetActive(hhhd_qiyue, false);
			hhhd_medicine = FindInChild<UISprite>("grid/btn_medicine/hhhd");
			NGUITools.SetActive(hhhd_medicine, false);
			hhhd_achievement = FindInChild<UISprite>("grid/btn_achievement/hhhd");
			NGUITools.SetActive(hhhd_achievement, false);
			hhhd_weapon = FindInChild<UISprite>("grid/btn_Weapon/hhhd");
			NGUITools.SetActive(hhhd_weapon, false);
			hhhd_soul = FindInChild<UISprite>("grid/btnSoul/hhhd");
			NGUITools.SetActive(hhhd_soul, false);
			hhhd_card = FindInChild<UISprite>("grid/btnCard/hhhd");
			NGUITools.SetActive(hhhd_card, false);
			hhhd_FightAwake = FindInChild<UISprite>("grid/btnFightAwake/hhhd");
			NGUITools.SetActive(hhhd_FightAwake, false);

			list_allBtn.Add(btn_bossTj);
			list_allBtn.Add(btn_qiyue);
			list_allBtn.Add(btn_medicine);
			list_allBtn.Add(btn_achievement);
			list_allBtn.Add(btnWeapon);
			list_allBtn.Add(btnSoul);
			list_allBtn.Add(btnCard);
            list_allBtn.Add(btnForge);
            list_allBtn.Add(btn_Sprite);
            list_allBtn.Add(btn_MagicLoop);
            list_allBtn.Add(btn_FightAwake);
            list_allBtn.Add(btn_Ruin);
        }
    
        private void forgeOnClick(GameObject go)
        {
            Singleton<ForgeView>.Instance.OpenView();
        }

		private void SoulStarOnClick(GameObject go)
		{
			UIGuideConst.openByUIGuideID((int)CfgUnLockConst.SOUL);
		}

		private void CardOnClick(GameObject go)
		{
			UIGuideConst.openByUIGuideID((int)CfgUnLockConst.CARD);
		}

		private void WeaponOnClick(GameObject go)
		{
			UIGuideConst.openByUIGuideID((int)CfgUnLockConst.MonsterSoul);
		}

		protected override void HandleAfterOpenView()
		{
			// Activates the view object here because HandleBeforeCloseView deactivates it.
			gameObject.SetActive(true);
			// Both the unlock check and the function switch must pass, or the button is hidden and
			// skipped by the layout below.
			btn_bossTj.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.BossBook, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.BossBook));
			btn_qiyue.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.Constract, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.Constract));
			btn_medicine.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.Medicine, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.Medicine));
			btn_achievement.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.Achievement, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.Achievement));
			btnWeapon.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.MonsterSoul, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.MonsterSoul));
			btnSoul.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.SOUL, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.SOUL));
			btnCard.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.CARD, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.CARD));
            btnForge.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.SoulFire_Forge, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.SoulFire_Forge));
            btn_Sprite.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.GuaDSprite, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.GuaDSprite));
            btn_MagicLoop.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.MagicLoop, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.MagicLoop));
            btn_FightAwake.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.FightAwake, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.FightAwake));
            btn_Ruin.SetActive(OpenLevelLimitManager.CheckOpenState((int)CfgUnLockConst.Ruin, false) && GameConfig.isFuncOpen((uint)CfgUnLockConst.Ruin));

			//动态计算位置
			float posX = 0;
			float posY = 0;
			int showIndex = 0;

			for (int i = 0; i < list_allBtn.Count; i++)
			{
				Button vBtn = list_allBtn[i];
				// Hidden buttons take no slot, so visible ones close up with no gaps.
				if (!vBtn.gameObject.activeSelf) continue;
				// Nine per row, 75 apart, rows 65 apart going down. showIndex 0 lands at (-300,
				// 15), and showIndex 10 at row 1, column 1, which is (-225, -50).
				posY = (showIndex/9) * -65 + 15;
				posX = (showIndex % 9) * 75 - 300;

				showIndex++;

				vBtn.transform.localPosition = new Vector3(posX, posY, 0);
			}

			// The layout is still computed, but on a party map the whole grid is hidden right
			// after opening.
			if (MapParser.Instance.IsPartyMap)
			{
				gameObject.SetActive(false);
			}
		}

		protected override void HandleBeforeCloseView()
		{
            gameObject.SetActive(false);
		}
    
		private void bosstjIconOnClick(GameObject go)
		{
			Singleton<BossBookView>.Instance.OpenView();
		}

		private void renWuIconOnClick(GameObject go)
		{
			Singleton<RoleView>.Instance.OpenView();
		}

		private void qiYueIconOnClick(GameObject go)
		{
			Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Contract);
		}

		private void medicineOnClick(GameObject go)
		{
			Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.Medicine);
		}

		private void achievementOnClick(GameObject go)
		{
			Singleton<AchievementView>.Instance.OpenView();
		}

		private void setBtnStatus(bool state)
		{
			for (int i = 0; i < list_allBtn.Count; i++)
			{
				list_allBtn[i].SetActive(state);
			}
		}

		/// <summary>
		/// isHideAll closes the grid and tells MainTopRightView to hide its icons, skipping the
		/// toggle and the refresh at the end.
		/// </summary>
		public void OpenHdOrGnView(bool isHideAll = false)
		{
			if (isHideAll)
			{
				Singleton<MainTopGongNengView>.Instance.CloseView();
				Singleton<MainTopRightView>.Instance.HideIcons(true, true);
				return;
			}

			// Acts as a toggle. Opening also shows MainTopRightView's mask and installs
			// GlobalClickHandler, so the next UI click anywhere is routed here.
			if (IsOpened)
			{
				Singleton<MainTopGongNengView>.Instance.CloseView();
			}
			else
			{
				Singleton<MainTopGongNengView>.Instance.OpenView();

				Singleton<MainTopRightView>.Instance.mask.SetActive(true);
				UICamera.SetUIGlobalClickHandler(GlobalClickHandler);
			}

			// Runs after both open and close so MainTopRightView's button states follow the grid.
			Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(true);
		}

		private void GlobalClickHandler(GameObject obj)
		{
			// A click on one of the grid's own buttons leaves the grid open. The handler is set
			// again through a zero-delay timer instead of directly inside the callback.
			if (list_allBtn.Contains(obj.GetComponent<Button>()))
			{
				vp_Timer.In(0, () => { UICamera.SetUIGlobalClickHandler(GlobalClickHandler); });
				return;
			}

			// Any other click hides the mask. A click on the head button stops there, without
			// toggling the grid.
			Singleton<MainTopRightView>.Instance.mask.SetActive(false);

			if (obj == Singleton<MainTopLeftView>.Instance.btn_head.gameObject)
			{
				return;
			}

			// The grid is open at this point, so the toggle closes it.
			OpenHdOrGnView(false);
		}

		/// <summary>
		/// btnBianQiang and GlobalBuffView are hidden while the grid is open. CloseView restores
		/// both, each only after its null check passes.
		/// </summary>
		public override void OpenView()
		{
			base.OpenView();

			if (Singleton<MainTopLeftView>.Instance.btnBianQiang != null)
			{
				Singleton<MainTopLeftView>.Instance.btnBianQiang.SetActive(false);
			}

			if (Singleton<GlobalBuffView>.Instance.gameObject != null)
			{
				Singleton<GlobalBuffView>.Instance.CloseView();
			}
		}

		public override void CloseView()
		{
			base.CloseView();
			if (Singleton<MainTopLeftView>.Instance.btnBianQiang != null)
			{
				Singleton<MainTopLeftView>.Instance.btnBianQiang.SetActive(true);
			}

			if (Singleton<GlobalBuffView>.Instance.gameObject != null)
			{
				Singleton<GlobalBuffView>.Instance.OpenView();
			}
		}

		/// <summary>
		/// Unlike OpenHdOrGnView, this sets neither the mask nor the global click handler.
		/// </summary>
		public void ShowView(bool bOpen)
		{
			if (bOpen)
			{
				OpenView();
			}
			else
			{
				CloseView();
			}

			Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(true);
		}

		public override void Update()
		{
			if (Time.time > nextShowTipsTime)
			{
				nextShowTipsTime = Time.time + 1f;

				// Some dots also require the function switch, while qiyue, medicine and
				// achievement depend only on their module's ShowTips.
				NGUITools.SetActive(hhhd_bossBook, Singleton<BossBookMode>.Instance.ShowTips && GameConfig.isFuncOpen((uint)CfgUnLockConst.BossBook));
				NGUITools.SetActive(hhhd_qiyue, Singleton<ContractMode>.Instance.ShowTips);
				NGUITools.SetActive(hhhd_medicine, Singleton<MedicineMode>.Instance.ShowTips);
				NGUITools.SetActive(hhhd_achievement, Singleton<AchievementMode>.Instance.ShowTips);
				NGUITools.SetActive(hhhd_weapon, Singleton<WeaponModel>.Instance.ShowTips && GameConfig.isFuncOpen((uint)CfgUnLockConst.MonsterSoul));
				NGUITools.SetActive(hhhd_soul, Singleton<SoulStarMode>.Instance.ShowTips && GameConfig.isFuncOpen((uint)CfgUnLockConst.SOUL));
				NGUITools.SetActive(hhhd_card, Singleton<CardMode>.Instance.ShowTips && GameConfig.isFuncOpen((uint)CfgUnLockConst.CARD));
			}
		}
    }
}
