/*
 * Shows the achievement overview: a left column of categories from config and a right column with
 * the selected category's achievements, their progress and a claim button. Rows in both grids are
 * named by index and reused, and any missing row is cloned from the last existing one. Selecting a
 * category toggle rebuilds the right list. An UPDATE_ACHIEVE from the mode refreshes the category
 * red dots and redraws the current list. A claim goes through AchievementControl, and its reply
 * comes back through the mode as UPDATE_ACHIEVE.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using Proto;
using com.game.manager;
using com.game.module.Achievement;
using Com.Game.Module.Manager;

namespace com.game.module.Achievement
{
	class AchievementOverview : BaseView<AchievementOverview>
	{
		#region 常规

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

		private UIGrid leftGrid;
		private UIGrid rightGrid;

		protected override void Init()
		{
			leftGrid = FindInChild<UIGrid>("left/grid");
			rightGrid = FindInChild<UIGrid>("right/grid");
			// Each reposition of the right grid also resets its scroll view.
			rightGrid.onReposition = FindInChild<UIScrollView>("right").ResetPosition;
		}

		protected override void HandleAfterOpenView()
		{
			List<SysAchievementTypeVo> typeList = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
			GameObject prefab = null;

			for (int i = 0; i < typeList.Count; i++)
			{
				// Rows already in the layout are reused, and the latest one becomes the template
				// for rows that must be added. The layout therefore needs a row "0".
				GameObject row = FindChild("left/grid/" + i);
				if (row == null)
				{
					row = NGUITools.AddChild(leftGrid.gameObject, prefab);
					row.name = i.ToString();
				}
				else
				{
					prefab = row;
				}
				// Binding row 0 turns its toggle on, which selects the first category and fills
				// the right list.
				InitAchievementType(row, typeList[i]);
			}
			leftGrid.Reposition();

			SetLeftTips();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<AchievementMode>.Instance.dataUpdated += new DataUpateHandler(OnDataUpdated);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<AchievementMode>.Instance.dataUpdated -= new DataUpateHandler(OnDataUpdated);
		}

		void OnDataUpdated(object sender, int code)
		{
			if (code == AchievementMode.UPDATE_ACHIEVE)
			{
				SetLeftTips();
				// Redraws the same category so the sort order follows the new claimable state.
				// ChangeRight skips Reposition because the type has not changed.
				ChangeRight(curType);
			}
		}
		#endregion

		#region 左边
		private void InitAchievementType(GameObject row, SysAchievementTypeVo vo)
		{
			UISprite icon = NGUITools.FindInChild<UISprite>(row, "item/icon");
			icon.SetItemIcon(vo.icon);

			UILabel name = NGUITools.FindInChild<UILabel>(row, "name");
			name.text = vo.name;

			UIToggle toggle = row.GetComponent<UIToggle>();
			int type = vo.type;
			// type is copied into a local so each toggle's closure keeps its own category.
			toggle.onStateChange = (o) =>
			{
				if (o)
				{
					ChangeRight(type);
				}
			};

			// The first category is selected by default. Setting the toggle fires onStateChange,
			// which calls ChangeRight.
			if (row.name.Equals("0"))
			{
				toggle.value = true;
			}
		}

		private void SetLeftTips()
		{
            List<SysAchievementTypeVo> typeList = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
            for (int i = 0; i < typeList.Count; i++)
            {
                // A category's tips object is shown when any of its entries has a claimable
                // achievement.
                GameObject tips = FindChild("left/grid/" + i + "/tips");
                tips.SetActive(Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => {
                    return ac.type == typeList[i].type && ac.doList.Count > 0; 
                }) >= 0);
            }
		}
		#endregion
		#region 右边


		/// <summary>
		/// Claimable achievements sort first, then by ascending id. For example, ids 7, 2 and 5
		/// with only 5 claimable sort as 5, 2, 7.
		/// </summary>
		private int ComparisonAchievement(SysAchievementVo x, SysAchievementVo y)
		{
			bool xdo = Singleton<AchievementMode>.Instance.Info.list
			                                     .FindIndex(ac => ac.doList.Contains((uint)x.id)) >= 0;

			bool ydo = Singleton<AchievementMode>.Instance.Info.list
			                                     .FindIndex(ac => ac.doList.Contains((uint)y.id)) >= 0;
			// The operands are reversed because false sorts before true, so claimable entries come
			// first.
			int value = ydo.CompareTo(xdo);
			if (value == 0)
			{
				value = x.id.CompareTo(y.id);
			}
			return value;
		}


		int curType;
		private void ChangeRight(int type)
		{
			// The grid is repositioned only when the category changes. Repositioning also resets
			// the scroll view, so a refresh of the same category keeps the scroll position.
			bool isreset = curType != type;
			curType = type;
			List<SysAchievementVo> achievementList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type);
			achievementList.Sort(ComparisonAchievement);

			GameObject prefab = null;

			// The loop runs to the larger of the list size and the current row count. Rows left
			// over from a longer category are hidden.
			for (int i = 0; i < achievementList.Count || i < rightGrid.transform.childCount; i++)
			{
				GameObject row = FindChild("right/grid/" + i);
				if (row == null)
				{
					row = NGUITools.AddChild(rightGrid.gameObject, prefab);
					row.name = i.ToString();
				}
				else
				{
					prefab = row;
				}

				if (i < achievementList.Count)
				{
					InitSysAchievementVo(row, achievementList[i]);
				}
				else
				{
					row.SetActive(false);
				}
			}
			if (isreset)
			{
				rightGrid.Reposition();
			}
		}

		private void InitSysAchievementVo(GameObject row, SysAchievementVo vo)
		{
			AchieveAchieveMsg_37_1 info = Singleton<AchievementMode>.Instance.Info;
			uint vid = (uint)vo.id;
			PCustomDataType.PAchieve achieveVo = info.list.Find(ac => ac.type == vo.type && ac.subtype == vo.subtype);

			row.SetActive(true);

			UILabel nameLabel = NGUITools.FindInChild<UILabel>(row, "name");
			nameLabel.text = vo.name;

			UILabel desc = NGUITools.FindInChild<UILabel>(row, "desc");
			desc.text = vo.dec;

			bool isget = achieveVo.doneList.Contains(vid);
			bool isdo = achieveVo.doList.Contains(vid);

			GameObject isGetObj = NGUITools.FindChild(row, "isGet");
			isGetObj.SetActive(isget);

			Button btnGet = NGUITools.FindInChild<Button>(row, "btnGet");
			// The later call decides visibility: the button shows only when the achievement is
			// claimable.
			btnGet.SetActive(!isget);
			btnGet.SetActive(isdo);
			btnGet.onClick = (o) => { GetReward(vid); };

			UISlider slider = NGUITools.FindInChild<UISlider>(row, "slider");
			UILabel label = NGUITools.FindInChild<UILabel>(row, "slider/label");

			// Type 3 achievements show only done or not done, as 1/1 or 0/1, instead of a count.
			if (vo.type == 3)
			{
				label.text = isget || isdo ? "1/1" : "0/1";
				slider.value = isget || isdo ? 1 : 0;
			}
			else
			{
				// Otherwise progress is n over condition, shown as full once the achievement is
				// claimable or claimed. For example, n 3 with condition 10 gives "3/10" and a
				// slider value of 0.3.
				label.text = (isget || isdo ? (uint)vo.condition : achieveVo.n) + "/" + vo.condition.ToString();
                slider.value = (isget || isdo) ? 1 : (float)achieveVo.n / vo.condition;
			}

			UILabel reward = NGUITools.FindInChild<UILabel>(row, "reward");
			reward.text = vo.reward.ToString();
			
			UILabel attUI = NGUITools.FindInChild<UILabel>(row, "att");
			// attr[0] is passed as the property and attr[1] as its value, with a "+" prefix.
			attUI.text = VoUtils.RoleAttrFormat((PropertyConst)vo.attr[0], vo.attr[1], false, true, false, "+");
			NGUITools.FindInChild<UISprite>(row, "att/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
		}

		private void GetReward(uint id)
		{
			Singleton<AchievementControl>.Instance.GetReward((ushort)id);
		}
		#endregion
	}
}
