/*
 * Drives the battle skill bar: Init finds the normal, transformed-body and pet-fight button panels
 * under the view, wires each button to a Call* handler, and HandleAfterOpenView then loads icons
 * and leaves at most one panel visible. Each frame Update redraws cooldown shades and countdown
 * labels from the matching SkillController arrays and, while a held attack button keeps _isAttack
 * set, sends a new attack request at most every 0.12 seconds. Skill presses pass shared gates
 * (disabled input, a locked slot in _canUse, charm, BattleView.Stop) before calling
 * RequestUseSkill. On the first guide map, _guideStage, monsterWave and GuideSkillOpen keep
 * buttons locked, hold monster refreshes and unlock buttons one at a time with an effect and a
 * guide trigger.
 */
using System;
using com.game.ui;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Assets.Scripts.com.game.module.TrumpFight;
using com.game.data;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.module.effect;
using com.game.module.TrumpFight;
using com.game.vo;
using com.net.debug;
using Holoville.HOTween;
using Com.Game.Module.Manager;
using com.game.module.map;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.module.fight.vo;
using com.game.module.battle.view;
using com.u3d.bases.controller;
using com.u3d.bases.display.character;

namespace com.game.module.battle
{
	public class BattleSkillsView : SimpleView
	{
		#region 技能按钮
		Button _btnSkill1;
		Button _btnSkill2;
		Button _btnSkill3;
		Button _btnSkill4;
		Button _btnAttack;
        /// <summary>
        /// Pet skill items, matched by position to the entries of the player's PetList in
        /// SetSkillIcon and Update, so item i always shows pet i.
        /// </summary>
        public PetSkillItem[] btnSkillTrumpArr;
        public PetSkillItem btnSkillTrump;
        public PetSkillItem btnSkillTrump2;
		GameObject _skill1Cd;
		GameObject _skill2Cd;
		GameObject _skill3Cd;
		GameObject _skill4Cd;
		UILabel _skill1CdTimeLabel;
		UILabel _skill2CdTimeLabel;
		UILabel _skill3CdTimeLabel;
		UILabel _skill4CdTimeLabel;
		UISprite _skill1Icon;
		UISprite _skill2Icon;
		UISprite _skill3Icon;
		UISprite _skill4Icon;

		/// <summary>
		/// These arrays are filled in Init in button order 1..4; entry i in each belongs to
		/// SkillController cooldown slot i+4, the same slot CallSkill requests for that button.
		/// </summary>
		GameObject[] _skillCdGameObjects;
		Button[] _skillButtons;
		Button[] _skillTrumpButtons;
		UILabel[] _skillCdTimeLabels;
		UISprite[] _skillIcons;
		UISprite[] _skillTrumpIcons;
		UISprite _normalAttackIcon;
		/// <summary>
		/// Grids of SkillUsedTagSize rows by SkillUsedTagSubSize tags, built only for skill buttons
		/// 1 and 2; a Wai entry is a "useN" object and the Nei entry with the same indices is its
		/// "used" child.
		/// </summary>
		GameObject[][] _skillUsedTagWai;
		GameObject[][] _skillUsedTagNei;
		private const int SkillUsedTagSize = 2;               //技能果子图标个数（不包括通用攻击&气攻击)
        public const int SkillUsedTagSubSize = 3;
		/// <summary>
		/// Six entries: 0..3 hold the skill buttons and 5 holds the first pet skill button; entry 4
		/// of the old positions is never filled.
		/// </summary>
		Vector3[] _skillOldPositions;
		Vector3[] _skillNewPositions;
		private MeAiController _meAiController;
		UISprite _normalAttackIconTrump;
		UISprite _skill1IconTrump;
		UISprite _skill2IconTrump;
		UISprite _skill3IconTrump;
		Button _btnAttackTrump;
		Button _btnSkill1Trump;
		Button _btnSkill2Trump;
		UILabel _skill1CdTimeLabelTrump;
		UILabel _skill2CdTimeLabelTrump;
		UILabel[] _skillCdTimeLabelsTrump;
		GameObject _skill1CdTrump;
		GameObject _skill2CdTrump;
		/// <summary>
		/// Usability per button slot, checked by CallSkill and CallPetSkill (useIndex n reads slot
		/// n-1, useIndex 0 reads slot 4). SetSkillIcon, MeChangeBody and updatePetSkill all write
		/// it, so it reflects whichever panel loaded its icons last.
		/// </summary>
		bool[] _canUse = new bool[5];
		/// <summary>
		/// Set by Update when a cooldown has just started and cleared when it reaches zero.
		/// </summary>
		bool[] _isIncd = new bool[5];

		UILabel[] _skillCdTimeLabelsChange;
		GameObject _skill1CdChange;
		UILabel _skill1CdTimeLabelChange;
		UISprite _skill1IconChange;
		GameObject _skill2CdChange;
		UILabel _skill2CdTimeLabelChange;
		UISprite _skill2IconChange;
		Button _btnAttackChange;
		Button _btnSkill1Change;
		Button _btnSkill2Change;
		UISprite _normalAttackIconChange;
		UISprite[] _skillIconsChange;
		UISlider sliderChange;
		public GameObject skillObj;
		public GameObject skillObjChange;
		public GameObject skillObjTrump;
		/// <summary>
		/// _isChangingState blocks a second switch while the 0.01 s timer of doChangeSkillState is
		/// pending; LoadSkillIcon cancels that timer through _changingStateHandle and puts
		/// _skillButtonState back to 1.
		/// </summary>
		bool _isChangingState=false;
		vp_Timer.Handle _changingStateHandle;
		int _skillButtonState=1;

		/// <summary>
		/// Stored on the BattleView singleton instead of this view. -1 means no guide, 0 is set
		/// when a guide map is entered, 4 means cancelled; CheckGuide answers true below 4 and
		/// CanRefreshMonster needs a value above 0.
		/// </summary>
		private int _guideStage
		{
			get {return Singleton<BattleView>.Instance._guideStage;}
			set {Singleton<BattleView>.Instance._guideStage=value;}
		}

		/// <summary>
		/// Button the guide currently points at; CheckGuideSkill clears it when that button is
		/// pressed.
		/// </summary>
		public GameObject _currentGuideSkillBtn;
		/// <summary>
		/// Fetched lazily as "SkillIcon" by LoadSkillIcon or updatePetSkill, or set by LoadAtlas;
		/// all icon assignments reuse it.
		/// </summary>
		UIAtlas _skillAtlas;
		#endregion
		#region 流程
		/// <summary>
		/// Paths are looked up once here. The order matters: InitSkillIcon needs the four skill
		/// icons, _normalAttackIconChange and btnSkillTrump to exist already, so it runs only after
		/// they are found.
		/// </summary>
		protected override void Init()
		{
			skillObj = FindChild("jineng");
			skillObjChange = FindChild("jineng_change");
			skillObjTrump = FindChild("jineng_trump");
			_btnAttackTrump =FindInChild<Button>("jineng_trump/btn_bigjineng");
			_btnSkill1Trump = FindInChild<Button>("jineng_trump/btn_jineng1");
			_btnSkill2Trump = FindInChild<Button>("jineng_trump/btn_jineng2");
			_skillTrumpButtons = new Button[] {_btnSkill1Trump,_btnSkill2Trump};
			// Pet buttons 1 and 2 request skill types 1 and 2 on the controlled pet and use
			// _canUse slots 0 and 1.
			_btnSkill1Trump.onClick += (go) => CallPetSkill(go, 1,1);
			_btnSkill2Trump.onClick += (go) =>CallPetSkill(go, 2,2);
			// Attack buttons listen to onPress rather than onClick so that holding the button
			// keeps _isAttack true and Update repeats the attack.
			_btnAttackTrump.onPress += CallPetAttack;
			_normalAttackIconTrump = FindInChild<UISprite>("jineng_trump/btn_bigjineng/icon");
			_skill1IconTrump = FindInChild<UISprite>("jineng_trump/btn_jineng1/icon");
			_skill2IconTrump = FindInChild<UISprite>("jineng_trump/btn_jineng2/icon");
			_skillTrumpIcons = new UISprite[]{_skill1IconTrump, _skill2IconTrump};
			_skill1CdTrump = FindChild("jineng_trump/btn_jineng1/CD/CD_shade");
			_skill2CdTrump = FindChild("jineng_trump/btn_jineng2/CD/CD_shade");
			_skill1CdTimeLabelTrump = FindInChild<UILabel>("jineng_trump/btn_jineng1/CD/txt");
			_skill2CdTimeLabelTrump = FindInChild<UILabel>("jineng_trump/btn_jineng2/CD/txt");
			_skillCdTimeLabelsTrump = new UILabel[]{_skill1CdTimeLabelTrump, _skill2CdTimeLabelTrump};

			_skill1CdChange = FindChild("jineng_change/btn_jineng2/CD/CD_shade");
			_skill1CdTimeLabelChange = FindInChild<UILabel>("jineng_change/btn_jineng2/CD/txt");
			_skill1IconChange = FindInChild<UISprite>("jineng_change/btn_jineng2/icon");
			_skill2CdChange = FindChild("jineng_change/btn_jineng3/CD/CD_shade");
			_skill2CdTimeLabelChange = FindInChild<UILabel>("jineng_change/btn_jineng3/CD/txt");
			_skill2IconChange = FindInChild<UISprite>("jineng_change/btn_jineng3/icon");

			_btnAttackChange = FindInChild<Button>("jineng_change/btn_bigjineng");
			_btnSkill1Change = FindInChild<Button>("jineng_change/btn_jineng2");
			_btnSkill2Change = FindInChild<Button>("jineng_change/btn_jineng3");
			_normalAttackIconChange = FindInChild<UISprite>("jineng_change/btn_bigjineng/icon");
			sliderChange = FindInChild<UISlider>("jineng_change/silder");
			sliderChange.value= 1.0f;
			_skillCdTimeLabelsChange = new UILabel[]{_skill1CdTimeLabelChange, _skill2CdTimeLabelChange};
			// The transformed panel's attack button shares CallAttack and the held-attack loop
			// with the normal panel.
			_btnAttackChange.onPress += CallAttack;
			_btnSkill1Change.onClick += (go) => CallSkillChange(go, 1);
			_btnSkill2Change.onClick += (go) => CallSkillChange(go,2);
			_skillIconsChange = new UISprite[]{_skill1IconChange, _skill2IconChange};
		
			_btnSkill1 = FindInChild<Button>("jineng/btn_jineng1");
			_btnSkill2 = FindInChild<Button>("jineng/btn_jineng2");
			_btnSkill3 = FindInChild<Button>("jineng/btn_jineng3");
			_btnSkill4 = FindInChild<Button>("jineng/btn_jineng4");
			_btnAttack = FindInChild<Button>("jineng/btn_bigjineng");
            btnSkillTrump = new PetSkillItem();
            btnSkillTrump.buildView(FindChild("jineng/btn_jinent_trump"));
            btnSkillTrump2 = new PetSkillItem();
            btnSkillTrump2.buildView(FindChild("jineng/btn_jinent_trump2"));
            btnSkillTrumpArr = new PetSkillItem[] { btnSkillTrump, btnSkillTrump2 };
			_btnSkill1.NotNotifyClickStatic= _btnAttack.NotNotifyClickStatic= _btnSkill4.NotNotifyClickStatic= _btnSkill3.NotNotifyClickStatic= _btnSkill2.NotNotifyClickStatic=_btnSkill1.NotNotifyClickStatic = true;
			// Button n requests skill type n+3 (4..7) and checks _canUse slot n-1.
			_btnSkill1.onClick += (go) => CallSkill(go, 4,1);
			_btnSkill2.onClick += (go) => CallSkill(go, 5,2);
			_btnSkill3.onClick += (go) => CallSkill(go, 6,3);
			_btnSkill4.onClick += (go) => CallSkill(go, 7,4);


            btnSkillTrump.OnClick = CallTrumpSkill;
            btnSkillTrump2.OnClick = CallTrumpSkill;
            _btnAttack.onPress += CallAttack;
			_skill1Cd = FindChild("jineng/btn_jineng1/CD/CD_shade");
			_skill2Cd = FindChild("jineng/btn_jineng2/CD/CD_shade");
			_skill3Cd = FindChild("jineng/btn_jineng3/CD/CD_shade");
			_skill4Cd = FindChild("jineng/btn_jineng4/CD/CD_shade");
			_skill1CdTimeLabel = FindChild("jineng/btn_jineng1/CD/txt").GetComponent<UILabel>();
			_skill2CdTimeLabel = FindChild("jineng/btn_jineng2/CD/txt").GetComponent<UILabel>();
			_skill3CdTimeLabel = FindChild("jineng/btn_jineng3/CD/txt").GetComponent<UILabel>();
			_skill4CdTimeLabel = FindChild("jineng/btn_jineng4/CD/txt").GetComponent<UILabel>();
			_skill1Icon = FindChild("jineng/btn_jineng1/icon").GetComponent<UISprite>();
			_skill2Icon = FindChild("jineng/btn_jineng2/icon").GetComponent<UISprite>();
			_skill3Icon = FindChild("jineng/btn_jineng3/icon").GetComponent<UISprite>();
			_skill4Icon = FindChild("jineng/btn_jineng4/icon").GetComponent<UISprite>();
			_normalAttackIcon = FindChild("jineng/btn_bigjineng/icon").GetComponent<UISprite>();
			InitSkillIcon();
			_skillCdGameObjects = new GameObject[] {_skill1Cd, _skill2Cd, _skill3Cd, _skill4Cd};
			_skillButtons= new Button[] {_btnSkill1, _btnSkill2, _btnSkill3, _btnSkill4};
			_skillCdTimeLabels = new UILabel[] {
				_skill1CdTimeLabel, 
				_skill2CdTimeLabel, 
				_skill3CdTimeLabel,
				_skill4CdTimeLabel
			};
			// Tag object paths follow "jineng/btn_jineng{i+1}/use{j+1}", with "/used" appended for
			// the inner object.
			_skillUsedTagNei = new GameObject[SkillUsedTagSize][];
			_skillUsedTagWai = new GameObject[SkillUsedTagSize][];
			for (int i = 0; i < SkillUsedTagSize; i++)
			{
				_skillUsedTagWai[i] = new GameObject[SkillUsedTagSubSize];
				_skillUsedTagNei[i] = new GameObject[SkillUsedTagSubSize];
				for (int j = 0; j < SkillUsedTagSubSize; j++)
				{
					_skillUsedTagWai[i][j] = FindChild("jineng/btn_jineng" + (i + 1) + "/use" + (j + 1));
					_skillUsedTagNei[i][j] = FindChild("jineng/btn_jineng" + (i + 1) + "/use" + (j + 1) + "/used");
				}
			}
			// Created last; HandleAfterOpenView and OnRegiest show it, and Update ticks it every
			// frame.
			mpBottle = new BattleMpBottle();
			mpBottle.buildView(FindChild("jineng/btn_MP"));
		}

		/// <summary>
		/// Does nothing while the view is missing or inactive, and ignores positions outside the
		/// grid. Only the outer objects are turned off; their "used" children go dark with them
		/// because an inactive parent hides its children in Unity.
		/// </summary>
		public void HideSkillUsedTag(int skillPosition)
		{
			if (view == null || !view.activeSelf)
			{
				return;
			}
			if (skillPosition < _skillUsedTagWai.Length)
			{
				GameObject[] objects = _skillUsedTagWai[skillPosition];
				foreach (GameObject go in objects)
				{
					go.SetActive(false);
				}
			}
		}

        /// <summary>
        /// position is the index of the last filled tag and must lie in 0..SkillUsedTagSubSize-1.
        /// Example: position 1 shows all three outer tags and fills tags 0 and 1, leaving tag 2
        /// empty; position 2 fills all three, then hides the row after 0.5 s.
        /// </summary>
        public void ShowSkillUsedTag(int skillPosition, int position)
		{
            if (view == null || !view.activeSelf)
            {
                return;
            }
			if (skillPosition < _skillUsedTagWai.Length)
			{
				//如果是战剑大开战刃，则不显示
				if (MeVo.instance.job == 2 && skillPosition != 1)
				{
					return;
				}
				//如果是战亡大开镜子，则不显示
				if (MeVo.instance.job == 3 && skillPosition != 0)
				{
					return;
				}
				for (int i = 0; i <= position; i++)
				{
					_skillUsedTagWai[skillPosition][i].SetActive(true);
					_skillUsedTagNei[skillPosition][i].SetActive(true);
				}
				for (int i = position + 1; i < SkillUsedTagSubSize; i++)
				{
					_skillUsedTagWai[skillPosition][i].SetActive(true);
					_skillUsedTagNei[skillPosition][i].SetActive(false);
				}
				if(position==SkillUsedTagSubSize - 1)
				{
                    vp_Timer.In(0.5f, () =>
                    {
                        HideSkillUsedTag(skillPosition);
                    });
				}
			}
		}
		/// <summary>
		/// Hides all three panels so the caller can turn on just one of them.
		/// </summary>
		void hideSkillObj()
		{
			skillObjChange.SetActive(false);
			skillObj.SetActive(false);
			skillObjTrump.SetActive(false);
		}
		/// <summary>
		/// Icons load before the panels are hidden. A pet-fight map shows the pet panel; otherwise,
		/// unless the map IsZiFu, MeChangeBody picks the transformed panel or the normal one; on an
		/// IsZiFu map all three stay hidden. Used tags are then cleared row by row.
		/// </summary>
		public void HandleAfterOpenView()
		{
			Show();
			LoadSkillIcon();
			hideSkillObj();
			if (MapParser.Instance.isPetFightMap)
			{
				skillObjTrump.SetActive(true);
			}
			else if (!MapParser.Instance.IsZiFu)
			{
                MeChangeBody(MeVo.instance.ChangedBody && MeVo.instance.ChangedTargetType ==1);
			}
			for (int i = 0; i < _skillUsedTagWai.Length; i++)
			{
				HideSkillUsedTag(i);
			}
			mpBottle.Show();
		}

		/// <summary>
		/// Sends a release to CallAttack, which clears _isAttack unless BattleView.Stop is set, in
		/// which case the handler returns before touching it.
		/// </summary>
		public void ResetUi()
		{
			//强行取消技能按下状态
			_btnAttack.onPress(_btnAttack.gameObject, false);
		}
		/// <summary>
		/// Skipped on IsZiFu and pet-fight maps. Any pending switch from doChangeSkillState is
		/// cancelled and the state reset to 1; outside half-auto mode the saved button positions
		/// are restored, the half-entrust highlight is hidden and the attack button is shown before
		/// icons are refreshed.
		/// </summary>
		void LoadSkillIcon()
		{
			if (MapParser.Instance.IsZiFu)
			{
				return;
			}
			if (MapParser.Instance.isPetFightMap)
			{
				return;
			}
			if (_isChangingState)
			{
				_isChangingState = false;
				if (_changingStateHandle != null)
				{
					_changingStateHandle.Cancel();
					_changingStateHandle=null;
				}
			}
			_skillButtonState = 1;
			if(!Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				for (int i = 0; i < _skillIcons.Length; ++i)
				{
					_skillIcons[i].transform.parent.transform.localPosition = _skillOldPositions[i];
				}
				btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition = _skillOldPositions[5];
				Singleton<BattleView>.Instance.HalfEntrustBtn.highLight.SetActive(false);
				_btnAttack.SetActive(true);
			}

			if (_skillAtlas == null)
			{
				_skillAtlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			}
			SetSkillIcon();
		}

		/// <summary>
		/// 战斗过程中，能习得的技能变更时，重置技能图标
		/// </summary>
		void SetSkillIcon()
		{
			// Needs the player's SkillController, which also supplies the cooldown totals reset at
			// the end.
			if (AppMap.Instance.me == null || AppMap.Instance.me.Controller == null || AppMap.Instance.me.Controller.SkillController == null)
			{
				return;
			}
			if (MapParser.Instance.IsZiFu)
			{
				return;
			}
			if (MapParser.Instance.isPetFightMap)
			{
				return;
			}
			// The default attack icon is the job number followed by "000", e.g. job 2 gives
			// "2000"; an active FightSpirit replaces it with the icon of its first skill.
			_normalAttackIcon.spriteName =  _normalAttackIconChange.spriteName = MeVo.instance.job + "000";
			List<UInt32> skilllist = new List<UInt32>();
			if (MeVo.instance.FightSpirit == null)
			{
				skilllist.AddRange(MeVo.instance.skills);
			}
			else
			{
				skilllist.AddRange(MeVo.instance.FightSpirit.skills);
				SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(MeVo.instance.FightSpirit.skills[0]);
				_normalAttackIcon.spriteName = _normalAttackIconChange.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture);
			}
			_normalAttackIcon.atlas = _skillAtlas;
			// Loops over the four skill buttons: button i shows skill list entry i+1, since entry
			// 0 is the attack. Example: a three-entry list unlocks buttons 0 and 1 and locks
			// buttons 2 and 3 with "suo23"; a zero id locks its button too.
			for (int i = 0; i < SkillUsedTagSize + 2; i++)
			{
				var icon = _skillIcons[i];
				icon.atlas = _skillAtlas;
				int skillId = i + 1;
				if (skilllist.Count > skillId && skilllist[skillId] != 0)
				{
					SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skilllist[skillId]);
					icon.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture);
					_canUse[i] = true;
				}
				else
				{
					_canUse[i] = false;
					icon.spriteName = "suo23";
				}
			}
			AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();

			List<PetDisplay> skillPetList = AppMap.Instance.me.PetList;
            // Every pet item is hidden first, then each pet in the list is either kept hidden
            // (null entry or first guide map) or given its icon through UpdateIcon.
            foreach (var vo in this.btnSkillTrumpArr)
            {
                vo.Hide();
            }
			for (int i = 0; i < skillPetList.Count; i++)
			{
				PetDisplay pet = skillPetList[i];
				PetSkillItem petSkillItem = btnSkillTrumpArr[i];
                if (pet == null || Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					petSkillItem.Hide();
				}
                else
				{
					petSkillItem.UpdateIcon(pet, _skillAtlas);
				}
			}
		}
		void InitSkillIcon()
		{
			// The original local positions of each button (the icon's parent) are saved so
			// LoadSkillIcon can put them back.
			_skillIcons = new UISprite[] { _skill1Icon, _skill2Icon, _skill3Icon, _skill4Icon };
			_normalAttackIcon.spriteName = _normalAttackIconChange.spriteName = MeVo.instance.job + "000";
			_skillOldPositions = new Vector3[6];
			_skillNewPositions = new Vector3[6];
			for (int i = 0; i < _skillIcons.Length; ++i)
			{
				_skillOldPositions[i] = _skillIcons[i].transform.parent.transform.localPosition;
			}
			_skillOldPositions[5]=btnSkillTrump._skillTrumpIcon.transform.parent.transform.localPosition;
			for (int i = 0; i < _skillIcons.Length; ++i)
			{
				// New positions stack the four buttons in a column at x -50.6, 83 units apart:
				// button 0 at y 46, button 3 at y 295.
				_skillNewPositions[i] = new Vector3(-50.6f, 46.0f + 83*i, 0);
			}
			_skillNewPositions[5] = _skillNewPositions[4];
			_skillNewPositions[4] = new Vector3(-137.6f, 46.0f, 0);
		}
		/// <summary>
		/// Switches the bar to match the half-auto mode in two steps: state 1 to 2 disables the
		/// attack button, state 2 to 1 enables it. After the 0.01 s delay the method calls itself,
		/// so if the mode flipped during the delay it switches straight back; with the mode
		/// unchanged, the second call finds nothing to do.
		/// </summary>
		public void doChangeSkillState()
		{
			if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
			{
				if (_skillButtonState == 1 && !_isChangingState)
				{
					_isChangingState = true;
					_changingStateHandle = new vp_Timer.Handle();
					setAttackBtnEnable(_btnAttack, false);
					vp_Timer.In(0.01f, ()=>{
						_changingStateHandle = null;
						_skillButtonState = 2;
						_isChangingState = false;
						doChangeSkillState();
					}, _changingStateHandle);
				}

			}
			else
			{
				if(_skillButtonState == 2 && !_isChangingState)
				{
					_isChangingState = true;
					_changingStateHandle = new vp_Timer.Handle();
					setAttackBtnEnable(_btnAttack, true);
					vp_Timer.In(0.01f, ()=>{
						_changingStateHandle = null;
						_skillButtonState = 1;
						_isChangingState = false;
						
						// Re-applies the guide lock to the attack button in case the guide has not
						// opened it yet.
						ShowSkillByGuide(_btnAttack, true, (int)eSkillType.ATTACK);
						doChangeSkillState();
					}, _changingStateHandle);
				}
			}
		}

		/// <summary>
		/// Scans cooldown slots i+3 for a range of i chosen by the map phase and points the guide
		/// at button i-1 for the first slot whose cooldown has run out; if none are ready the
		/// current guide button is left as it was.
		/// </summary>
		void GetCanUseSkillBtn()
		{
			var leftCds = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			if (MapMode.CUR_MAP_PHASE == 1)
			{
				for (int i = 1; i < 3; i++)
				{
					if (leftCds[i + 3] <= 0)
					{
						_currentGuideSkillBtn = _skillButtons[i - 1].gameObject;
						return;
					}
				}
				if (leftCds[8] <= 0)
				{
					_currentGuideSkillBtn = _skillButtons[4].gameObject;
				}
			}
			else
			{
				for (int i = 3; i < 6; i++)
				{
					if (leftCds[i + 3] <= 0)
					{
						_currentGuideSkillBtn = _skillButtons[i - 1].gameObject;
						return;
					}
				}
				
			}
		}

		public void CheckGuideSkill(GameObject go)
		{
			if (_currentGuideSkillBtn != null)
			{
				// Comparing against .gameObject of a GameObject yields the object itself, so this
				// is a plain identity check.
				if (go == _currentGuideSkillBtn.gameObject)
				{
					_currentGuideSkillBtn = null;
					ShowGuideText(false,string.Empty);
				}
			}
		}
		
		/// <summary>
		/// Clears _isAttack first so a held attack does not carry across the panel switch. For the
		/// transformed panel, learned skill list entries 1 and 2 fill the two skill buttons and
		/// entry 0 the attack button, each using the icon id with "00" appended; with value false
		/// SetSkillIcon reloads the normal icons.
		/// </summary>
		public void MeChangeBody(bool value, float time = 0)
		{
			_isAttack = false;
			skillObjChange.SetActive(value);
			skillObj.SetActive(!value);
			if (value)
			{
				List<uint> skilllist = AppMap.Instance.me.Controller.SkillController.LearnedSkillList;
				for (int i = 0; i < SkillUsedTagSize; i++)
				{
					var icon = _skillIconsChange[i];
					icon.atlas = _skillAtlas;
					if (skilllist[i + 1] != 0)
					{
						SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skilllist[i + 1]);
						icon.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture) + "00";
						_canUse[i] = true;
					}
					else
					{
						_canUse[i] = false;
						icon.spriteName = "suo23";
					}
				}
				AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
				//通用攻击
				var attackIcon = NGUITools.FindInChild<UISprite>(_btnAttackChange.gameObject, "icon");
				attackIcon.atlas = _skillAtlas;
				SysSkillBaseVo attackSkillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skilllist[0]);
                attackIcon.spriteName = attackSkillVo.icon.ToString(CultureInfo.InvariantCulture) + "00";


				// Timed transforms show the slider full and tween it to 0 over time seconds; any
				// other trigger type hides it.
				if (MeVo.instance.ChangedTriggerType == (int)SwitchBody.TriggerType.TIME_TYPE)
				{
					sliderChange.SetActive(true);
					sliderChange.value = 1f;
					TweenSlider.Begin(sliderChange.gameObject, time, 0, UITweener.Style.Once);
				}
				else
				{
					sliderChange.SetActive(false);
				}
			}
			else
			{
				SetSkillIcon();
			}
		}

		/// <summary>
		/// Runs only while the pet panel is active and a current pet with a controller exists on a
		/// pet-fight map. Cooldown shades are left/total for pet slots 1 and 2; labels show
		/// (int)(left+1), e.g. 2.3 s left shows 3, and only while the slot's ratio is exactly 1.
		/// </summary>
		void updatePetSkill()
		{
			if (!skillObjTrump.activeSelf)
			{
				return;
			}
            PetDisplay curPet = null;
            if (MapParser.Instance.isPetFightMap)
            {
                curPet = TrumpFightHelpClass.Instance.curPet;
            }
            if (curPet == null || curPet.Controller == null)
			{
				return;
			}
			float[] leftCds = curPet.Controller.SkillController.LeftCdTimes;
			float[] leftCdRatios = curPet.Controller.SkillController.LeftCdTimeRadio;
			float[] totalCds = curPet.Controller.SkillController.TotalCdTimes;
			_skill1CdTrump.GetComponent<UISprite>().fillAmount = leftCds[1]/totalCds[1];
			_skill2CdTrump.GetComponent<UISprite>().fillAmount = leftCds[2]/totalCds[2];
			for (int i=0;i<SkillUsedTagSize;i++)
			{
				if (leftCds[i + 1] > 0)
				{
					if (leftCdRatios[i + 1] != 1)
					{
						_skillCdTimeLabelsTrump[i].gameObject.SetActive(false);
					}
					else
					{
						_skillCdTimeLabelsTrump[i].gameObject.SetActive(true);
						_skillCdTimeLabelsTrump[i].text = (int)(leftCds[i + 1] + 1) + "";
					}
				}
				else
				{
					_skillCdTimeLabelsTrump[i].gameObject.SetActive(false);
				}
			}
			//初始化，如果不是上次设置的目标则重置图标
			controlPet = curPet;
			// Icons reload only when TrumpFightHelpClass raises needUpdatePet; the flag is cleared
			// at once so the reload happens once per request.
			if (!TrumpFightHelpClass.Instance.needUpdatePet)
			{
				return;
			}
			TrumpFightHelpClass.Instance.needUpdatePet = false;
			if (_skillAtlas == null)
			{
				_skillAtlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
			}

			List<uint> skilllist = curPet.Controller.SkillController.LearnedSkillList;
			for (int i = 0; i < SkillUsedTagSize; i++)
			{
				var icon = _skillTrumpIcons[i];
				icon.atlas = _skillAtlas;
				int skillId = i + 1;
				// Closed skills hide their button entirely instead of showing a lock icon.
				if (CheckSkillOpen(curPet, skilllist[skillId]))
				{
					SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skilllist[skillId]);
					icon.spriteName = skillVo.icon.ToString(CultureInfo.InvariantCulture) + "00";
					_canUse[i] = true;
					_skillTrumpButtons[i].SetActive(true);
				}
				else
				{
					_canUse[i] = false;
					_skillTrumpButtons[i].SetActive(false);
				}
			}
			AppMap.Instance.me.Controller.SkillController.InitTotalCdTime();
			//通用攻击
			var attackIcon = NGUITools.FindInChild<UISprite>(_btnAttackTrump.gameObject, "icon");
			attackIcon.atlas = _skillAtlas;
			SysSkillBaseVo attackSkillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skilllist[0]);
            attackIcon.spriteName = attackSkillVo.icon.ToString(CultureInfo.InvariantCulture) + "00";

		}

		/// <summary>
		/// Returns isOpen for the first entry of the pet's normalSkillList with this id; an id not
		/// in the list counts as open.
		/// </summary>
		bool CheckSkillOpen(PetDisplay pet, uint skillId)
		{
			List<TrumpNormalSkillVo> vos = pet.GetMeVoByType<TrumpVo>().normalSkillList;
			for (int i = 0; i < vos.Count; i++)
			{
				if (vos[i].id == skillId)
				{
					return vos[i].isOpen;
				}
			}
			return true;
		}
		/// <summary>
		/// Mirrors the pet cooldown display for the player's transformed panel, reading player
		/// slots 1 and 2 with the same label rules.
		/// </summary>
		void UpdateChangeBodySkill()
		{
			if (!skillObjChange.activeSelf)
			{
				return;
			}
			float[] leftCds = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
			float[] leftCdRatios = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
			float[] totalCds = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
			_skill1CdChange.GetComponent<UISprite>().fillAmount = leftCds[1] / totalCds[1];
			_skill2CdChange.GetComponent<UISprite>().fillAmount = leftCds[2] / totalCds[2];
			for (int i = 0; i < SkillUsedTagSize; i++)
			{
				if (leftCds[i + 1] > 0)
				{
					if (leftCdRatios[i + 1] != 1)
					{
						_skillCdTimeLabelsChange[i].gameObject.SetActive(false);
					}
					else
					{
						_skillCdTimeLabelsChange[i].gameObject.SetActive(true);
						_skillCdTimeLabelsChange[i].text = (int)(leftCds[i + 1] + 1) + "";
					}
				}
				else
				{
					_skillCdTimeLabelsChange[i].gameObject.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Subscribed to SkillMode.dataUpdated in OnRegiest; only codes 1 and 3 sent by SkillMode
		/// itself refresh the icons, every other event is ignored.
		/// </summary>
		void UpdateSkillPos(object sender, int code)
		{
			if (sender == Singleton<SkillMode>.Instance)
			{
				if (code == 3 || code == 1)
				{
					SetSkillIcon();
				}
			}
		}
		/// <summary>
		/// Only the first atlas delivered is kept; later calls change nothing.
		/// </summary>
		void LoadAtlas(UIAtlas atlas)
		{
			if (_skillAtlas == null)
			{
				_skillAtlas = atlas;
				SetSkillIcon();
			}
		}

		//显示技能引导
		public void ShowSkillGuide(int index)
		{
			ShowGuideText(false,string.Empty);
			int skillIndex = 0;
			// Indices 1..4 pick a skill button directly. Any other value derives the button from
			// the monster wave: wave 1 gives the attack button, waves 2..4 give skills 1..3, and
			// everything else gives skill 4.
			if (index > 0 && index <= _skillButtons.Length)
			{
				_currentGuideSkillBtn = _skillButtons[index - 1].gameObject;
				skillIndex = index;
			}
			else
			{
				
				//防止增加新数值的时候没加这里
				if(monsterWave == 1)
				{
					skillIndex = 0;
				}
				else if(monsterWave == 2)
				{
					skillIndex = 1;
				}
				else if(monsterWave == 3)
				{
					skillIndex = 2;
				}
				else if(monsterWave == 4)
				{
					skillIndex = 3;
				}
				else
				{
					skillIndex = 4;
				}
				_currentGuideSkillBtn = GetSkillBtnByIndex(skillIndex).gameObject;
			}
			// 显示技能开启飞行特效（到对应的位置）
			EffectMgr.Instance.CreateUIEffect("30059", _currentGuideSkillBtn.transform.position, null, true, effectObj =>
			                                                                    {
				                                                                    SkillOpenEffectCreatedCallback(effectObj, skillIndex);
			                                                                    });
		}

		/// <summary>
		/// 0 gives the attack button, 1..3 skill buttons 1..3, and any other value, negatives
		/// included, skill button 4.
		/// </summary>
		Button GetSkillBtnByIndex(int skillIndex)
		{
			switch (skillIndex)
			{
				case 0:
					return _btnAttack;
				case 1:
					return _btnSkill1;
				case 2:
					return _btnSkill2;
				case 3:
					return _btnSkill3;
				default:
					return _btnSkill4;
			}
		}

		// 技能开启特效创建后，0.3秒后执行按钮飞行完成回调
		void SkillOpenEffectCreatedCallback(GameObject effectObj, int skillIndex)
		{
            vp_Timer.In(0.3f, () =>
            {
                ButtonFlyCallBack(skillIndex);
            });
		}

		//如果新的技能先开了，则低级的技能也需显示出来
		void CheckLowSkillOpen(int skillIndex)
		{
			if (skillIndex > (int)eSkillType.QI_ATTACK)
			{
				return;
			}
			for (int i = 0; i < skillIndex; i++)
			{
				if (!Singleton<GuideSkillOpen>.Instance.IsSkillOpen(i))
				{
					Singleton<GuideSkillOpen>.Instance.SetSkillOpen(i);
					ShowSkillByGuide(GetSkillBtnByIndex(i), true, i);
				}
			}
		}
		
		// 技能按钮飞到指定位置
		void ShowButtonFly(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index);
			if (_currentGuideSkillBtn == null)
			{
				return;
			}
			_currentGuideSkillBtn.SetActive(true);
			ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
			Vector3 oldScale = _currentGuideSkillBtn.transform.localScale;
			Vector3 targetPos = GetSkillTargetPos(_currentGuideSkillBtn);
			_currentGuideSkillBtn.transform.position = Vector3.zero;
			var s = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo));
			s.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(oldScale.x * 2, oldScale.y * 2, oldScale.z * 2))));
			s.Append(HOTween.To(_currentGuideSkillBtn.transform, 0.5f, new TweenParms().Prop("localScale", oldScale).Delay(0.5f)));
			s.Play();
		}

		/// <summary>
		/// Returns the local position of the matching attack or skill button, falling back to the
		/// attack button for any other object.
		/// </summary>
		Vector3 GetSkillTargetPos(GameObject guideObj)
		{
			if (guideObj == _btnAttack.gameObject)
			{
				return _btnAttack.gameObject.transform.localPosition;
			}
			for (int i = 0; i < _skillButtons.Length; i++)
			{
				
				if (guideObj == _skillButtons[i].gameObject)
				{
					return _skillButtons[i].gameObject.transform.localPosition;
				}
			}
			return _btnAttack.gameObject.transform.localPosition;
		}

		// 技能按钮飞行完成后回调
		void ButtonFlyCallBack(int index)
		{
			Singleton<GuideSkillOpen>.Instance.SetSkillOpen(index);
			if (_currentGuideSkillBtn == null)
			{
				return;
			}
			_currentGuideSkillBtn.SetActive(true);
			CheckLowSkillOpen(index);
			ShowSkillByGuide(_currentGuideSkillBtn.GetComponent<Button>(), true, index);
			Singleton<GuideView>.Instance.CloseView();
			if (_currentGuideSkillBtn == _btnAttack.gameObject)
			{
				GuideBase.TriggerGuideForTest(101);
			}
			else if (_currentGuideSkillBtn == _btnSkill1.gameObject)
			{
				GuideBase.TriggerGuideForTest(102);
			}
			else if (_currentGuideSkillBtn == _btnSkill2.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideBase.TriggerGuideForTest(103);
				}
				else
				{
					GuideBase.TriggerGuideForTest(106);
				}
			}
			else if (_currentGuideSkillBtn == _btnSkill3.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideBase.TriggerGuideForTest(104);
				}
				else
				{
					GuideBase.TriggerGuideForTest(107);
					
				}
			}
			else if (_currentGuideSkillBtn == _btnSkill4.gameObject)
			{
				if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
				{
					GuideBase.TriggerGuideForTest(105);
				}
				else
				{
					GuideBase.TriggerGuideForTest(108);
				}
			}
			else
			{
				ShowGuideText(false,string.Empty);
			}
		}

		/// <summary>
		/// Decides whether the map may refresh monsters. Outside the first guide map it always may.
		/// With _guideStage above 0, waves 0..2 are held back while no guide skill is pending: the
		/// held attack is released, the wave advances, and guideSkillId becomes 0 for wave 1 or 4
		/// for wave 2. Example: wave 2 advances to 3 and returns false; the next call returns true.
		/// </summary>
		public bool CanRefreshMonster()
		{
			//非新手地图，直接允许刷新
			if (!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId))
			{
				return true;
			}
			if (_guideStage > 0)
			{
				if (monsterWave <= 2 && Singleton<GuideSkillOpen>.Instance.guideSkillId == -1)
				{
					_btnAttack.onPress(_btnAttack.gameObject, false);
					monsterWave++;
					if (monsterWave == 1)
					{
						Singleton<GuideSkillOpen>.Instance.guideSkillId = 0;
					}
					else if (monsterWave == 2)
					{
						Singleton<GuideSkillOpen>.Instance.guideSkillId = 4;
					}
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies the guide lock to all five buttons in eSkillType order.
		/// </summary>
		void ShowSkillBtn(bool value)
		{
			ShowSkillByGuide(_btnAttack, value, (int)eSkillType.ATTACK);
			ShowSkillByGuide(_btnSkill1, value, (int)eSkillType.NORMAL_SKILL_1);
			ShowSkillByGuide(_btnSkill2, value, (int)eSkillType.NORMAL_SKILL_2);
			ShowSkillByGuide(_btnSkill3, value, (int)eSkillType.NORMAL_SKILL_3);
			ShowSkillByGuide(_btnSkill4, value, (int)eSkillType.QI_ATTACK);
		}

		/// <summary>
		/// A skill already opened by the guide is always shown, enabled and unlocked, whatever
		/// value says; an unopened one follows value for visibility but stays disabled with its
		/// lock sprite on.
		/// </summary>
		void ShowSkillByGuide(Button btnSkill, bool value, int index)
		{
			UISprite icon = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			GameObject lockSprite = NGUITools.FindChild(btnSkill.gameObject, "lock");
			if (Singleton<GuideSkillOpen>.Instance.IsSkillOpen(index))
			{
				btnSkill.SetActive(true);
				setAttackBtnEnable(btnSkill, true);
				if (lockSprite != null)
					lockSprite.SetActive(false);
			}
			else
			{
				btnSkill.SetActive(value);
				setAttackBtnEnable(btnSkill, false);
				if (lockSprite != null)
					lockSprite.SetActive(true);
			}

		}
		/// <summary>
		/// Disabled buttons get a dark grey (0.2, 0.2, 0.2) icon at half alpha; enabled ones return
		/// to white at full alpha.
		/// </summary>
		void setAttackBtnEnable(Button btnSkill, bool value)
		{
			UISprite icon = NGUITools.FindInChild<UISprite>(btnSkill.gameObject, "icon");
			if (value)
			{
				btnSkill.isEnabled=true;
				icon.color = Color.white;
				icon.alpha = 1f;
			}
			else
			{
				btnSkill.isEnabled = false;
				icon.color = new Color(0.2f, 0.2f, 0.2f);
				icon.alpha = 0.5f;
			}
		}
		void CancelGuide()
		{
			_guideStage = 4;
		}
		/// <summary>
		/// Meeting monster 900001 ends the guide by setting stage 4 and answers false; otherwise
		/// the answer is true while the stage is below 4.
		/// </summary>
		public bool CheckGuide(uint monid, UInt16 x, UInt16 y)
		{
			if (monid == 900001)
			{
				CancelGuide();
				return false;
			}
			if (_guideStage < 4)
			{
				return true;
			}
			return false;
		}
		//进地图设置引导
		public void SetGuideInfo()
		{
			if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) && _guideStage < 2)
			{
				vp_Timer.In(0f, () =>
				{
					GuideBase.TriggerGuideForTest(100);
				});
				ShowSkillBtn(false);
				_guideStage = 0;
				monsterWave = 0;
			}
			else
			{
				_guideStage = -1;
				monsterWave = 0;
				ShowGuideText(false,string.Empty);
				ShowSkillBtn(!Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId));
			}
		}

		/// <summary>
		/// While a guide stage is active on the first guide map, monsters are refreshed once none
		/// are alive and some are still waiting. A pending toShowSkill is consumed and reset to -1
		/// so each request plays only once.
		/// </summary>
		public void CheckShowGuide()
		{
			if (_guideStage >= 0)
			{
				if (Singleton<MonsterMgr>.Instance.LiveMonsterNumber == 0 && 
					Singleton<MapMode>.Instance.waitMonList.Count > 0 && Singleton<GuideModel>.Instance.IsFirstGuideMap(MapParser.Instance.MapId))
				{
					Singleton<MapControl>.Instance.RefreshMonster();
				}
			}

			if (toShowSkill >= 0)
			{
				ShowSkillGuide(toShowSkill);
				toShowSkill = -1;
			}
			Singleton<GuideSkillOpen>.Instance.CheckShowGuide();
		}

		/// <summary>
		/// True when the player stands within 1.3 units of any listed position; an empty list gives
		/// false.
		/// </summary>
		bool CheckPos(List<Vector3> pos)
		{
			for (int i = 0; i < pos.Count; i++)
			{
				if (Vector3.Distance(AppMap.Instance.me.GoBase.transform.position, pos[i]) < 1.3f)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Toggles BattleView's shared guide text and writes content into its "desc" label.
		/// </summary>
		void ShowGuideText(bool value,string content="")
		{
			Singleton<BattleView>.Instance.guideText.SetActive(value);
			NGUITools.FindInChild<UILabel>(Singleton<BattleView>.Instance.guideText, "desc").text = content;
		}
		
		void CallPetSkill(GameObject go, int skillType,int useIndex)
		{
			// useIndex 0 maps to _canUse slot 4; any other useIndex n maps to slot n-1.
			if (MapMode.DisableInput || !_canUse[useIndex==0?4:useIndex-1])
			{
				return;
			}
			if (controlPet == null|| !controlPet.IsUsing)
			{
				return;
			}
			if (controlPet.GetMeVoByType<TrumpVo>().IsCharm())
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}
			// The request goes to the controlled pet's SkillController; effect "30071" then plays
			// on the pressed button, falling back to button 1's position.
			controlPet.Controller.SkillController.RequestUseSkill(skillType);
			Vector3 pos;
			switch (useIndex)
			{
				case 1:
					pos = _btnSkill1Trump.transform.position;
					break;
				case 2:
					pos = _btnSkill2Trump.transform.position;
					break;
				default:
					pos = _btnSkill1Trump.transform.position;
					break;
			}
			EffectMgr.Instance.CreateUIEffect("30071",pos);
		}
		void CallSkill(GameObject go, int skillType,int useIndex)
		{
			if (MapMode.DisableInput || !_canUse[useIndex==0?4:useIndex-1])
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}
			// In auto mode a manual press turns the AI off; the MeAiController is cached for later
			// calls and for Update's attack loop.
			if(Singleton<BattleMode>.Instance.IsAutoSystem)
			{
				if (_meAiController == null)
				{
					_meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;
				}
				if (_meAiController != null)
				{
					_meAiController.SetAi(false);
				}
			}
            AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
			StatisLog.MeStartSkill(skillType);
			CheckGuideSkill(go);
			Vector3 pos;
			switch(useIndex)
			{
				case 1:
					pos = _btnSkill1.transform.position;
					break;
				case 2:
					pos = _btnSkill2.transform.position;
					break;
				case 3:
					pos = _btnSkill3.transform.position;
					break;
				case 4:
					pos = _btnSkill4.transform.position;
					break;
				default:
					pos = _btnSkill1.transform.position;
					break;
			}
			EffectMgr.Instance.CreateUIEffect("30071",pos);
        }
		/// <summary>
		/// Unlike CallSkill this does not check _canUse; skillType 1 or 2 is requested directly on
		/// the player's controller.
		/// </summary>
		void CallSkillChange(GameObject go, int skillType)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}

			if (AppMap.Instance.me.Controller != null)
			{
				AppMap.Instance.me.Controller.SkillController.RequestUseSkill(skillType);
			}
		}

		/// <summary>
		/// petId comes from the clicked PetSkillItem; a pet that cannot be found, or one that is
		/// charmed, is ignored.
		/// </summary>
		void CallTrumpSkill(uint petId)
		{
			if (MapMode.DisableInput)
			{
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}
			PetDisplay pet = AppMap.Instance.me.GetPetDisplay(petId);
			if (pet != null)
			{
                if (pet.GetVo().IsCharm())
                {
                    return;
                }
				pet.Controller.SkillController.RequestUseTrumpSkill(false);
			}
		}
		/// <summary>
		/// Same press handling as CallAttack, but it needs a controlled pet; Update then repeats
		/// skill 0 on that pet while the button is held.
		/// </summary>
		void CallPetAttack(GameObject go, bool isPressed)
		{
			if (MapMode.DisableInput)
			{
				_isAttack = false;
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}
			if (controlPet == null)
			{
				_isAttack = false;
				return;
			}
			if (controlPet.GetMeVoByType<TrumpVo>().IsCharm())
			{
				_isAttack = false;
				return;
			}
			_isAttack = isPressed;
			if (_isAttack)
			{
				EffectMgr.Instance.CreateUIEffect("30071",_btnAttackTrump.transform.position);
			}
		}
		/// <summary>
		/// A BattleView.Stop return leaves _isAttack unchanged, so a held attack resumes once Stop
		/// clears; disabled input or charm force it off.
		/// </summary>
		void CallAttack(GameObject go, bool isPressed)
		{
			if (MapMode.DisableInput)
			{
				_isAttack = false;
				return;
			}
			if (Singleton<BattleView>.Instance.Stop)
			{
				return;
			}
			if (MeVo.instance.IsCharm())
			{
				_isAttack = false;
				return;
			}
			_isAttack = isPressed;
			CheckGuideSkill(go);
			if (_isAttack)
			{
				EffectMgr.Instance.CreateUIEffect("30071",_btnAttack.transform.position);
			}
		}

		public void ResetGuide()
		{
			monsterWave = 0;
			toShowSkill = -1;
		}
		#endregion
		#region 子类
		/// <summary>
		/// Index handed to ShowSkillGuide by CheckShowGuide; -1 means nothing is pending.
		/// </summary>
		public int toShowSkill = -1;
		#endregion
		#region 变量

		private bool _isAttack = false;
		/// <summary>
		/// Time.time of the last repeated attack, compared against the 0.12 s interval in Update.
		/// </summary>
		private float _lastAttackCommandTime;

		#region 初始化设置
		/// <summary>
		/// OnRemove undoes this subscription and also drops controlPet, so a later pet panel starts
		/// with no controlled pet until updatePetSkill sets one.
		/// </summary>
		protected override void OnRegiest()
		{
			Singleton<SkillMode>.Instance.dataUpdated += UpdateSkillPos;
			mpBottle.Show();
		}
		
		protected override void OnRemove()
		{
			Singleton<SkillMode>.Instance.dataUpdated -= UpdateSkillPos;
			mpBottle.Hide();
			controlPet = null;
		}
		#endregion


		#region 新手引导
		//技能按钮相关更新
		int monsterWave;
		#endregion
		#endregion
		public BattleMpBottle mpBottle;
		/// <summary>
		/// Pet driven by the pet panel; it stays null outside pet-fight maps, which makes
		/// CallPetSkill and CallPetAttack do nothing there.
		/// </summary>
		private PetDisplay controlPet = null;
        private static vp_Timer.Callback cpo;
		#region
		//! 更新技能相关的CD时间
		public void Update()
		{
			if (mpBottle != null)
			{
				mpBottle.Update();
			}
			UpdateChangeBodySkill();
			updatePetSkill();
			if (skillObj.activeSelf&&!MapParser.Instance.isPetFightMap)
			{
				float[] leftCds = AppMap.Instance.me.Controller.SkillController.LeftCdTimes;
				float[] leftCdRatios = AppMap.Instance.me.Controller.SkillController.LeftCdTimeRadio;
				float[] totalCds = AppMap.Instance.me.Controller.SkillController.TotalCdTimes;
				float[] totalCdRatios = AppMap.Instance.me.Controller.SkillController.TotalCdTimeRadio;
				int[] _skillMPs = AppMap.Instance.me.Controller.SkillController.SkillMpCost;
				// Fill is left / total / totalRatio, e.g. 3 s left of 6 s with ratio 1 gives a
				// half-filled shade.
				_skill1Cd.GetComponent<UISprite>().fillAmount = leftCds[4] / totalCds[4] / totalCdRatios[4];
				_skill2Cd.GetComponent<UISprite>().fillAmount = leftCds[5] / totalCds[5] / totalCdRatios[5];
				_skill3Cd.GetComponent<UISprite>().fillAmount = leftCds[6] / totalCds[6] / totalCdRatios[6];
				_skill4Cd.GetComponent<UISprite>().fillAmount = leftCds[7] / totalCds[7] / totalCdRatios[7];


				for (int i = (int)eSkillType.ATTACK; i < SkillUsedTagSize + 2; i++)
				{
					//"正在Cd中"isdCd   "cd时间大于临界" leftCds>total-0.2
                    if (leftCds[i + 4] > totalCds[i + 4] - 0.2 && totalCds[i + 4] > 0)
					{
						// Example: with a total of 8 s, 7.9 s left is within 0.2 of the total and
						// flags the button; it stays flagged until the time reaches 0.
						_isIncd[i] = true;
					}
					if (_isIncd[i] && leftCds[i + 4] <= 0)
					{
						_isIncd[i] = false;
					}
					//CD
					if (leftCds[i + 4] > 0)
					{
						// The seconds label is shown only when the ratio is exactly 1 and reads
						// (int)(left+1), e.g. 2.5 s shows 3.
						if (leftCdRatios[i + 4] != 1)
						{
							_skillCdTimeLabels[i].gameObject.SetActive(false);
						}
						else
						{
							_skillCdTimeLabels[i].gameObject.SetActive(true);
							_skillCdTimeLabels[i].text =(int)(leftCds[i + 4] + 1)+"";
						}
					}
					//没有CD显示魔法是否够
					else
					{
                        // With no cooldown running, the shade becomes full when the skill's MP
                        // cost exceeds current MP (cost 30 with 20 MP gives 1) and empty
                        // otherwise.
                        _skillCdGameObjects[i].GetComponent<UISprite>().fillAmount = (_skillMPs[i + 4] <= MeVo.instance.CurMp ? 0 : 1);
						_skillCdTimeLabels[i].gameObject.SetActive(false);
					}
				}

				var skillPetList = AppMap.Instance.me.PetList;
                foreach (var vo in this.btnSkillTrumpArr)
                {
                    vo.Hide();
                }
				for (int i = 0; i < skillPetList.Count; i++)
				{
					var pet = skillPetList[i];
					var petSkillItem = btnSkillTrumpArr[i];
					// This unbraced if governs the whole if-else below it, so a pet without a
					// controller keeps the hidden state set above.
					if (pet.Controller != null)
                        //引导的时候|| 守护的时候
                        if (Singleton<GuideModel>.Instance.IsFirstGuideMap(MeVo.instance.mapId) || pet.GetMeVoByType<TrumpVo>().CurHp <= 0)
						{
							petSkillItem.Hide();
						}
                        else
						{
                            petSkillItem.Show();
                            petSkillItem.UpdateCD(pet);
						}
					
				}
			}
			if (_isAttack)
			{
				if (MapParser.Instance.isPetFightMap)
				{
                    if (controlPet == null || !controlPet.IsUsing)
                    {
                        return;
                    }
					// At most one attack request every 0.12 s: on pet-fight maps the controlled
					// pet uses skill 0 if it is in use and alive; elsewhere an "attack" action is
					// queued for the living player, with AI first turned off in auto mode.
					if (Time.time - this._lastAttackCommandTime > 0.12f)
					{
						if (controlPet.GetMeVoByType<TrumpVo>().CurHp > 0)
						{
							controlPet.Controller.SkillController.RequestUseSkill(0);
							this._lastAttackCommandTime = Time.time;
						}
					}
				}
				else
				{
					if (Time.time - this._lastAttackCommandTime > 0.12f)
					{
						if (MeVo.instance.CurHp > 0)
						{
							if (_meAiController == null)
							{
								_meAiController = AppMap.Instance.me.Controller.AiController as MeAiController;
							}
							ActionVo attackVo = new ActionVo();
							attackVo.ActionType = "attack";
							if(_meAiController != null && Singleton<BattleMode>.Instance.IsAutoSystem)
							{
								_meAiController.SetAi(false);
							}
							AppMap.Instance.me.Controller.AttackController.AddAttackList(attackVo, false);
							StatisLog.MeStartAttack();
							this._lastAttackCommandTime = Time.time;
						}
					}
				}
			}
		}
		#endregion
	}
}
