/*
 * Shows one adventure opponent: name with level and stage index out of 15, guild, head icon and up
 * to four defending pets, plus start and sweep buttons. Init must run before PAdventureInfo is
 * assigned, because the setter writes into the labels and pet containers that Init finds. Starting
 * a fight opens pet selection, and only after the selection callback does it ask AdventureMode to
 * fight this adventureId. Sweeping the current stage or all remaining stages costs an item from
 * the bag. If the bag holds too few, a confirm dialog prices the shortfall before
 * AdventureMode.Sweep is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game.manager;
using com.game.sound;
using com.game.vo;

using Random = UnityEngine.Random;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.module.test;
using Com.Game.Module.Guild;
using com.game.module.fight.vo;
using com.game.Public.Confirm;
using com.game.data;
using com.game.Public.Message;
using Com.Game.Module.Arena;
using com.game.module.RoleReborn;
using Com.Game.Module.Trump;

using Com.Game.Module.Waiting;
using PCustomDataType;

namespace Com.Game.Module.Adventure
{
	/// <summary>
	/// 远征信息（对手信息）
	/// </summary>
	public class AdventureInfoView : BaseView<AdventureInfoView> 
	{
		public Button _btn_ks;
		public Button _btn_sdall;
		public Button _btn_sdnow;
		GameObject _goSweep;

        UISprite _head;
        UISprite _sweepAllIcon;
        UISprite _sweepNowIcon;
		UILabel _guildName;
		UILabel _name;
		UILabel _sweepAllCost;
		UILabel _sweepNowCost;

        private PAdventureInfo _PAdventureInfo;
		private List<TrumpContainer> DefTrumpObjs;
		SysPriceVo priceVo;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool IsShowMoney
		{
			get { return true; }
		}

        //对手信息
		public PAdventureInfo PAdventureInfo
		{
			get
			{
                return _PAdventureInfo;
			}
			set
			{
                _PAdventureInfo = value;

				// An empty name is replaced by a challenger name generated from the sex, and the
				// replacement is written back into the info object.
				if(string.IsNullOrEmpty(_PAdventureInfo.name))
				{
					_PAdventureInfo.name = ArenaMode.GetChallengerName(_PAdventureInfo.sex, 0, "");
				}

				// With CurIndex 3 the label ends in (3/15); CurIndex must be set before this
				// setter runs.
				_name.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv((int)_PAdventureInfo.level) + 
								_PAdventureInfo.name + "  (" + CurIndex + "/15)";
				_guildName.text = LanguageManager.GetWord("AdventureInfoView_100") + 
								(string.IsNullOrEmpty(_PAdventureInfo.guildName) ? LanguageManager.GetWord("AdventureInfoView_200") : _PAdventureInfo.guildName);

				// Status 2 shows the start and sweep controls and status 3 hides them; any other
				// status leaves them as they were.
				if(_PAdventureInfo.status == 2)
				{
                    _btn_ks.gameObject.SetActive(true);
                    _goSweep.SetActive(true);
				}
                else if(_PAdventureInfo.status == 3)
				{
                    _btn_ks.gameObject.SetActive(false);
                    _goSweep.SetActive(false);
				}

				_head.spriteName = _PAdventureInfo.job + "1";

				// Every container is cleared first so that pets from a previous opponent do not
				// remain.
				foreach(TrumpContainer trumpContainer in DefTrumpObjs)
				{
					trumpContainer.setTrumpVO(null, false);
				}

				for(int i = 0; i < DefTrumpObjs.Count; i++)
				{
					if(_PAdventureInfo.trumps.Count > i)
					{
						PTrumpSetSnapshot trumpSet = _PAdventureInfo.trumps[i];

						// The container is chosen by group and set, not by list position, so
						// trumps[i] may land in any of the four slots.
						int index = LingBaoGroupMode.GetGroupIndex(trumpSet.group, trumpSet.set);

                        TrumpContainer container = DefTrumpObjs[index];

                        TrumpVo trumpVo = Com.Game.Module.Trump.TrumpLogic.CreateTrumpVo(trumpSet.petSnapshot.trumpId,
							(ushort)trumpSet.petSnapshot.level, (byte)trumpSet.petSnapshot.evolution, (byte)trumpSet.petSnapshot.quality);

                        container.setTrumpVO(trumpVo, true);
					}
				}
			}
		}

		public int CurIndex
        {
			get;set;
		}

		public void Init()
		{
			_goSweep = FindChild("sweep");

            _name = FindInChild<UILabel>("name");
			_guildName = FindInChild<UILabel>("gonghui");
            _head = FindInChild<UISprite>("head");
            _sweepAllIcon = FindInChild<UISprite>("sweep/num1/icon");   
            _sweepNowIcon = FindInChild<UISprite>("sweep/num2/icon");
            _sweepAllCost = FindInChild<UILabel>("sweep/num1");
            _sweepNowCost = FindInChild<UILabel>("sweep/num2");
            _btn_ks = FindInChild<Button>("btn_ks");    
            _btn_ks.onClick = OpenFire;
			_btn_sdall = FindInChild<Button>("sweep/btn_sdall");            
            _btn_sdall.onClick = OpenSDAll;
			_btn_sdnow = FindInChild<Button>("sweep/btn_sdnow");            
            _btn_sdnow.onClick = OpenSDNow;

			Button btn = FindInChild<Button>("btn_close");
			btn.onClick = delegate(GameObject obj) {
				CloseView();
			};

            DefTrumpObjs = new List<TrumpContainer>();

			// The slot order is group1/1, group1/2, group2/1, group2/2, and GetGroupIndex results
			// index into this list.
			DefTrumpObjs.Add(FindChild("group1/1").AddMissingComponent<TrumpContainer>().initContainer(0f));
			DefTrumpObjs.Add(FindChild("group1/2").AddMissingComponent<TrumpContainer>().initContainer(0f));
			DefTrumpObjs.Add(FindChild("group2/1").AddMissingComponent<TrumpContainer>().initContainer(0f));
			DefTrumpObjs.Add(FindChild("group2/2").AddMissingComponent<TrumpContainer>().initContainer(0f));

			LoadPropIconAtlasCallBack(Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon"));
		}

		protected override void HandleAfterOpenView()
		{
			// Both sweep buttons follow AdventureMode.CanMopUp each time the view opens.
			_btn_sdall.isEnabled = Singleton<AdventureMode>.Instance.CanMopUp;
			_btn_sdnow.isEnabled = Singleton<AdventureMode>.Instance.CanMopUp;

			priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4772);
			// Sweeping all covers 16 - CurIndex stages at the unit price: CurIndex 12 with price
			// 20 shows 80.
			_sweepAllCost.text = (priceVo.diam[0] * (16 - CurIndex)).ToString();
			_sweepNowCost.text = priceVo.diam[0].ToString();
		}

		public override void Destroy()
		{
			base.Destroy();

			_name = null;
			_guildName = null;
            _head = null;
			_btn_ks = null;
		}

		void LoadPropIconAtlasCallBack(UIAtlas atlas)
		{
            _head.atlas = atlas;
            _sweepAllIcon.atlas = atlas;
            _sweepNowIcon.atlas = atlas;         
		}
		#region HandlerUI
		private void OpenFire(GameObject obj)
		{
			// Clicking start does nothing until an opponent has been assigned.
			if(_PAdventureInfo == null)
			{
				return;
			}
			// The adventure request and closing this view happen only in the callback, after the
			// player has chosen pets.
			Singleton<Com.Game.Module.Trump.TrumpListView>.Instance.OpenToSelectPet(TRUMP_GROUP_TYPE.DOU_ZHAN_FA_CHANG, delegate(){
				Singleton<AdventureMode>.Instance.ApplyAdventureDo((int)_PAdventureInfo.adventureId);
				CloseView();
			});
		}

		private void OpenSDAll(GameObject obj)
		{
			// Type 1 sweeps all remaining stages at the same cost shown in HandleAfterOpenView;
			// type 0 below sweeps only the current stage.
			Sweep(1, priceVo.diam[0] * (uint)(16 - CurIndex));
		}

		private void OpenSDNow(GameObject obj)
		{	
			Sweep(0, priceVo.diam[0]);		
		}

		private void Sweep(byte type, uint needNum)
		{
			// When the bag holds fewer than needNum items, the shortfall is priced at the unit
			// price from price entry 1100: needing 5 with 2 held at price 10 gives 30. The sweep
			// is sent only if the player confirms.
			if(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002) < needNum)
			{
				int unitPrice = (int)BaseDataMgr.instance.GetSysPriceVos(1100).diam[0];
				long totalCost = unitPrice * (needNum - Singleton<GoodsMode>.Instance.getGoodsCountInBag(100002));
				string confirmText = string.Format(LanguageManager.GetWord("FastFightView_700"), VoUtils.GetName(priceVo), totalCost);
				
				ConfirmMgr.Instance.ShowCommonAlert2(confirmText, "ADVENTURE_DAMIN_SD", 
					() => {
						Singleton<AdventureMode>.Instance.Sweep(type);			
				}, 
				LanguageManager.GetWord("ConfirmView.Ok"), null,
					LanguageManager.GetWord("ConfirmView.Cancel"), null);
			}
			else
			{
				// With enough items in the bag, the sweep is sent without asking.
				Singleton<AdventureMode>.Instance.Sweep(type);		
			}
		}
		#endregion
	}
}
