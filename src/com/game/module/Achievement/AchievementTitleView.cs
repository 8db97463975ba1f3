/*
 * Shows the player's title levels: current points, progress toward the next title, the current and
 * next title names, and one list row per title config with its attribute bonuses. Rows are cloned
 * once from a hidden template into itemList and reused on later opens until Clear empties the
 * list. Point updates refresh the progress bar and whether the upgrade button is enabled. Level
 * updates regray the rows, scroll to the current level and refresh the title names. The upgrade
 * button sends a level-up request through AchievementControl.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Achievement
{
	class AchievementTitleView : BaseView<AchievementTitleView>
	{
		#region 常规

		private UILabel curFameTxt;
		private UILabel nextFameTxt;
		private UILabel exp_planTxt;

		private UILabel curTitleTxt;
		private UILabel curTitleText; //当前称号
		private Button btn_up;
		private Button btn_left;
		private Button btn_right;
		private UISlider exp_slider;


		private UIScrollView scrollView;
		private UIGrid grid;
		private GameObject fameItem;
		private UIArrowScrollMove ScrollArrow; 
		private ItemAsynCreater itemCreat;

		/// <summary>
		/// Description colour for titles not yet reached; reached titles use white.
		/// </summary>
		Color gray = new Color(0.274509823322296f, 0.274509823322296f, 0.274509823322296f, 1);
		Color white = new Color(1, 1, 1, 1);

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
				return true;
			}
		}

		protected override void Init()
		{
			FindInChild<UIWidgetContainer>("rule").onClick = go =>
			{
				RulesView.instance.ShowWindow(226, null);
			};
			curFameTxt = FindInChild<UILabel>("top/fameValue");
			nextFameTxt = FindInChild<UILabel>("top/nextTxt");

			curTitleTxt = FindInChild<UILabel>("top/tetleTxt");
			curTitleText = FindInChild<UILabel>("top/titleIcon");


			btn_up = FindInChild<Button>("top/btn_up");
			btn_up.onClick = btn_upClick;

			exp_slider = FindInChild<UISlider>("top/exp_progress");
			exp_planTxt = FindInChild<UILabel>("top/exp_progress/value");


			scrollView = FindInChild<UIScrollView>("list");
			itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("list/grid"));
			// The arrow control is given the scroll view and the item creator, and
			// updateFameLvlInfo later uses it to scroll to the current level.
			ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(FindChild("arrow")).Init(scrollView.gameObject, itemCreat);
			

			grid = FindInChild<UIGrid>("list/grid");
			fameItem = FindChild("list/grid/item");
			// The template stays hidden, and only its clones are shown.
			fameItem.SetActive(false);

		}

		protected override void HandleAfterOpenView()
		{
			dictFameVo = BaseDataMgr.instance.GetDicByType<SysAchievementTitleVo>();
			// Rows are built only on the first open after creation or after Clear.
			if (itemList.Count == 0)
			{
				updateFameInfo();
			}
			updateFameData();
			updateFameLvlInfo();
		}

		private List<GameObject> itemList = new List<GameObject>();
		private Dictionary<uint, object> dictFameVo;

	    private bool isCloneItem = false;

		private void updateFameInfo()
		{
			foreach (var item in dictFameVo)
			{
				GameObject fameItemObj = NGUITools.AddChild(grid.gameObject, fameItem);
                itemList.Add(fameItemObj);
				fameItemObj.SetActive(true);
				fameItemObj.name = item.Key.ToString();
				// Each row is named by its config key so updateFameLvlInfo can look the config up
				// again from the name.
				setItemData(fameItemObj, item.Value as SysAchievementTitleVo);
			}
            itemCreat.itemList = itemList;
			scrollView.ResetPosition();
		}

		private void updateFameLvlInfo(bool isDataUpdate = false)
		{
			if (dictFameVo != null)
			{
				byte lvl = MeVo.instance.AchieveLvl;
				int length = itemList.Count;
				for (int i = 0; i < length; i++)
				{
					GameObject item = itemList[i];
					SysAchievementTitleVo config = dictFameVo[uint.Parse(item.name)] as SysAchievementTitleVo;
					// Row index is compared with the player's level. At level 2, rows 0 and 1 are
					// coloured and lit, and rows from 2 on are grayed.
					if (i >= lvl)
					{
						UISprite[] sps = item.GetComponentsInChildren<UISprite>();
						for (int j = 0; j < sps.Length; j++)
						{
							sps[j].IsGray = true;
						}
						UILabel txt = NGUITools.FindInChild<UILabel>(item, "txt");
						txt.text = config.title_name;
						NGUITools.FindInChild<UILabel>(item, "desc").color = gray;
					}
					else
					{
						UISprite[] sps = item.GetComponentsInChildren<UISprite>();
						for (int j = 0; j < sps.Length; j++)
						{
							sps[j].IsGray = false;
						}
						UILabel txt = NGUITools.FindInChild<UILabel>(item, "txt");

						txt.text = ColorUtils.GetEquipColor(config.color, config.title_name);
						NGUITools.FindInChild<UILabel>(item, "desc").color = white;
					}
				}

				// Key of the next title to reach.
				uint nowLvl = lvl + 1u;

				ScrollArrow.AutoMoveAppointedPosion(lvl);

				// Level 0 has no title yet, so the placeholder label is shown instead of a title
				// name.
				if (lvl != 0)
				{
					SysAchievementTitleVo curConfig = dictFameVo[lvl] as SysAchievementTitleVo;
					NGUITools.SetActive(curTitleText, true);
					curTitleText.text = ColorUtils.GetEquipColor(curConfig.color, curConfig.title_name);
					NGUITools.SetActive(curTitleTxt, false);
				}
				else
				{
					NGUITools.SetActive(curTitleText, false);
					NGUITools.SetActive(curTitleTxt, true);
				}

				// At the last level there is no next title, so the next-title name and the upgrade
				// button are hidden.
				if (lvl == dictFameVo.Count)
				{
					NGUITools.SetActive(nextFameTxt, false);
					btn_up.SetActive(false);
					return;
				}
				SysAchievementTitleVo nextConfig = dictFameVo[nowLvl] as SysAchievementTitleVo;
				nextFameTxt.text = ColorUtils.GetEquipColor(nextConfig.color, nextConfig.title_name);
			}
		}

		private void updateFameData()
		{
			curFameTxt.text = Singleton<AchievementMode>.Instance.MyPoint.ToString();

			if (dictFameVo != null)
			{
				if (MeVo.instance.AchieveLvl == dictFameVo.Count)
				{
					exp_slider.value = 1;
					exp_planTxt.text = LanguageManager.GetWord("FameView_100");
					return;
				}
				// Progress is points over the next title's requirement. For example, 300 points
				// against 400 gives 0.75 and "300/400". The upgrade button is enabled only when
				// the slider value is 1.
				SysAchievementTitleVo config = dictFameVo[(byte)(MeVo.instance.AchieveLvl + 1)] as SysAchievementTitleVo;
				exp_slider.value = Singleton<AchievementMode>.Instance.MyPoint == 0 ? 0 : (float)Singleton<AchievementMode>.Instance.MyPoint / config.achievement;
				btn_up.isEnabled = exp_slider.value == 1;
				exp_planTxt.text = Singleton<AchievementMode>.Instance.MyPoint.ToString() + "/" + config.achievement.ToString();
			}
		}

		private void setItemData(GameObject item, SysAchievementTitleVo vo)
		{
			string att_name = string.Empty;  //属性名称
			string att_value = string.Empty;//属性值
			string attStr = string.Empty;  //属性字符串
			// Each att entry is a property id and a value, written as one coloured line followed
			// by a blank line.
			for (int j = 0; j < vo.att.Length; j++)
			{
				att_name = PlayerConst.getPropertyNameById((PropertyConst)(int)vo.att[j][0], false);
				att_value = vo.att[j][1].ToString();
				attStr += ColorConst.Color2Text(att_name + ": ") + ColorConst.Color1Text(att_value) + "\n\n";
			}
			NGUITools.FindInChild<UILabel>(item, "desc").text = attStr;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<AchievementMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<AchievementMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			if (code == AchievementMode.UPDATE_POINT)
			{
				updateFameData();
			}
			else if (code == AchievementMode.UPDATE_LVL)
			{
				updateFameLvlInfo(true);
			}
		}

		public override void Clear()
		{
			// Emptying itemList makes the next open rebuild the rows.
			itemList.Clear();
			base.Clear();
		}


		private void btn_upClick(GameObject go)
		{
			Singleton<AchievementControl>.Instance.CallLvlUp();
		}
		#endregion
	}
}
