/*
 * Shows one layer of a layered challenge: the defender's 3D model and health, four pet slots, the
 * first killer, the buff, pass and challenge counts, and the rewards for this layer and the next.
 * Opening the view requests info from ShenMoDianControl and passes any stored result rewards to
 * the new-items alert. ShenMoDianMode then raises code 1001 to redraw everything, or 1002 to
 * refresh only the challenge count. Arrow buttons request neighbouring layers, and the challenge
 * button appears only on the player's current layer, where it switches scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.module.test;
using com.game.module.map;
using com.game.module.login.rolecreate;
using com.game.vo;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using Proto;
using PCustomDataType;

namespace com.game.module.ShenMoDian
{
	public class ShenMoDianView : BaseView<ShenMoDianView>
	{
		public UILabel lab_attk_name;
		public UILabel lab_defName;
		public ItemAsynCreater curr_reward;
		public UILabel lab_passCount;
		public Button btn_pk;
		public ItemAsynCreater next_reward;
		public GameObject modelContianer;
		public UISlider bar_hp;
		public UILabel lab_floor;
		public Button btn_close;
		public Button btn_addNum;

		public UILabel lab_hurtAdd;
		public UILabel lab_firstKill;
		public UILabel lab_challengeNum;
		public UISprite sp_head;
		/// <summary>
		/// Alternative level displays for the first killer, filled by RoleRebornControl.setLvView;
		/// both are hidden when the layer has no first killer.
		/// </summary>
		GameObject reborn;
		GameObject noReborn;
		GameObject killed;

		Button btn_left;
		Button btn_right;

		/// <summary>
		/// The current defender model. It is disposed before a new one is created and again in
		/// Clear, so at most one exists.
		/// </summary>
		private RoleDisplay role;
		private SpinWithMouse spin;

		private SysChallengeGodReward rewardVO;

		/// <summary>
		/// Four pet slots, filled in Init in the order group1/item1, group1/item2, group2/item1,
		/// group2/item2, and indexed by LingBaoGroupMode.GetGroupIndex.
		/// </summary>
		public List<GameObject> petList = new List<GameObject>();

		/// <summary>
		/// True when the shown layer is below curLayer. Pet HP bars are then hidden and the killed
		/// marker is shown.
		/// </summary>
		private bool isPass;

		public override string url
		{
			get
			{
				return "UI/ShenMoDian/ShenMoDianView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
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

		public override int panelID
		{
			get
			{
				return 121;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("rule").onPress = (GameObject go, bool state) =>
			{
				com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
			};

			this.lab_attk_name = FindInChild<UILabel>("lab_attk_name");
			this.lab_defName = FindInChild<UILabel>("lab_defName");
			// Each reward area gets an ItemAsynCreater whose itemTemplete is its own item child.
			// InitReward reuses that creater's itemList and calls Add when more rows are needed.
			this.curr_reward = FindChild("curr_reward").AddMissingComponent<ItemAsynCreater>();
			curr_reward.itemTemplete = FindChild("curr_reward/item");
			this.lab_passCount = FindInChild<UILabel>("lab_passCount");
			this.btn_pk = FindInChild<Button>("btn_ok");
			this.next_reward = FindChild("next_reward").AddMissingComponent<ItemAsynCreater>();
			next_reward.itemTemplete = FindChild("next_reward/item");
			this.modelContianer = FindChild("modelContianer");
			// The container must already carry SpinWithMouse; OnModelLoadComplete points it at the
			// loaded model.
			this.spin = modelContianer.GetComponent<SpinWithMouse>();
			this.bar_hp = FindInChild<UISlider>("bar_hp");
			this.lab_floor = FindInChild<UILabel>("lab_floor");
			this.btn_close = FindInChild<Button>("btn_close");
			this.reborn = FindChild("reborn");
			this.noReborn = FindChild("noReborn");
			this.btn_addNum = FindInChild<Button>("btn_addNum");

			this.lab_hurtAdd = FindInChild<UILabel>("lab_hurtAdd");
			this.lab_firstKill = FindInChild<UILabel>("lab_firstKill");
			this.lab_challengeNum = FindInChild<UILabel>("lab_challengeNum");
			this.sp_head = FindInChild<UISprite>("sp_head");
			this.killed = FindChild("killed");

			this.btn_left = FindInChild<Button>("arrowBtn/left");
			this.btn_right = FindInChild<Button>("arrowBtn/right");

			petList.Add(FindChild("pet/group1/item1"));
			petList.Add(FindChild("pet/group1/item2"));
			petList.Add(FindChild("pet/group2/item1"));
			petList.Add(FindChild("pet/group2/item2"));

			// Each slot's trump child gets its TrumpContainer here, because SetPetInfo and
			// CreatePetList fetch it only with GetComponent.
			for (int i = 0; i < petList.Count; i++)
			{
				NGUITools.FindChild(petList[i], "trump").AddMissingComponent<TrumpContainer>().initContainer();
			}

			btn_close.onClick = (go) =>
			{
				CloseView();
			};
			btn_pk.onClick = onChallenge;
			btn_addNum.onClick = OnAddNumClick;
			btn_left.onClick = onBtnLeftClick;
			btn_right.onClick = onBtnRightClick;
			sp_head.GetComponent<UIWidgetContainer>().onClick = OnShowKillerInfo;
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<ShenMoDianControl>.Instance.ReqInfo();

			// 奖励飘窗
			ChallengeGodResultMsg_64_2 result = Singleton<ShenMoDianMode>.Instance.ResultMsg;
			// Rewards stored from the last challenge result are queued one by one and then
			// finished with addComplete. The stored result is cleared afterwards, so reopening the
			// view does not show them again.
			if (result != null)
			{
				if (result.reward.Count > 0)
				{
					foreach (PKeyValue item in result.reward)
					{
						Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(item.key, item.val);
					}
					Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
				}
			}
			// 重置为null
			Singleton<ShenMoDianMode>.Instance.ResultMsg = null;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<ShenMoDianMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<ShenMoDianMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			// Code 1001 redraws the whole layer and the arrows; code 1002 refreshes only the
			// challenge count.
			if (code == 1001)
			{
				SetInfo();
				UpdateArrowBtn();
			}
			else if (code == 1002)
			{
				UpdateBuyNum();
			}
		}

		void OnShowKillerInfo(GameObject go)
		{
			ChallengeGodInfoMsg_64_1 infoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
			if (infoMsg != null)
			{
				// Opens the first killer's profile and closes this view, unless the killer is the
				// player.
				if (infoMsg.firstKiller.Count > 0)
				{
					if (infoMsg.firstKiller[0].id == MeVo.instance.Id) return;
					Singleton<OtherInfoView>.Instance.OpenView(infoMsg.firstKiller[0].id);
					CloseView();
				}
			}
		}

		void onBtnLeftClick(GameObject go)
		{
			ChallengeGodInfoMsg_64_1 infoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
			if (infoMsg != null)
			{
				// Requests the layer below the one shown; UpdateArrowBtn hides this arrow on layer
				// 1.
				Singleton<ShenMoDianControl>.Instance.ReqInfo(infoMsg.layer - 1);
			}
		}

		void onBtnRightClick(GameObject go)
		{
			ChallengeGodInfoMsg_64_1 infoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
			if (infoMsg != null)
			{
				// Requests the next layer; UpdateArrowBtn hides this arrow from layer 50 up.
				Singleton<ShenMoDianControl>.Instance.ReqInfo(infoMsg.layer + 1);
			}
		}

		void UpdateArrowBtn()
		{
			ChallengeGodInfoMsg_64_1 infoMsg = Singleton<ShenMoDianMode>.Instance.infoMsg;
			if (infoMsg != null)
			{
				// The arrows allow browsing layers 1 to 50. For example, on layer 50 only the left
				// arrow shows, and on layer 1 only the right one.
				btn_left.SetActive(infoMsg.layer > 1);
				btn_right.SetActive(infoMsg.layer < 50);
			}
		}

		private void SetInfo()
		{
			ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
			// buffAdd is divided by 100 before the percent sign, so 250 shows as 2.5%.
			lab_hurtAdd.text = LanguageManager.GetWord("ShenMoDianView_100") + ColorConst.GreenText(info.buffAdd / 100f + "%");
			lab_passCount.text = LanguageManager.GetWord("ShenMoDianView_200") + ColorConst.GreenText(info.passNum.ToString());
			lab_floor.text = LanguageManager.GetWord("ShenMoDianView_300") + info.layer + LanguageManager.GetWord("ShenMoDianView_400");
			// Layers below curLayer count as passed. The challenge button appears only when the
			// shown layer equals curLayer.
			isPass = info.layer < info.curLayer;
			btn_pk.SetActive(info.layer == info.curLayer);
			killed.SetActive(isPass);
			UpdateBuyNum();

			if (info.defendRole.Count > 0)
			{
				PChallengeGodRole role = info.defendRole[0];
				string roleName = role.robot.name;
				// A defender without a name gets one generated from its sex and userid. The label
				// text is the serverId in brackets followed by the name.
				if (string.IsNullOrEmpty(roleName))
				{
					roleName = Singleton<RoleRandomNameMode>.Instance.getRandomName(role.robot.sex, role.robot.userid);
				}
				lab_defName.text = string.Format("[{0}]{1}", role.serverId, roleName);
				// The HP bar shows only for the current or a later layer. Its value is hpCur /
				// hpFull; for example, 300 of 1200 gives 0.25.
				bar_hp.SetActive(info.layer >= info.curLayer);
				this.bar_hp.value = (float)role.robot.attr.hpCur / role.robot.attr.hpFull;

				CreatePetList(role.robot.trumpList);

				// The old model is disposed first, so switching layers does not stack models.
				if (this.role != null)
				{
					this.role.Dispose();
					this.role = null;
				}
				this.role = new RoleDisplay();
				this.role.CreateRole(role.robot.job, role.robot.weapon, role.robot.weaponStar, role.robot.fashion, 0, role.robot.wing
				                     , 0, OnModelLoadComplete, 1);

				btn_pk.isEnabled = true;
			}
			else
			{
				// With no defender, the name label shows a fallback word, the HP bar hides and the
				// challenge button is disabled.
				bar_hp.SetActive(false);
				lab_defName.text = LanguageManager.GetWord("ShenMoDianView_500");
				btn_pk.isEnabled = false;
			}

			if (info.firstKiller.Count > 0)
			{
				PFirstKiller k = info.firstKiller[0];
				this.lab_attk_name.text = k.name;
				Singleton<com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(k.lvl, this.reborn
				                                                                , this.noReborn, "[4e321e]");
				NGUITools.SetActive(sp_head, true);
				sp_head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				sp_head.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(k.job);
			}
			else 
			{
				// With no first killer, the head and both level displays are hidden and the name
				// label shows a fallback word.
				NGUITools.SetActive(sp_head, false);
				reborn.SetActive(false);
				noReborn.SetActive(false);
				lab_attk_name.text = LanguageManager.GetWord("ShenMoDianView_600");
			}

			// Rewards are drawn for the shown layer, not for curLayer.
			InitReward(info.layer);
		}

		void UpdateBuyNum()
		{
			ChallengeGodInfoMsg_64_1 info = Singleton<ShenMoDianMode>.Instance.infoMsg;
			// Shows remaining attempts over the maximum: countMax 5 and count 2 gives 3/5. The add
			// button is offered while countMax is below 10.
			lab_challengeNum.text = LanguageManager.GetWord("ShenMoDianView_700") + (info.countMax - info.count) + "/" + info.countMax;
			btn_addNum.SetActive(info.countMax < 10);
		}

		private void onChallenge(GameObject go)
		{
			Singleton<ExperienceView>.Instance.CloseView();
			Singleton<MapMode>.Instance.changeScene(62000u, false);
		}

		private void OnAddNumClick(GameObject go)
		{
			if (Singleton<ShenMoDianMode>.Instance.infoMsg == null) return;
			// Buying extra attempts is refused with a message when there is no reward row for
			// curLayer + 1 and the shown layer is below curLayer. Otherwise ShenMoDianMode.BuyNum
			// handles the purchase.
			if (BaseDataMgr.instance.GetDataById<SysChallengeGodReward>(Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer + 1) == null
			    && Singleton<ShenMoDianMode>.Instance.infoMsg.layer < Singleton<ShenMoDianMode>.Instance.infoMsg.curLayer)
			{
				MessageManager.ShowError(LanguageManager.GetWord("ShenMoDianView_800"));
				return;
			}
			Singleton<ShenMoDianMode>.Instance.BuyNum();
		}

		private void CreatePetList(List<PTrumpSetInfo> trumps)
		{
			// Each trump is placed in the slot given by its group and set, and that slot is
			// remembered. groupIndex values of 4 or more are ignored.
			List<int> posList = new List<int>();
			for (int i = 0; i < trumps.Count; i++)
			{
				PTrumpSetInfo info = trumps[i];
				int groupIndex = LingBaoGroupMode.GetGroupIndex(info.group, info.set);
				if (petList.Count > groupIndex)
				{
					posList.Add(groupIndex);
					SetPetInfo(petList[groupIndex], info);
				}
			}

			// Any slot from 0 to 3 that received no trump has its icon and frame hidden and its
			// tips cleared, so data from a previous layer does not remain.
			List<int> defaultList = new List<int> { 0, 1, 2, 3 };
			for (int i = 0; i < defaultList.Count; i++)
			{
				if (!posList.Contains(defaultList[i]))
				{
					NGUITools.FindChild(petList[defaultList[i]], "trump/icon").SetActive(false);
					NGUITools.FindChild(petList[defaultList[i]], "trump/pzk").SetActive(false);
					NGUITools.FindChild(petList[defaultList[i]], "trump").GetComponent<TrumpContainer>().setTipsData(null);
				}
			}
		}

		void SetPetInfo(GameObject item, PTrumpSetInfo trump)
		{
			TrumpContainer tc = NGUITools.FindChild(item, "trump").GetComponent<TrumpContainer>();
			NGUITools.FindChild(item, "trump/icon").SetActive(true);
			NGUITools.FindChild(item, "trump/pzk").SetActive(true);

			TrumpVo vo = null;
			// Builds one TrumpVo from the server's pet info and attributes, and uses it for both
			// the icon and the tips.
			vo = TrumpLogic.GeneralActiveTrumpVo(trump.petInfo, trump.petAttr, 0, true);
			tc.setTrumpVO(vo);
			tc.setTipsData(vo);

			UISlider sld_hp = NGUITools.FindInChild<UISlider>(item, "sld_hp");
			// The HP ratio is the trump's hp over the built vo's Hp, so 50 of 200 gives 0.25. The
			// bar is hidden on passed layers.
			sld_hp.value = (float)trump.hp / vo.Hp;
			sld_hp.SetActive(!isPass);
		}

		private void InitReward(int layer)
		{
			// Reward rows are looked up by layer. If the layer has no row, the method returns
			// early and both reward areas keep what they showed before.
			this.rewardVO = BaseDataMgr.instance.GetDataById<SysChallengeGodReward>((uint)layer);
			if (rewardVO == null)
			{
				return;
			}
			// The next reward is the row with id + 1; when that row is missing, the next area
			// stays hidden.
			SysChallengeGodReward nextVO = BaseDataMgr.instance.GetDataById<SysChallengeGodReward>((uint)(this.rewardVO.id + 1));
			// All existing rows are hidden first and shown again only for entries parsed from
			// goods_reward.
			foreach (var item in curr_reward.itemList)
			{
				item.SetActive(false);
			}
			foreach (var item in next_reward.itemList)
			{
				item.SetActive(false);
			}

			// goods_reward is parsed into rows read as goods id then count. Rows beyond the
			// current itemList are added and initialised.
			int[][] currs = (int[][])StringUtils.GetArrayStringToInt2(rewardVO.goods_reward);
			for (int i = 0; i < currs.Length; i++)
			{
				int[] id_count = currs[i];
				ItemContainer itemContainer = null;
				if (curr_reward.itemList.Count > i)
				{
					itemContainer = curr_reward.itemList[i].GetComponent<ItemContainer>();
					itemContainer.SetActive(true);
				}
				else
				{
					itemContainer = curr_reward.Add<ItemContainer>();
					itemContainer.initContainer();
				}
				itemContainer.setGoods((uint)id_count[0]);
				itemContainer.setItemCount((uint)id_count[1]);
				itemContainer.updateGoodsSprite();
			}
			curr_reward.Reposition();
			if (nextVO != null)
			{
				int[][] nexts = (int[][])StringUtils.GetArrayStringToInt2(nextVO.goods_reward);
				for (int i = 0; i < nexts.Length; i++)
				{
					int[] id_count = nexts[i];
					ItemContainer itemContainer = null;
					if (next_reward.itemList.Count > i)
					{
						itemContainer = next_reward.itemList[i].GetComponent<ItemContainer>();
						itemContainer.SetActive(true);
					}
					else
					{
						itemContainer = next_reward.Add<ItemContainer>();
						itemContainer.initContainer();
					}
					itemContainer.setGoods((uint)id_count[0]);
					itemContainer.setItemCount((uint)id_count[1]);
					itemContainer.updateGoodsSprite();
				}
				next_reward.Reposition();
			}
		}

		/// <summary>
		/// Places the loaded model under the container, centred and turned 180 degrees about the Y
		/// axis. It also disables the BoxCollider on GoCloth and makes the spinner rotate the
		/// model.
		/// </summary>
		private void OnModelLoadComplete(GameObject go)
		{
			go.transform.parent = this.modelContianer.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
			this.role.GoCloth.GetComponent<BoxCollider>().enabled = false;
			this.spin.target = go.transform;
		}

		/// <summary>
		/// Disposes the defender model before the base cleanup and empties petList, which Init
		/// fills by appending.
		/// </summary>
		public override void Clear()
		{
			if (this.role != null)
			{
				this.role.Dispose();
				this.role = null;
			}
			petList.Clear();
			base.Clear();
		}
	}
}
