/*
 * Displays one formation slot: a main pet container plus a grid of four secondary containers, with
 * lock text when the slot's config is closed and a fight total otherwise. setInfo binds a
 * LingBaoGroupItemVO, and TrumpUp, TrumpDown, LingBaoDown and ResetLingBao change that same VO in
 * place and redraw. Clicks depend on selected: an unselected item only raises OnSelectHandler, and
 * only if its slot is open, while a selected item raises the removal callbacks. UpdateFightPoint
 * ends each redraw and fires OnFightPointChange.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
namespace Com.Game.Module.Trump
{
	public class LingBaoGroupItem :SimpleView
	{

		private UISprite lockImg;
		private UILabel lab_jiesuo;
		private UILabel lab_desc;
		private TrumpContainer lingbao;
		
		private GameObject trumpTemp;
		private List<TrumpContainer> fabaoList = new List<TrumpContainer>();
		public System.Action<LingBaoGroupItem> OnSelectHandler;
		public System.Action<uint> OnTrumpDownHandler;
		public System.Action<LingBaoGroupItem> OnLingBaoDownHandler;
		public System.Action OnFightPointChange;
		public LingBaoGroupItemVO vo;

		private GameObject fightPoint;
		private UILabel lab_fightPoint;

		private UIGrid grid;
		public bool selected = false;

		public LingBaoGroupItem ()
		{
		}

		protected override void Init()
		{
			// The grid/trump child is a hidden template that resetTrumpList clones; the main
			// container is initialised at 0.5 and routes clicks to OnLingBaoClick.
			FindInChild<UIWidgetContainer>("bg").onClick = OnBgClick;

			lockImg = FindInChild<UISprite> ("lock");
			lab_jiesuo = FindInChild<UILabel> ("desc/lab_jiesuo");
			lab_desc = FindInChild<UILabel> ("desc/lab_desc");
			fightPoint = FindChild ("fightPoint");
			lab_fightPoint = FindInChild<UILabel> ("fightPoint/lab_fightPoint");
			grid = FindInChild<UIGrid> ("grid");

			trumpTemp = FindChild ("grid/trump");
			trumpTemp.SetActive (false);
			lingbao = NGUITools.AddMissingComponent<TrumpContainer>(FindChild("lingBao")).initContainer(0.5f);
			((UIWidgetContainer)lingbao).onClick = OnLingBaoClick;

		}

		public void setInfo(LingBaoGroupItemVO vo)
		{
			this.vo = vo;
			LingBaoGroupConfigVO gvo = vo.config;

			// Closed slots show the unlock level formatted into a localized string plus the config
			// description, and hide the grid and fight total.
			if (!gvo.isOpen) {
				NGUITools.SetActive (lockImg, true);
				NGUITools.SetActive (lab_jiesuo, true);
				NGUITools.SetActive (lab_desc, true);
				grid.gameObject.SetActive(false);
				if (lingbao.lab_dragDesc != null)
				{
					NGUITools.SetActive(lingbao.lab_dragDesc, false);
				}
				lab_jiesuo.text = string.Format(LanguageManager.GetWord("LingBaoGroupItem_100"),gvo.openLv);
				lab_desc.text = gvo.desc;
				fightPoint.SetActive(false);

			} else {

				NGUITools.SetActive (lockImg, false);
				NGUITools.SetActive (lab_jiesuo, false);
				NGUITools.SetActive (lab_desc, false);
				grid.gameObject.SetActive(true);
				
				

				TrumpVo lingbaoVO = Singleton<TrumpMode>.Instance.GetTrumpById(vo.lingbaoID);
				lingbao.setTrumpVO(lingbaoVO);
				if (lingbaoVO != null)
				{
					// HP is stored so that 10000 means full: 5000 gives a rate of 0.5, and a
					// missing record returns 10000, a full bar.
					uint hpnum = Singleton<LingBaoGroupMode>.Instance.getPetHp(vo.groupType, vo.lingbaoID);
					lingbao.setHpRate(hpnum / 10000f);
				}

				resetTrumpList();
			}
		}

		private void resetTrumpList()
		{
			// The four containers are created on the first redraw and reused afterwards; four
			// matches the limit in TrumpUp.
			if (fabaoList.Count == 0)
			{
				for (int i = 0; i < 4;i++ )
				{
					
					GameObject go = NGUITools.AddChild(grid.gameObject,trumpTemp);
					go.transform.localScale = trumpTemp.transform.localScale;
					go.SetActive(true);
					TrumpContainer tcontainer = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
					fabaoList.Add(tcontainer);
					((UIWidgetContainer)tcontainer).onClick = OnTrumpClick;

				}
			}
			for (int index = 0; index < fabaoList.Count; index++)
			{
				TrumpContainer clip = fabaoList[index];
				// Containers past the VO's id count are cleared, so removing an id shifts the
				// later pets one place left.
				if (vo.trumpIDList != null && vo.trumpIDList.Count > index)
				{

					TrumpVo trumpvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(vo.trumpIDList[index]);
					clip.setTrumpVO(trumpvo);
				}
				else {
					clip.setTrumpVO(null);
				}
			}
				UpdateFightPoint();
		}


		private void OnBgClick(GameObject go)
		{
			OnSelect();
		}

		private void OnSelect()
		{
			if (OnSelectHandler != null && vo.config.isOpen)
			{
				OnSelectHandler(this);
			}
		}

		private void OnTrumpClick(GameObject go)
		{
			if (!selected) {
				OnSelect();
			} else {
				// The id is read before TrumpDown, which removes it from the VO and redraws, and
				// the same id is then passed to OnTrumpDownHandler.
				TrumpContainer tc = go.GetComponent<TrumpContainer> ();
				if (tc.trumpVo != null) {
					uint trumpID = tc.trumpVo.pTrump.id;
					TrumpDown (tc.trumpVo);
					OnTrumpDownHandler (trumpID);
				}
			}

		}

		private void OnLingBaoClick(GameObject go)
		{

			if (!selected) {
				OnSelect();
			} else {
				TrumpContainer tc = go.GetComponent<TrumpContainer> ();
				if (tc.trumpVo != null) {
					// The main pet is not cleared here; the handler receives this item, and
					// LingBaoDown is the method that clears it.
					OnLingBaoDownHandler(this);
				}
			}
			
		}

		public void LingBaoDown()
		{
			// A lingbaoID of 0 marks the slot as empty, and GetGroupPTrumpSetList skips such slots
			// when saving.
			vo.lingbaoID = 0;
			lingbao.setTrumpVO(null);
			UpdateFightPoint();
		}

		public void ResetLingBao(TrumpVo tvo)
		{
			lingbao.setTrumpVO(tvo);
			// The main pet id comes from tvo.Id, while secondary ids are taken from pTrump.id.
			vo.lingbaoID = (uint)tvo.Id;

			uint hpnum = Singleton<LingBaoGroupMode>.Instance.getPetHp(vo.groupType, vo.lingbaoID);
			lingbao.setHpRate(hpnum / 10000f);
			UpdateFightPoint();
		}

		public void TrumpDown(TrumpVo vo)
		{
			this.vo.trumpIDList.Remove(vo.pTrump.id);
			resetTrumpList ();
		}

		/**
		 * 增加灵宠
		 * */
		public bool TrumpUp(TrumpVo trumpVo)
		{
			// With four ids already present it returns false and leaves the VO unchanged; the same
			// id can be added twice.
			if (vo.trumpIDList.Count < 4)
			{
				vo.trumpIDList.Add(trumpVo.pTrump.id);
				resetTrumpList();
				return true;
			}
			return false;
		}
		public void UpdateFightPoint()
		{
			// The total is hidden only when there is neither a main pet nor a secondary; getFight
			// returns 0 when the main pet is not found, even if secondaries exist.
			if (vo.lingbaoID == 0 && vo.trumpIDList.Count == 0)
			{
				fightPoint.SetActive(false);
			}
			else {
				fightPoint.SetActive(true);
				ulong fight = vo.getFight();
				lab_fightPoint.text = fight.ToString();
			}
			if (OnFightPointChange != null)
			{
				OnFightPointChange();
			}
		}

		public bool CheckTrumpID(uint trumpID)
		{
			foreach (TrumpContainer tc in fabaoList)
			{
				// Matches on trumpId of the displayed pets, a different field from the pTrump.id
				// used for adding and removing.
				if (tc.trumpVo != null && tc.trumpVo.trumpId == trumpID)
				{
					return true;
				}
			}
			return false;
		}
	}
}
