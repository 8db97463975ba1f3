/*
 * Shows the player's trumps in a scrolling grid and edits the lingbao formation built from them.
 * Four function toggles (owned pets, all pets, group, fetter) and two top tabs (normal, ShenShou)
 * both end in updateToggle, which hides the panels, rebuilds the grid through
 * SetTrumpsInfo/SetTrumpInfo and shows either the model panel (left_1) or the formation panel
 * (left_2). Formation edits arrive by drag, icon click or slot click, and setGroupdata copies the
 * slot contents back into curGroupVO. curGroupVO is saved every saveLingBaoTime seconds, on Clear,
 * or committed by the fight button in select mode. OpenToSelectPet either opens at once with a
 * cloned NORMAL group or waits for the server's group reply in DataUpdated, which then opens the
 * view.
 */
using com.game.consts;
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.ChangeName;
using com.game.module.Trump;
using com.u3d.bases.display.controler;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;


namespace Com.Game.Module.Trump {
	internal class TrumpListView : BaseView<TrumpListView>
	{
		/// <summary>
		/// Filter for the top tabs: PetFilterShenShouFunc keeps SysTrump.title below 4 under Normal
		/// and 4 or more under ShenShou.
		/// </summary>
		public enum PetShowType : int
		{
			Normal = 0,
			ShenShou,
		}

		/// <summary>
		/// SelectPet is set by OpenToSelectPet or by the group reply in DataUpdated; Clear puts it
		/// back to Other. It decides whether the fight button, the periodic save and the function
		/// toggles are shown.
		/// </summary>
		private enum OpenType : byte
		{
			SelectPet = 0,
			Other,
		}

		private OpenType curType = OpenType.Other;
		//选择灵宝阵法成功回调(选择灵宝)
		public Action selectPetCallBack;
		private GameObject left1Panel;
		private GameObject left2Panel;
		private GameObject rightPanel;
		/// <summary>
		/// Columns per grid row used by calcPos; with 2, items 0 and 1 share row 0 and item 2
		/// starts row 1.
		/// </summary>
		private byte petGirdMaxPerLine = 2;

		private GameObject gridItemBase;
		private UIScrollView scrollView;
		private UIGrid grid;
		private UIToggle current;

		private UIToggle btnPet;
		public UIToggle btnAllPet;
		public UIToggle btnFetter;
		public GameObject fetterGo;
		public UIToggle btnPetGroup;
		private GameObject goToggle;

		public Button btnDetails;

		/// <summary>
		/// Grid pitch in pixels for calcPos: each column is cellWidth apart and each row cellHeght
		/// lower.
		/// </summary>
		private int cellWidth = 214;
		private int cellHeght = 85;

		//红点
		private GameObject tipsPet;
		private GameObject tipsAllPet;
		private GameObject tipsGroup;

		public Button CloseButton;
		private Button btnFollow;

		private SpinWithMouse modelSpin;
		private Button modelContianer;
		private PetDisplay petDisplay;
		private TrumpVo trumpModelVo;

		private bool subViewInit = false;

		private int currentState = 0;
		private uint petId;

		private UIToggle tab_shenShou;
		private UIToggle tab_normalPet;
		
		private GameObject tabGo;
		
		public PetShowType petShowType = TrumpListView.PetShowType.Normal;

		private Button btnFight;
		private UILabel labelDesc;

		/// <summary>
		/// Working formation edited in the left_2 panel. setGroupdata writes slot ids into it, and
		/// onBtnFight copies it into LingBaoGroupMode.groupDic.
		/// </summary>
		private LingBaoGroupVO curGroupVO;
		private TRUMP_GROUP_TYPE curTrumpType = TRUMP_GROUP_TYPE.NORMAL;
		/// <summary>
		/// Seconds between the repeating DelaySaveLingBaoGroup saves.
		/// </summary>
		private int saveLingBaoTime = 10;

		/// <summary>
		/// Set by setGroupdata and getCurentNoCZdata; DelaySaveLingBaoGroup and Clear save the
		/// group only when it is true.
		/// </summary>
		private bool IsGroupDataChange;
		/// <summary>
		/// Ids of the grid items in display order, rebuilt on every SetTrumpsInfo call from the
		/// values SetTrumpInfo returns.
		/// </summary>
		public List<uint> ShowTrumpIdList = new List<uint>();

		private TrumpListViewNav ViewNav;


		private Button btnChangeName;
		private Button btnShow;

		public Action guideShowOwnTrumpListCallBack ;
		private UILabel lab_noneText;




		/// <summary>
		/// Action states; onModelClick plays one of them at random.
		/// </summary>
		private int[] actionArr = new int[] { 3, 4, 5 };

		private GameObject tipsGodPet;
		private GameObject tipsNormalPet;


		private UIToggle topTabCurrent;

		/// <summary>
		/// Trump id shown in the left_1 panel, or 0 when none. OnPetHeadClick compares against it
		/// to skip reselecting, and the show, rename and details buttons act on it.
		/// </summary>
		private UInt32 lefTrumpId = 0;

		public Button guideFabaoButton;

		/// <summary>
		/// One-shot callback run at the end of SetTrumpsInfo once guideFabaoButton is assigned,
		/// then cleared.
		/// </summary>
		public EventDelegate.Callback updateCallbackFabao;
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Chooses the function toggle that HandleAfterOpenView turns on, so it must be called
		/// before the view opens.
		/// </summary>
		public void SetOpenViewNav(TrumpListViewNav viewNav = TrumpListViewNav.pet)
		{
			this.ViewNav = viewNav;
		}

		/// <summary>
		/// True while the formation panel is visible, which updateToggle arranges only for the
		/// group toggle.
		/// </summary>
		public bool isShowChuZhan()
		{
			return left2Panel.activeSelf;
		}

		/// <summary>
		/// Refreshes the assist tag on each listed grid item. Ids with no grid item or no owned
		/// trump are skipped.
		/// </summary>
		public void updateTrumpTagState(List<UInt32> updateList)
		{
			foreach (UInt32 id in updateList)
			{
				GameObject petBoard = NGUITools.FindChild(scrollView.gameObject, id.ToString());
				if (petBoard != null)
				{
					TrumpVo vo = TrumpMode.Instance.GetTrumpByTrumpId(id);
					if (vo != null)
					{
						setGridItemAssist(petBoard, vo.isAssist());
					}
				}
			}
		}

		/// <summary>
		/// Looks up the view's child objects once and wires their handlers. Any active guide flag
		/// is switched off first.
		/// </summary>
		protected override void Init()
		{
			if (GuideModel.Instance.IsShowGuide)
				GuideModel.Instance.IsShowGuide = false;//开启关闭商法界面的引导
			//页面
			left1Panel = FindChild("panel/left_1");
			left2Panel = FindChild("panel/left_2");
			rightPanel = NGUITools.FindChild(gameObject, "panel/right");
			lab_noneText=NGUITools.FindInChild<UILabel>(gameObject,"panel/right/lab_noneDesc");

			scrollView = NGUITools.FindInChild<UIScrollView>(rightPanel, "container");

			//左侧灵宝显示
			modelContianer = NGUITools.FindInChild<Button>(left1Panel, "modelContianer");
			modelContianer.onClick = onModelClick;
			modelSpin = NGUITools.FindInChild<SpinWithMouse>(left1Panel, "modelContianer");
			btnDetails = NGUITools.FindInChild<Button>(left1Panel, "btn_details");
			btnDetails.onClick = onBtnDetailsClick;

			// Template grid cell, kept hidden; SetTrumpInfo clones it whenever the grid needs more
			// children than exist.
			gridItemBase = NGUITools.FindChild(scrollView.gameObject, "1");
			gridItemBase.SetActive(false);

			tipsGodPet = FindChild("panel/tab/btn_godPet/hhhd");
			tipsNormalPet = FindChild("panel/tab/btn_pet/hhhd");

			btnPet = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/pet");
			btnAllPet = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/trump");
			btnPetGroup = NGUITools.FindInChild<UIToggle>(gameObject, "panel/function/lingbao");
			btnFetter = NGUITools.FindInChild<UIToggle>(gameObject,"panel/function/jiban");
			goToggle = NGUITools.FindChild(gameObject, "panel/function");

			// The fetter panel is handed to FetterShowView and hidden here; updateToggle opens it
			// only for the fetter toggle.
			FetterShowView.Instance.gameObject = FindChild("panel/fetter");
			FetterShowView.Instance.gameObject.SetActive(false);
			btnChangeName = NGUITools.FindInChild<Button>(left1Panel, "top/btn_gm");
			btnShow = NGUITools.FindInChild<Button>(left1Panel, "top/btn_zs");
			btnChangeName.SetActive(false);
			btnShow.SetActive(false);
			btnChangeName.onClick = onChangeNameClick;
			btnShow.onClick = onShowClick;
			tipsPet = NGUITools.FindChild(btnPet.gameObject, "tips");
			tipsAllPet = NGUITools.FindChild(btnAllPet.gameObject, "tips");
			tipsGroup = NGUITools.FindChild(btnPetGroup.gameObject, "tips");
			tipsPet.SetActive(false);
			tipsAllPet.SetActive(false);
			tipsGroup.SetActive(false);

			btnPet.onStateChange = OnToggleChange;
			btnAllPet.onStateChange = OnToggleChange;
			btnPetGroup.onStateChange = OnToggleChange;
			btnFetter.onStateChange = OnToggleChange;
			// The fetter toggle is visible only when function 190 is open; OnToggleChange also
			// checks 190 before it switches.
			btnFetter.SetActive(GameConfig.isFuncOpen(190));
			
			CloseButton = NGUITools.FindInChild<Button>(gameObject, "panel/btn_close");
			CloseButton.onClick = OnCloseClick;
			
			btnFight = FindInChild<Button>("panel/left_2/btnFight");
			labelDesc = FindInChild<UILabel>("panel/left_2/desc");
			btnFight.onClick = onBtnFight;

			tabGo = FindChild("panel/tab");
			tab_shenShou = FindInChild<UIToggle>("panel/tab/btn_godPet");
			tab_normalPet = FindInChild<UIToggle>("panel/tab/btn_pet");
			// Both top tabs share one handler, which reads UIToggle.current to tell them apart.
			tab_shenShou.onStateChange = tab_normalPet.onStateChange = OnChangeTab;

		}

		/// <summary>
		/// Ignores the deselect event, so only the newly chosen tab acts. Setting topTabCurrent
		/// here is what lets updateToggle go past its first-time InitSelectTopTab branch.
		/// </summary>
		private void OnChangeTab(bool state)
		{
			if(!state)return;
			topTabCurrent = UIToggle.current;//锁定当前选择按钮
			if (topTabCurrent == tab_shenShou)
			{
				this.petShowType = TrumpListView.PetShowType.ShenShou;
				lab_noneText.text = LanguageManager.GetWord("TrumpListView_500");
			}
			else if (topTabCurrent == tab_normalPet)
			{
				this.petShowType = TrumpListView.PetShowType.Normal;
				lab_noneText.text = LanguageManager.GetWord("TrumpListView_600");
			}
			updateToggle(current);
		}

		/// <summary>
		/// Picks the first top tab. In pet navigation the ShenShou tab is chosen if any owned trump
		/// has title 4 or more (for example owned titles 2 and 5), otherwise the normal tab.
		/// Setting value fires OnChangeTab, which rebuilds the grid.
		/// </summary>
		private void InitSelectTopTab() {
			if (this.ViewNav == TrumpListViewNav.pet) {
				foreach (TrumpVo trump in TrumpMode.Instance.AllTrumps)
				{
					if (trump.SysTrump.title >= 4)
					{
						//存在神兽类型的宝物
						tab_shenShou.value = true;
						return;
					}
				}
			}
			tab_normalPet.value = true;
		}
		
		/// <summary>
		/// Commits the edited formation to groupDic. Only non-NORMAL groups are sent to the server
		/// and announced with DataUpdate. The select callback runs only in SelectPet mode, and the
		/// whole TrumpView closes.
		/// </summary>
		private void onBtnFight(GameObject go)
		{
			LingBaoGroupMode.Instance.groupDic[curTrumpType] = curGroupVO;
			
			if (curTrumpType != TRUMP_GROUP_TYPE.NORMAL)
			{
				LingBaoGroupControl.Instance.SaveGroup(curTrumpType);
				LingBaoGroupMode.Instance.DataUpdate((int)curTrumpType);
			}
			if (this.curType == OpenType.SelectPet && selectPetCallBack != null)
			{
				selectPetCallBack();
			}
			TrumpView.Instance.CloseView();
		}
		
		/// <summary>
		/// With no owned trumps the navigation is forced to allpet. Setting a toggle's value fires
		/// OnToggleChange, so the grid is built here before resetOpenType. In SelectPet mode the
		/// group toggle is rebuilt and kept as current. Otherwise the group for curTrumpType is
		/// requested and the NORMAL group becomes the working copy. The function toggles are hidden
		/// in SelectPet mode.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			//选礼宝从天界进来的，天界如果未有宝物就跳转到商法。
			if (TrumpMode.Instance.AllTrumps.Count == 0) {
				this.ViewNav = TrumpListViewNav.allpet;
			}
			switch (ViewNav)
			{
				case TrumpListViewNav.pet:
					btnPet.startsActive = true;
					btnPet.value = true;
					break;
				case TrumpListViewNav.allpet:
					btnAllPet.startsActive = true;
					btnAllPet.value = true;
					break;
				case TrumpListViewNav.group:
					btnPetGroup.startsActive = true;
					btnPetGroup.value = true;
					break;
			}
			resetOpenType();
			tipsAllPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.All));

			if (curType == OpenType.SelectPet)
			{
				updateToggle(btnPetGroup);
				current = btnPetGroup;
			}
			else
			{
				LingBaoGroupControl.Instance.SendRequest38_14(curTrumpType);
				curGroupVO = LingBaoGroupMode.Instance.groupDic[TRUMP_GROUP_TYPE.NORMAL];
			}
			goToggle.SetActive(curType == OpenType.Other);
		}
		
		/// <summary>
		/// Shows the fight button only in SelectPet mode and the description label only in Other
		/// mode.
		/// </summary>
		private void resetOpenType()
		{
			btnFight.SetActive(curType == OpenType.SelectPet);
			NGUITools.SetActive(labelDesc, curType == OpenType.Other);
		}
		
		/// <summary>
		/// Restores the default pet navigation and clears the selection so the next open starts
		/// from the first item.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			ViewNav = TrumpListViewNav.pet;
			lefTrumpId = 0;
			base.HandleBeforeCloseView();
		}
		
		public override void RegisterUpdateHandler()
		{
			TrumpMode.Instance.dataUpdated += DataUpdated;
			GoodsMode.Instance.dataUpdated += DataUpdated;
			// Also called by OpenToSelectPet; removing before adding keeps a single
			// LingBaoGroupMode subscription.
			registerDouZhanFaChang();
		}
		
		public override void CancelUpdateHandler()
		{
			TrumpMode.Instance.dataUpdated -= DataUpdated;
			GoodsMode.Instance.dataUpdated -= DataUpdated;
			LingBaoGroupMode.Instance.dataUpdated -= DataUpdated;
		}
		
		private void registerDouZhanFaChang()
		{
			LingBaoGroupMode.Instance.dataUpdated -= DataUpdated;
			LingBaoGroupMode.Instance.dataUpdated += DataUpdated;
		}
		
		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, the first branch covers TrumpMode code 1 or
		/// the goods pet update, and both rebuild the current toggle. TrumpMode code 2 only
		/// refreshes the summon red dot. A LingBaoGroupMode update for curTrumpType takes the
		/// server group as the working copy.
		/// </summary>
		public override void DataUpdated(object sender, int code)
		{
			if (sender == TrumpMode.Instance && code == 1 || sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_PET_GOODS)
			{
				updateToggle(this.current);
			}
			else if (sender == TrumpMode.Instance && code == 2)
			{
				tipsAllPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.All));
			}
			else if (sender == LingBaoGroupMode.Instance && code == (int)curTrumpType)
			{
				WaitingView.Instance.CloseView();
				curGroupVO = LingBaoGroupMode.Instance.groupDic[curTrumpType];
				
				if (curTrumpType == TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG)
				{
					// For DOU_ZHAN_FA_CHANG, slots whose pet has 0 or less HP are emptied by
					// setting the id to 0 before the group is shown.
					for (int j = curGroupVO.group.Count - 1; j >= 0; j--)
					{
						for (int i = curGroupVO.group[j].Count - 1; i >= 0; i--)
						{
							if (curGroupVO.group[j][i].lingbaoID != 0)
							{
								//判断生命值是否为0，为0清理
								if (LingBaoGroupMode.Instance.getPetHp(curTrumpType, curGroupVO.group[j][i].lingbaoID) <= 0)
								{
									curGroupVO.group[j][i].lingbaoID = 0;
								}
							}
						}
					}
				}
				// This is the OpenToSelectPet path for non-NORMAL groups: the view opens only
				// after the server reply arrives.
				if (!IsOpened)
				{
					SetOpenViewNav(TrumpListViewNav.group);
					curType = OpenType.SelectPet;
					TrumpView.Instance.OpenView(true);
				}
			}
			
		}
	
		/// <summary>
		/// Disposes the loaded model before the base close.
		/// </summary>
		public override void CloseView()
		{
			if (petDisplay != null)
			{
				petDisplay.Dispose();
				petDisplay = null;
			}
			base.CloseView();
		}
		
		public override void Destroy()
		{
			subViewInit = false;
			base.Destroy();
		}

		

		/// <summary>
		/// Returns the first grid item SetTrumpInfo marked as summonable.
		/// </summary>
		public Button GetGuideButton() {
			return this.guideButton;
		}
		

		/// <summary>
		/// Cancels the periodic save. Unsaved non-NORMAL changes are saved only in Other mode,
		/// because SelectPet mode commits through the fight button. Mode and group type then return
		/// to their defaults.
		/// </summary>
		public override void Clear()
		{
			if (petDisplay != null)
			{
				petDisplay.Dispose();
				petDisplay = null;
			}
			
			removeDelaySaveLingbaoGroup();
			if (IsGroupDataChange && curType == OpenType.Other && curTrumpType != TRUMP_GROUP_TYPE.NORMAL)
			{
				LingBaoGroupControl.Instance.SaveGroup(curTrumpType);
			}
			curType = OpenType.Other;
			curTrumpType = TRUMP_GROUP_TYPE.NORMAL;
			base.Clear();
		}
		
		private void onBtnDetailsClick(GameObject go)
		{
			//信息界面
			TrumpOperationView.Instance.OpenView(lefTrumpId, true);

		}

		private void onChangeNameClick(GameObject go)
		{
			// The rename cost is the first diamond price of price entry 4202. The rename view
			// opens only when lefTrumpId is an owned trump.
			int diamond = (int)BaseDataMgr.instance.GetSysPriceVos(4202u).diam[0];
			TrumpVo vo = TrumpMode.Instance.GetTrumpByTrumpId(lefTrumpId);
			if (vo != null)
			{
				ChangeNameControl.Instance.OpenChangePetNameView((uint)vo.Id, diamond);
			}
		}
		
		public void onShowClick(GameObject go)
		{
			// Throttled to one share per 5 seconds since TrumpControl.prevSendTime. Guild members
			// get a choice of world or guild, others share to world directly.
			if (Time.time - TrumpControl.Instance.prevSendTime > 5f)
			{
				//有没有公会
				if (MeVo.instance.guildId > 0)
				{
					ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpInfoView_1700"), LanguageManager.GetWord("TrumpInfoView_1800"), sendToWorld, LanguageManager.GetWord("TrumpInfoView_1900"), sendToGuild, LanguageManager.GetWord("TrumpInfoView_1800"));
				} 
				else
				{
					sendToWorld();
				}
				return;
			} 
			else
			{
				com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TrumpInfoView_2100"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
			}
		}

		private void sendToGuild()
		{
			TrumpVo vo = TrumpMode.Instance.GetTrumpByTrumpId(lefTrumpId);
			if(vo == null)
				return;
			// Channel code 3 marks the guild share and 1 the world share; nothing is sent if the
			// selected trump is not owned.
			TrumpControl.Instance.SendShowToChat(3, System.Convert.ToUInt32(vo.Id));
		}
		
		private void sendToWorld()
		{
			TrumpVo vo = TrumpMode.Instance.GetTrumpByTrumpId(lefTrumpId);
			if(vo == null)
				return;
			TrumpControl.Instance.SendShowToChat(1, System.Convert.ToUInt32(vo.Id));
		}

		/// <summary>
		/// Grid items are named after the SysTrump id. An ownable trump is summoned when the player
		/// level reaches call_lvl, otherwise a level message is shown. Any other trump opens the
		/// operation view.
		/// </summary>
		private void OnPetClick(GameObject obj)
		{
			uint id = uint.Parse(obj.name);
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(id);
			if (TrumpLogic.CanOwn(sysTrump))
			{
				if (sysTrump.call_lvl <= MeVo.instance.Level)
				{
					TrumpControl.Instance.SendSummonTrump(id);
				} 
				else
				{
					com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TrumpListView_700"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
				}
			} 
			else
			{
				TrumpOperationView.Instance.OpenView(id, true);
			}
		}
		
		/// <summary>
		/// A null argument means "select the first grid item": child 0 is used if it is active,
		/// otherwise id 0 hides the left panel. A real click comes from the head, whose parent is
		/// the grid item named by id; clicking the current selection does nothing.
		/// </summary>
		private void OnPetHeadClick(GameObject go)
		{
			uint trumpId = 0;
			
			if (go == null)
			{
				if (scrollView.transform.childCount > 0)
				{
					if (scrollView.transform.GetChild(0).gameObject.activeSelf)
					{
						trumpId = uint.Parse(scrollView.transform.GetChild(0).name);
					}
				}
				showLeftPetInfo(trumpId);
				return;
			}
			
			trumpId = uint.Parse(go.transform.parent.name);
			if (trumpId == lefTrumpId)
				return;
			showLeftPetInfo(trumpId);
		}
		
		/// <summary>
		/// Moves the highlight from the old selection to the new one before recording it. Owned
		/// trumps use their real data; others get a preview from CreateTrumpVo(id, 1, 0, 0) and
		/// hide the show and rename buttons. Fight value is shown only under the pet toggle.
		/// </summary>
		private void showLeftPetInfo(UInt32 trumpId)
		{
			if (trumpId == 0)
			{
				left1Panel.SetActive(false);
				return;
			}
			left1Panel.SetActive(true);
			
			setPetHeadHighlight(lefTrumpId, false);
			setPetHeadHighlight(trumpId, true);
			lefTrumpId = trumpId;
			
			SysTrumpVo sysTrump = BaseDataMgr.instance.GetDataById<SysTrumpVo>(trumpId);
			NGUITools.FindInChild<UISprite>(left1Panel, "top/icon").spriteName = com.game.Public.UICommon.UIUtils.GetAttTypeImageName(sysTrump.type);
			NGUITools.FindChild(left1Panel, "top/Sprite").SetActive(sysTrump.title >= 4);//属于神兽的标记
			UILabel name = NGUITools.FindInChild<UILabel> (left1Panel, "top/name");
			UILabel fightValue = NGUITools.FindInChild<UILabel> (left1Panel, "fightValue");

			if (TrumpLogic.IsOwn(sysTrump))
			{
				trumpModelVo = TrumpMode.Instance.GetTrumpByTrumpId(trumpId);				
				btnShow.SetActive(true);
				btnChangeName.SetActive(true);
			} 
			else
			{
				trumpModelVo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
				btnShow.SetActive(false);
				btnChangeName.SetActive(false);
			}
			name.text = TrumpLogic.GetPetName(trumpModelVo.pTrump.quality, trumpModelVo.Name, true);
			fightValue.text = btnPet.value ? TrumpInfoView.Instance.setTextColor(LanguageManager.GetWord("TrumpListView_800"), StringUtils.formatFight(trumpModelVo.fight)) : string.Empty;
			loadTrumpModel();
		}
		
		private void setPetHeadHighlight(UInt32 trumpId, bool active)
		{
			// Path is "<id>/head/highlight". A missing item, such as id 0, is ignored.
			GameObject highlight = NGUITools.FindChild(scrollView.gameObject, trumpId + "/head/highlight");
			if (highlight != null)
			{
				highlight.SetActive(active);
			}
		}
		
		/// <summary>
		/// A locked fetter toggle re-selects the previous toggle by setting current.value, which
		/// fires this handler again for that toggle.
		/// </summary>
		private void OnToggleChange(bool state)
		{
			if (state)
			{
				if (UIToggle.current == btnFetter && !OpenLevelLimitManager.CheckOpenState(190, true))
				{
					current.value = true;
				}
				else
				{
					current = UIToggle.current;
					updateToggle(current);
				}
			}
		}

		/// <summary>
		/// Lights the all-pet red dot if any SysTrump that is not display-closed can be owned.
		/// </summary>
		void showAllPetRedPoint() {

			tipsAllPet.SetActive (false);
			tipsGodPet.SetActive (false);

			foreach (SysTrumpVo sysTrump in TrumpLogic.SysTrumps) {
				if (GameConfig.IsDisplayClose (sysTrump.id, DisplayCloseType.Pet)) {
					continue;
				}
				if (TrumpLogic.CanOwn (sysTrump)) {
					tipsAllPet.SetActive (true);
				}
			}
		}

		/// <summary>
		/// Hides all panels, then shows the fetter view or the grid panels. left_1 shows for the
		/// pet and all-pet toggles and left_2 for group. Before any top tab exists it only selects
		/// one and returns, since that selection re-enters here. The save timer is cancelled before
		/// it may be restarted, so only one repeat chain runs.
		/// </summary>
		void updateToggle(UIToggle t)
		{
			FetterShowView.Instance.CloseView();

			left1Panel.SetActive(false);
			left2Panel.SetActive(false);
			rightPanel.SetActive(false);
			tabGo.SetActive(false);
			if (t == btnFetter)
			{
				FetterShowView.Instance.OpenView();//及时刷新
			} 
			else
			{
				left1Panel.SetActive(true);
				left2Panel.SetActive(true);
				rightPanel.SetActive(true);
				tabGo.SetActive(true);
				
				left1Panel.SetActive(t == btnAllPet || t == btnPet);
				left2Panel.SetActive(!left1Panel.activeSelf);

				if (topTabCurrent == null)
				{
					InitSelectTopTab();
					return;
				}
				
				removeDelaySaveLingbaoGroup();
				tipsGodPet.SetActive(false);
				tipsNormalPet.SetActive(false);
				if (t == btnPet)
				{
					SetTrumpsInfo(TrumpListViewNav.pet);
					tipsGodPet.SetActive(TrumpLogic.checkUpgradeOrTopoTipsOrEvolveSummon(TrumpLogic.TitleType.GodPet));
					tipsNormalPet.SetActive(TrumpLogic.checkUpgradeOrTopoTipsOrEvolveSummon(TrumpLogic.TitleType.Normal));
				}
				else if (t == btnAllPet)
				{
					SetTrumpsInfo(TrumpListViewNav.allpet);
					tipsGodPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.GodPet));
					tipsNormalPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.Normal));
				}
				else if (t == btnPetGroup)
				{
					SetTrumpsInfo(TrumpListViewNav.group);
					// The periodic save runs only when the formation is edited from the normal
					// view, not in SelectPet mode.
					if (curType == OpenType.Other)
					{
						vp_Timer.In(saveLingBaoTime, DelaySaveLingBaoGroup);
					}
					showPetGroupInfo();
				}
				
				if (t == btnAllPet || t == btnPet)
				{
					// Selects the first item, and fires the guide callback once for the owned-pet
					// list.
					OnPetHeadClick(null);
					if (t == btnPet && guideShowOwnTrumpListCallBack != null)
					{
						guideShowOwnTrumpListCallBack();
						guideShowOwnTrumpListCallBack = null;
					}
				}
			}
			tipsAllPet.SetActive(TrumpLogic.checkTrumpCanSummon(TrumpLogic.TitleType.All));
		}
		
		private void removeDelaySaveLingbaoGroup()
		{
			// The name passed matches DelaySaveLingBaoGroup, the callback scheduled in
			// updateToggle and by itself.
			vp_Timer.CancelAll("DelaySaveLingBaoGroup");
		}
		
		/// <summary>
		/// Saves changed non-NORMAL groups and then schedules itself again, so it repeats until
		/// removeDelaySaveLingbaoGroup cancels it.
		/// </summary>
		private void DelaySaveLingBaoGroup()
		{
			if (IsGroupDataChange && curTrumpType != TRUMP_GROUP_TYPE.NORMAL)
			{
				LingBaoGroupControl.Instance.SaveGroup(curTrumpType);
			}
			vp_Timer.In(saveLingBaoTime, DelaySaveLingBaoGroup);
		}
		
		/// <summary>
		/// Skipped entirely while guide type 27 runs. Every grid child is hidden, then items are
		/// laid out by running count. All-pet shows summonable unowned trumps first, then owned
		/// ones, then unowned ones that cannot be summoned yet. Pet and group show only owned
		/// trumps. Each list passes through the top-tab filter.
		/// </summary>
		private void SetTrumpsInfo(TrumpListViewNav type = TrumpListViewNav.pet)
		{
			if (GuideModel.Instance.IsShowGuide && GuideManager.Instance.CurrentGuideType == 27)
			{
				return;
			}
			for (int i = 0; i < scrollView.transform.childCount; i++)
			{
				scrollView.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			int shownCount = 0;
			int posX;
			int posY;
			byte navType =(byte)type;
			if (navType == (byte)TrumpListViewNav.pet)
			{
				tipsPet.SetActive(false);
			}
			else if (type == TrumpListViewNav.allpet)
			{
				tipsAllPet.SetActive(false);
			}
			
			ShowTrumpIdList.Clear();
			
			List<SysTrumpVo> unsummonableTrumps = new List<SysTrumpVo>();
			if (type == TrumpListViewNav.allpet)
			{
				foreach (SysTrumpVo sysTrump in TrumpLogic.SysTrumps)
				{
					if (GameConfig.IsDisplayClose(sysTrump.id, DisplayCloseType.Pet))
					{
						continue;
					}
					if (TrumpLogic.IsOwn(sysTrump))
					{
						continue;
					}
					if (TrumpLogic.CanOwn(sysTrump))
					{
						if (PetFilterShenShouFunc(sysTrump, petShowType))
						{
							continue;
						}
						calcPos(shownCount, petGirdMaxPerLine, out posX, out posY);
						ShowTrumpIdList.Add(SetTrumpInfo(type, sysTrump, shownCount, true, scrollView.transform, posX, posY
						                                 , sysTrump.name));
						shownCount ++;
					}
					else
					{
						unsummonableTrumps.Add(sysTrump);
					}
				}
			}
			
			foreach (TrumpVo trump in TrumpMode.Instance.AllTrumps)
			{
				if (PetFilterShenShouFunc(trump.SysTrump, petShowType))
				{
					continue;
				}
				calcPos(shownCount, petGirdMaxPerLine, out posX, out posY);
				ShowTrumpIdList.Add(SetTrumpInfo(type, trump.SysTrump, shownCount, true, scrollView.transform, posX, posY
				                                 , trump.Name, true));
				shownCount ++;
			}

			int ow2 = Mathf.CeilToInt(shownCount * 1f / (petGirdMaxPerLine * 1f)) * petGirdMaxPerLine;
			
			if (type == TrumpListViewNav.allpet)
			{
				foreach (SysTrumpVo sysTrump in unsummonableTrumps)
				{
					if (PetFilterShenShouFunc(sysTrump, petShowType))
					{
						continue;
					}
					calcPos(shownCount, petGirdMaxPerLine, out posX, out posY);
					ShowTrumpIdList.Add(SetTrumpInfo(type, sysTrump, shownCount, false, scrollView.transform, posX, posY
					                                 , sysTrump.name));
					shownCount ++;
					ow2 ++;
				}
			}
			
			scrollView.ResetPosition();
			// The empty-list label shows only when no item passed the filters.
			NGUITools.SetActive(lab_noneText,shownCount==0);

			// One-shot guide callback, run only after SetTrumpInfo has recorded a guide button.
			if (this.updateCallback != null && this.guideButton != null) {
				this.updateCallback();
				this.updateCallback = null;
			}

			if (this.updateCallbackFabao != null && guideFabaoButton != null)
			{
				this.updateCallbackFabao();
				this.updateCallbackFabao = null;
			}
		}
		
		/// <summary>
		/// Returns true when the trump should be skipped. For example, title 4 under Normal returns
		/// true, and title 3 under Normal returns false.
		/// </summary>
		private Boolean PetFilterShenShouFunc(SysTrumpVo vo, PetShowType type)
		{
			if (type == PetShowType.Normal && vo.title < 4)
			{
				return false;
			}
			if (type == PetShowType.ShenShou && vo.title >= 4)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// x is the column times cellWidth minus half a cell, and y is the row times -cellHeght.
		/// Item 3 with 2 per line gives x = 1*214 - 107 = 107 and y = 1*-85 = -85; item 0 gives
		/// (-107, 0).
		/// </summary>
		private void calcPos(int pos, int maxPerLine, out int x, out int y)
		{
			x = pos % maxPerLine * cellWidth - cellWidth / 2;
			y = pos / maxPerLine * -cellHeght;
		}
		
		/// <summary>
		/// Reuses the grid child at index num or clones the template, then resets every visual
		/// state because cells are recycled across toggles. The item is renamed to the SysTrump id,
		/// which the click and drag handlers parse. The head collider works outside group mode and
		/// the icon collider only inside it. Returns the id for ShowTrumpIdList.
		/// </summary>
		private uint SetTrumpInfo(TrumpListViewNav type, SysTrumpVo sysTrump, int num, bool own, Transform paret, int posX
		                          , int posY, string name, Boolean IsOwn = false)
		{
			GameObject gridItem;
			if (num >= paret.transform.childCount)
			{
				gridItem = GameObject.Instantiate(gridItemBase) as GameObject;
				gridItem.transform.parent = paret.transform;
				gridItem.transform.localScale = Vector3.one;
			}
			else
			{
				gridItem = paret.transform.GetChild(num).gameObject;
			}
			UILabel desc = NGUITools.FindInChild<UILabel>(gridItem, "desc");
			UILabel trumpName = NGUITools.FindInChild<UILabel>(gridItem, "name");
			Button petHead = NGUITools.FindInChild<Button>(gridItem, "head");
			UISprite icon = NGUITools.FindInChild<UISprite>(gridItem, "head/icon");
			UISlider stone = NGUITools.FindInChild<UISlider>(gridItem, "stone");
			UILabel stoneNum = NGUITools.FindInChild<UILabel>(gridItem, "stone/num");
			GameObject level = NGUITools.FindChild(gridItem, "level");
			UILabel levelNum = NGUITools.FindInChild<UILabel>(gridItem, "level/label");

			UISprite gridboardBG = NGUITools.FindInChild<UISprite> (gridItem, "bg/neikuang3");
			gridboardBG.spriteName = "diban06";
			if (type == TrumpListViewNav.allpet && IsOwn) {
				//“洗”白显示
				gridboardBG.spriteName = "diban07";
			}
			
			petHead.onClick = OnPetHeadClick;
			gridItem.GetComponent<Button>().onClick = OnPetClick;
			gridItem.SetActive(true);
			gridItem.transform.localPosition = new Vector3(posX, posY);
			gridItem.name = sysTrump.id.ToString();
			setPetHeadHighlight(sysTrump.id, false);
			
			UISprite foreground = NGUITools.FindInChild<UISprite>(gridItem, "stone/foreground");
			foreground.GetComponent<TweenAlpha>().enabled = false;
			foreground.spriteName = "gundongtiao_r";
			
			desc.text = string.Empty;
			setGridItemChuZhan(gridItem, false);
			petHead.GetComponent<BoxCollider>().enabled = (type != TrumpListViewNav.group);
			icon.GetComponent<BoxCollider>().enabled = (type == TrumpListViewNav.group);
			
			GameObject tips = NGUITools.FindChild(gridItem, "tips");
			tips.SetActive(false);
			
			// own is false only for unsummonable trumps; these and summonable ones show soul-stone
			// progress instead of level.
			if (!own || TrumpLogic.CanOwn(sysTrump))
			{
				//是否有宠物
				ItemManager.Instance.InitItem(petHead.gameObject, sysTrump.id, ItemType.Trump, null);			
				trumpName.text = TrumpLogic.GetPetName(0, name, true);
				level.SetActive(false);
				
				stone.SetActive(true);
				
				// Progress is stones in the bag over stones needed; 30 of 50 gives 0.6 and "30/50"
				// until an ownable trump replaces the text.
				int owner = GoodsMode.Instance.getGoodsCountInBag((uint)sysTrump.soul_id);
				int need = TrumpLogic.GetNeedStone(sysTrump, 0, false);
				stone.value = (float)owner / need;
				stoneNum.text = owner + "/" + need;
				
				if (TrumpLogic.CanOwn(sysTrump))
				{
					foreground.spriteName = "gundongtiao";
					if (sysTrump.call_lvl > MeVo.instance.Level)
					{
						stoneNum.text = string.Format(LanguageManager.GetWord("TrumpListView_900"), sysTrump.call_lvl);
					} 
					else
					{
						stoneNum.text = LanguageManager.GetWord("TrumpListView_400");
					}
					
					// Pulses the bar and shows red dots; the first such item becomes the guide
					// button.
					if (TrumpLogic.CanOwn2(sysTrump))
					{
						foreground.GetComponent<TweenAlpha>().enabled = true;
						tips.SetActive(true);//显示红点！！！
						tipsAllPet.SetActive( true );
						if (this.guideButton == null) {
							this.guideButton = gridItem.GetComponent<Button>();
						}
					}
				}
			} 
			else
			{
				// Owned-trump display: level shown, and extra text depending on the navigation.
				TrumpVo vo = TrumpMode.Instance.GetTrumpByTrumpId(sysTrump.id);
				PCustomDataType.PTrump mine = vo.pTrump;
				//是否有宠物
				ItemManager.Instance.InitItemByUId(petHead.gameObject, mine.id, ItemType.Trump);
				trumpName.text = TrumpLogic.GetPetName(mine.quality, name, true);
				level.SetActive(true);
				levelNum.text = mine.level.ToString();
				stone.SetActive(false);
				
				if (type == TrumpListViewNav.pet)
				{
					desc.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("TrumpListView_1000") + mine.evolution)
						+ "\n" + string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("TrumpListView_1100") + StringUtils.formatFight(vo.fight));
					if (TrumpLogic.CanUpgradeOrTopoTips(mine) || TrumpLogic.CanEvolve(mine))
					{
						tipsPet.SetActive(true);
						tips.SetActive(true);
					}
				} 
				else if (type == TrumpListViewNav.group)
				{
					// In group mode a pet already in curGroupVO gets the ChuZhan tag, otherwise an
					// assisting pet gets the assist tag. The icon can be dragged as a clone or
					// clicked into a slot, and a pet with 0 or less HP is grayed and unclickable.
					if (curGroupVO.CheckContainPetById(mine.id))
					{
						setGridItemChuZhan(gridItem, true);
					}
					else if (vo.isAssist())
					{
						setGridItemAssist(gridItem, true);
					}
					MyUIDragDropItem dragDrop = NGUITools.AddMissingComponent<MyUIDragDropItem>(icon.gameObject);
					dragDrop.cloneOnDrag = true;
					dragDrop.onDragCloneStart = OnDragPetStart;
					dragDrop.onDragCloneEnd = OnDragPetEnd;
					
					Button btn = NGUITools.AddMissingComponent<Button>(icon.gameObject);
					btn.onClick = trumpIconOnClick;
					if (LingBaoGroupMode.Instance.getPetHp(curTrumpType, mine.id) <= 0)
					{
						desc.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("TrumpListView_1200"));
						icon.IsGray = true;
						icon.GetComponent<BoxCollider>().enabled = false;
					} 
					else
					{
						icon.IsGray = false;
					}
				}
				else if (type == TrumpListViewNav.allpet)
				{
					int owner = GoodsMode.Instance.getGoodsCountInBag((uint)sysTrump.soul_id);
					int need = TrumpLogic.GetNeedStone(sysTrump.id, mine.evolution, true);
					desc.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("TrumpListView_1300") + string.Format("{0}/{1}", owner, need));
				}
			}
			return sysTrump.id;
		}
		
		private void OnCloseClick(GameObject obj)
		{
			TrumpView.Instance.CloseView();
		}
		
		/// <summary>
		/// Disposes any previous model, then subscribes before CreatePet so the load callback is
		/// not missed.
		/// </summary>
		private void loadTrumpModel()
		{
			if (petDisplay != null)
			{
				petDisplay.Dispose();
				petDisplay = null;
			}
			
			trumpModelVo.ModelLoadCallBack += onTrumpModelLoadBack;
			petDisplay = PetDisplay.CreatePet(trumpModelVo);
		}
		
		//开始
		public void OpenToSelectPet(TRUMP_GROUP_TYPE type, Action callBack = null)
		{
			this.selectPetCallBack = callBack;
			//上次调整的lingbao！！！
			curTrumpType = type;
			if (curTrumpType == TRUMP_GROUP_TYPE.NORMAL)
			{
				LingBaoGroupMode.Instance.clearTempVO();
				curGroupVO = LingBaoGroupMode.Instance.groupDic[TRUMP_GROUP_TYPE.NORMAL].clone();
			}
			else
			{
				WaitingView.Instance.OpenView();
				registerDouZhanFaChang();
				LingBaoGroupControl.Instance.SendRequest38_14(curTrumpType);
				return; //刷新完界面后在处理
			}
			
			SetOpenViewNav(TrumpListViewNav.group);
			curType = OpenType.SelectPet;
			TrumpView.Instance.OpenView(true);
		}
		
		/// <summary>
		/// Unsubscribes first. A model that finishes loading after the view closed is disposed
		/// instead of shown.
		/// </summary>
		private void onTrumpModelLoadBack(BaseDisplay go)
		{
			petDisplay = go as PetDisplay;
			go.GetVo().ModelLoadCallBack -= onTrumpModelLoadBack;
			if (!IsOpened)
			{
				go.Dispose();
				return;
			}
			setModel();
		}
		
		/// <summary>
		/// The spin control rotates the model's first child. Y position is -60 plus the per-id
		/// offset, yaw is show_angle and scale is model_radio times the view scale on all axes. The
		/// model's own collider is off so clicks reach the container.
		/// </summary>
		private void setModel()
		{
			//设置显示
			modelSpin.target = petDisplay.GoBase.transform.GetChild(0);
			modelSpin.speed = 3;
			float scale = TrumpView.ModelDisplayScale((petDisplay.GetVo() as TrumpVo).trumpId);
			petDisplay.GoBase.transform.parent = modelContianer.transform;
			int offset = TrumpView.ModelDisplayYOffset(trumpModelVo.SysTrump.id);
			petDisplay.GoBase.transform.localPosition = new Vector3(0, -60 + offset);
			petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
			petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio * scale, trumpModelVo.SysTrump.model_radio * scale, trumpModelVo.SysTrump.model_radio * scale);
			NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
			petDisplay.BoxCollider.enabled = false;
		}
		
		private void onModelClick(GameObject go)
		{
			if (petDisplay != null && petDisplay.GoBase != null && trumpModelVo != null)
			{
				// Random.Range with ints excludes the upper bound, so the index is 0 to 2.
				int actionId = actionArr[UnityEngine.Random.Range(0, actionArr.Length)];
				petDisplay.Controller.ACTControler.SetState(actionId);
			}
		}
		
		public void resetScrollViewPosition()
		{
			scrollView.ResetPosition();
		}
		
		/// <summary>
		/// The dragged icon sits under head under the grid item, so the clone takes the item's id
		/// as its name for OnDragPetEnd.
		/// </summary>
		private void OnDragPetStart(GameObject go, GameObject cloneGo)
		{
			cloneGo.name = go.transform.parent.transform.parent.name;
		}
		
		/// <summary>
		/// The slot's previous occupant loses its ChuZhan tag, the dropped pet is placed and
		/// tagged, and the slot contents are copied back into curGroupVO.
		/// </summary>
		private void OnDragPetEnd(GameObject go, GameObject dropContainer)
		{
			uint lingbaoId = uint.Parse(go.name);
			TrumpContainer container = dropContainer.GetComponent<TrumpContainer>();
			if (container.trumpVo != null)
			{
				setPetItemChuZhanUI(container.trumpVo.trumpId, false);
			}
			
			container.setTrumpVO(TrumpMode.Instance.GetTrumpByTrumpId(lingbaoId), false);
			setPetItemChuZhanUI(lingbaoId, true);
			setGroupdata();
		}
		
		private void setPetItemChuZhanUI(uint trumpId, bool boo)
		{
			GameObject petObj = NGUITools.FindChild(scrollView.gameObject, trumpId.ToString());
			if (petObj != null)
			{
				setGridItemChuZhan(petObj, boo);
			}
		}
		
		/// <summary>
		/// Switching the icon collider off while tagged stops the same pet from being clicked into
		/// a second slot.
		/// </summary>
		private void setGridItemChuZhan(GameObject petObj, Boolean boo)
		{
			NGUITools.FindChild(petObj, "head/tag").SetActive(boo);
			
			if (boo)
			{
				NGUITools.FindInChild<UISprite>(petObj, "head/tag").spriteName = "chuzhan";
			}
			
			NGUITools.FindInChild<BoxCollider>(petObj, "head/icon").enabled = !boo;
		}
		
		private void setGridItemAssist(GameObject petObj, Boolean boo)
		{
			NGUITools.FindChild(petObj, "head/tag").SetActive(boo);
			NGUITools.FindInChild<BoxCollider>(petObj, "head/icon").enabled = !boo;
			
			if (boo)
			{
				NGUITools.FindInChild<UISprite>(petObj, "head/tag").spriteName = "zhuzhenzhong";
			}
		}
		
		/// <summary>
		/// Clicking a filled slot empties it and untags the pet in the grid.
		/// </summary>
		private void onGroupHeadClick(GameObject go)
		{
			TrumpContainer container = go.GetComponent<TrumpContainer>();
			if (container != null && container.trumpVo != null)
			{
				setPetItemChuZhanUI(container.trumpVo.trumpId, false);
				container.setTrumpVO(null, false);
				setGroupdata();
			}
		}
		
		/// <summary>
		/// Slot objects are named "&lt;row&gt;/head&lt;col&gt;" from 1, so group[0][2] maps to
		/// "1/head3". Each slot's current container id is written back, and 0 when empty.
		/// </summary>
		private void setGroupdata()
		{
			IsGroupDataChange = true;
			LingBaoGroupVO vo = curGroupVO;
			
			for (int typeA = 0; typeA < vo.group.Count; typeA++)
			{
				for (int typeB = 0; typeB < vo.group[typeA].Count; typeB++)
				{
					GameObject pet = NGUITools.FindChild(left2Panel, (typeA + 1) + "/head" + (typeB + 1));
					TrumpContainer container = NGUITools.AddMissingComponent<TrumpContainer>(pet).initContainer(0.5f);
					if (container != null && container.trumpVo != null)
					{
						vo.group[typeA][typeB].lingbaoID = TrumpVo.long2int(container.trumpVo.Id);
					}
					else
					{
						vo.group[typeA][typeB].lingbaoID = 0;
					}
				}
			}
		}
		
		/// <summary>
		/// Fills each slot container from curGroupVO. Locked slots show "Lv." with their open level
		/// and take no clicks.
		/// </summary>
		private void showPetGroupInfo()
		{
			LingBaoGroupVO vo = curGroupVO;
			
			//遍历大小阵型
			for (int typeA = 0; typeA < vo.group.Count; typeA++)
			{
				for (int typeB = 0; typeB < vo.group[typeA].Count; typeB++)
				{
					GameObject head = NGUITools.FindChild(left2Panel, (typeA + 1) + "/head" + (typeB + 1));
					GameObject noteHead = NGUITools.FindChild(head, "lock");//位置未开启
					TrumpContainer container = NGUITools.AddMissingComponent<TrumpContainer>(head).initContainer(0.5f);
					if (vo.group[typeA][typeB].config.isOpen)
					{
						container.GetComponent<BoxCollider>().enabled = true;
						noteHead.SetActive(false);
						container.onClick = onGroupHeadClick;
						container.setTrumpVO(TrumpMode.Instance.GetTrumpById(vo.group[typeA][typeB].lingbaoID), false);
					}
					else
					{
						container.setTrumpId(0);
						container.GetComponent<BoxCollider>().enabled = false;
						noteHead.SetActive(true);
						NGUITools.FindInChild<UILabel>(noteHead, "txt").text = "Lv." + vo.group[typeA][typeB].config.openLv.ToString();
						container.onClick = null;
					}
				}
			}
		}
		
		/// <summary>
		/// The icon's grandparent is the grid item named by id. The pet goes into the first open
		/// empty slot; nothing happens when none is left.
		/// </summary>
		private void trumpIconOnClick(GameObject go)
		{
			uint id = uint.Parse(go.transform.parent.parent.name);
			TrumpContainer container = getCurentNoCZdata();
			if (container != null)
			{
				container.setTrumpVO(TrumpMode.Instance.GetTrumpByTrumpId(id), false);
				setPetItemChuZhanUI(id, true);
				setGroupdata();
			}
		}
		
		/// <summary>
		/// Scans rows then columns and returns the first open slot whose id is 0, or null when all
		/// are full or locked.
		/// </summary>
		private TrumpContainer getCurentNoCZdata()
		{
			IsGroupDataChange = true;
			LingBaoGroupVO vo = curGroupVO;
			
			TrumpContainer container = null;
			for (int typeA = 0; typeA < vo.group.Count; typeA++)
			{
				for (int typeB = 0; typeB < vo.group[typeA].Count; typeB++)
				{
					GameObject pet = NGUITools.FindChild(left2Panel, (typeA + 1) + "/head" + (typeB + 1));
					container = pet.GetComponent<TrumpContainer>();
					if (vo.group[typeA][typeB].config.isOpen && vo.group[typeA][typeB].lingbaoID == 0)
					{
						return container;
					}
				}
			}
			return null;
		}
	}
}
