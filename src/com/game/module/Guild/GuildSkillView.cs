/*
 * Shows the guild skill panel: six slots on the left and, on the right, the details and learn
 * costs of whichever skill is selected. OpenView refuses to open when the player has no guild;
 * otherwise it asks GuildMode for skill data. The slots are redrawn after the view opens and again
 * whenever GuildMode reports skill info or a learned skill. ShowSkillList writes each learned
 * skill's id into its slot's GameObject name. SkillOnClick reads that name back to choose the
 * selection, and SetSelectItem fills the right-hand panel from selectSkillId and selectSkillObj.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
	public class GuildSkillView : BaseView<GuildSkillView>
	{
		public Button btnClose;
		private UILabel labSkillName;
		private UILabel labSkillDesc;
		private UILabel labCurAttrName;
		private UILabel labCurAttrVal;
		private UILabel labNextAttrName;
		private UILabel labNextAttrVal;
		private UILabel labNeedGold;
		private UILabel labHaveGold;
		private UILabel labNeedContri;
		private UILabel labHaveContri;
		private Button btnLearn;
		private UILabel labTopTip;
		/// <summary>
		/// Holds the six slot objects in order, left/item0 to left/item5; slot i shows
		/// GuildSkills[i], or a locked entry once the learned list runs out.
		/// </summary>
		private List<GameObject> skillObjs;
		/// <summary>
		/// Zero means nothing is selected yet; SetSelectItem does nothing while it stays zero, and
		/// ShowSkillList then picks the first learned skill.
		/// </summary>
		private uint selectSkillId;
		/// <summary>
		/// Only this object gets the highlight, so it has to be kept in step with selectSkillId.
		/// </summary>
		private GameObject selectSkillObj;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		public override string url
		{
			get
			{
				return "UI/Guild/GuildSkillView.assetbundle";
			}
		}
		public override int panelID
		{
			get
			{
				return 71;
			}
		}

		protected override void Init()
		{
			labSkillName = FindInChild<UILabel>("right/skillname");
			labSkillDesc = FindInChild<UILabel>("right/desc");
			labCurAttrName = FindInChild<UILabel>("right/cur/propname");
			labCurAttrVal = FindInChild<UILabel>("right/cur/propvalue");
			labNextAttrName = FindInChild<UILabel>("right/next/info/propname");
			labNextAttrVal = FindInChild<UILabel>("right/next/info/propvalue");
			labTopTip = FindInChild<UILabel>("right/next/toptip");
			// The max-level tip stays hidden until SetSelectItem finds a skill with no next level.
			NGUITools.SetActive(labTopTip, false);
			labNeedGold = FindInChild<UILabel>("right/needgold/value");
			labHaveGold = FindInChild<UILabel>("right/havegold/value");
			labNeedContri = FindInChild<UILabel>("right/needcontri/value");
			labHaveContri = FindInChild<UILabel>("right/havecontri/value");

			FindInChild<UISprite>("right/needcontri/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			FindInChild<UISprite>("right/needcontri/icon").spriteName = 900013.ToString();
			FindInChild<UISprite>("right/havecontri/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			FindInChild<UISprite>("right/havecontri/icon").spriteName = 900013.ToString();

			btnLearn = FindInChild<Button>("right/btn_learn");
			btnLearn.onClick = LearnOnClick;

			btnClose = FindInChild<Button>("btn_close");
			btnClose.onClick = CloseOnClick;

			skillObjs = new List<GameObject>();
			for (int i = 0; i < 6; i++)
			{
				GameObject go = FindChild("left/item" + i);
				skillObjs.Add(go);
			}

		}

		void CloseOnClick(GameObject go)
		{
			CloseView();
		}

		/// <summary>
		/// Checks gold first and simply returns if it is short. If contribution is short, it swaps
		/// this view for GuildQifuView. Otherwise it sends the learn request and shows the waiting
		/// view, tied to btnLearn, until GuildMode replies.
		/// </summary>
		void LearnOnClick(GameObject go)
		{
			SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);
			if (!GoodsConst.isGoldEnough(skillVo.beiley))
			{
				return;
			}
			if (Singleton<GuildMode>.Instance.Devotion < skillVo.need_value)
			{
				CloseView();
				Singleton<GuildQifuView>.Instance.OpenView();
			}
			else
			{
				Singleton<GuildMode>.Instance.LearnSkill(selectSkillId);
				Singleton<WaitingView>.Instance.DelayOpenView(btnLearn);

			}
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateSkillInfoHander;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateSkillInfoHander;
		}

		/// <summary>
		/// The three codes do different amounts of work: skill info redraws every slot, a learned
		/// skill moves the selection to GuildMode.LearnSkillId before redrawing, and a devotion
		/// change only refreshes the cost labels of the current selection.
		/// </summary>
		void UpdateSkillInfoHander(object sender, int code)
		{
			if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_INFO)
			{
				ShowSkillList();
			}
			else if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_SKILL_LEARN)
			{
				selectSkillId = Singleton<GuildMode>.Instance.LearnSkillId;
				ShowSkillList();
			}
			else if (code == Singleton<GuildMode>.Instance.UPDATE_DEVOTION)
			{
				SetSelectItem();
			}
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			ShowSkillList();
		}

		/// <summary>
		/// With guildId at or below zero, a message is shown and base.OpenView is never reached, so
		/// no request is sent either.
		/// </summary>
		public override void OpenView()
		{
			if (MeVo.instance.guildId <= 0)
			{
				MessageManager.Show(LanguageManager.GetWord("GuildSkillView_600"), MessageManager.ShowType.NORMAL);
				return;
			}
			base.OpenView();
			Singleton<GuildMode>.Instance.RequestSkillInfo();
		}

		/// <summary>
		/// Returns without touching the slots while GuildSkills is still null, for example before
		/// the skill-info reply has arrived. The highlight is cleared on every slot here and
		/// restored by SetSelectItem at the end.
		/// </summary>
		private void ShowSkillList()
		{
			List<uint> skillIds = Singleton<GuildMode>.Instance.GuildSkills;
			if (skillIds == null)
			{
				return;
			}
			uint[] nextSkillIds = Singleton<GuildMode>.Instance.initGuildSkills;
			for (int i = 0; i < skillObjs.Count; i++)
			{
				GameObject go = skillObjs[i];
				UISprite skillIcon = NGUITools.FindInChild<UISprite>(go, "item/pzk");
				NGUITools.FindChild(go, "item/hightlight").SetActive(false);
				// Learned skill: the slot's name is set to the skill id so SkillOnClick can parse
				// it. With two learned skills, slots 0 and 1 carry their ids and slots 2 to 5 fall
				// to the else branch.
				if (i < skillIds.Count)
				{
					SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillIds[i]);
					NGUITools.FindChild(go, "lock").SetActive(true);
					NGUITools.FindChild(go, "unlock").SetActive(false);
					NGUITools.SetActive(skillIcon, true);
					NGUITools.FindInChild<UILabel>(go, "lock/name").text = string.Format("{0} Lv.{1}", skillVo.name, skillVo.skill_lvl);
					skillIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
					skillIcon.spriteName = skillVo.icon.ToString();
					go.name = skillIds[i].ToString();
				}
				else
				{
					// Not yet learned: the label shows the level from the initGuildSkills entry at
					// the same index, and the name "none" makes uint.TryParse fail, so a click on
					// this slot is ignored.
					SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(nextSkillIds[i]);
					NGUITools.FindChild(go, "lock").SetActive(false);
					NGUITools.FindChild(go, "unlock").SetActive(true);
					NGUITools.SetActive(skillIcon, false);
					NGUITools.FindInChild<UILabel>(go, "unlock/name").text = LanguageManager.GetWord("GuildSkillView_200") + skillVo.lvl + LanguageManager.GetWord("GuildSkillView_300");
					go.name = "none";
				}
				Button btn = go.GetComponent<Button>();
				btn.onClick = SkillOnClick;
			}

			// A selection that is already set, such as one made by a click or a learn reply, is
			// kept across redraws.
			if (selectSkillId == 0 && skillIds.Count > 0)
			{
				selectSkillId = skillIds[0];
				selectSkillObj = skillObjs[0];
			}
			SetSelectItem();
		}

		void SkillOnClick(GameObject go)
		{
			uint skillid;
			if (!uint.TryParse(go.name, out skillid))
			{
				return;
			}
			selectSkillId = skillid;
			selectSkillObj = go;
			SetSelectItem();
		}

		/// <summary>
		/// Fills the right-hand panel from the configuration row of selectSkillId.
		/// </summary>
		private void SetSelectItem()
		{
			if (selectSkillId == 0)
			{
				return;
			}

			for (int i = 0; i < skillObjs.Count; i++)
			{
				NGUITools.FindChild(skillObjs[i], "item/hightlight").SetActive(skillObjs[i] == selectSkillObj);
			}

			SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(selectSkillId);
			labSkillName.text = skillVo.name + "  Lv." + skillVo.skill_lvl;
			labSkillDesc.text = skillVo.desc;
			labCurAttrName.text = VoUtils.GetRoleAttr(skillVo.key) + ":";
			labCurAttrVal.text = "+" + skillVo.data_fixed;

			labNeedContri.text = skillVo.need_value.ToString();
			labHaveContri.text = Singleton<GuildMode>.Instance.Devotion.ToString();
			// Cost labels turn red when the player is short, e.g. needing 500 contribution while
			// holding 300; LearnOnClick applies the same comparisons.
			labNeedContri.color = Singleton<GuildMode>.Instance.Devotion >= skillVo.need_value ? Color.white : Color.red;
			labNeedGold.text = skillVo.beiley.ToString();
			labHaveGold.text = MeVo.instance.gold.ToString();
			labNeedGold.color = MeVo.instance.gold >= (ulong)skillVo.beiley ? Color.white : Color.red;


			// A positive next id points at the next level's row, whose bonus is shown as the
			// preview; otherwise the skill is at its top level, so the tip replaces the next-level
			// labels.
			if (skillVo.next > 0)
			{
				NGUITools.SetActive(labTopTip, false);
				NGUITools.SetActive(labNextAttrName, true);
				NGUITools.SetActive(labNextAttrVal, true);
				SysSkillBaseVo nextSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)skillVo.next);
				labNextAttrName.text = VoUtils.GetRoleAttr(nextSkill.key) + ":";
				labNextAttrVal.text = "+" + nextSkill.data_fixed;
			}
			else
			{
				NGUITools.SetActive(labTopTip, true);
				NGUITools.SetActive(labNextAttrName, false);
				NGUITools.SetActive(labNextAttrVal, false);
			}

		}
	}
}
