/*
 * Holds the player's achievement list, achievement points and the two red-dot flags, filled by
 * AchievementControl's handlers. Each update recomputes the matching flag and raises DataUpdate
 * with one of the three codes, which the views use to decide what to redraw. UpdateInfo must set
 * Info before any reward or progress update, because those search Info.list.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.module.test;

namespace com.game.module.Achievement
{
	class AchievementMode : BaseMode<AchievementMode>
	{
		public bool isViewTips { get; private set; }
		public bool isTitleTips;
		/// <summary>
		/// Number of title configs, used as the highest reachable title level.
		/// </summary>
		public readonly int AchieveLvlMax = BaseDataMgr.instance.GetDataListByType<SysAchievementTitleVo>().Count;

		public override bool ShowTips
		{
			get
			{
				// Either flag turns on the module's red dot.
				return isViewTips || isTitleTips;
			}
		}

		public Proto.AchieveAchieveMsg_37_1 Info { get; private set; }
		public uint MyPoint { get; set; }

		public const byte UPDATE_ACHIEVE = 1;
		public const byte UPDATE_POINT = 2;
		public const byte UPDATE_LVL = 3;

		public void UpdateInfo(Proto.AchieveAchieveMsg_37_1 msg)
		{
			Info = msg;
			CheckViewTips();
		}

		public void OnGetReward(ushort id)
		{
			SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
			if (vo != null)
			{
				// Moves the id from the claimable list to the claimed list of the entry with the
				// same type and subtype.
				PCustomDataType.PAchieve achieveVo = Info.list.Find(ac => ac.type == vo.type && ac.subtype == vo.subtype);
				achieveVo.doList.Remove(id);
				achieveVo.doneList.Add(id);

				CheckViewTips();
			}
			// Raised even when no config exists for the id, so the views still refresh.
			DataUpdate(UPDATE_ACHIEVE);
		}

		public void UpdateAchieve(Proto.AchieveUpdateMsg_37_3 msg)
		{
			PCustomDataType.PAchieve achieveVo = Info.list.Find(ac => ac.type == msg.type && ac.subtype == msg.subtype);
			achieveVo.n = msg.n;
			// The claimable list is replaced by the server's list, not merged into it.
			achieveVo.doList = msg.doList;
			CheckViewTips();
			DataUpdate(UPDATE_ACHIEVE);
		}

		private void CheckViewTips()
		{
			// One entry with any claimable achievement is enough to set the flag.
			isViewTips = Info.list.FindIndex(ac => ac.doList.Count > 0) >= 0;
		}

		private void CheckTitleTips()
		{
			if (MeVo.instance.AchieveLvl >= AchieveLvlMax)
			{
				isTitleTips = false;
				return;
			}
			// Title configs are looked up by level. At level 2 with 500 points, a next-level
			// requirement of 400 sets the flag, and one of 600 clears it.
			SysAchievementTitleVo vo = BaseDataMgr.instance.GetDataById<SysAchievementTitleVo>((byte)(MeVo.instance.AchieveLvl + 1));

			if (MyPoint >= vo.achievement)
			{
				isTitleTips = true;
			}
			else
			{
				isTitleTips = false;
			}
		}

		public void UpdatePoint(uint point)
		{
			MyPoint = point;
			CheckTitleTips();
			DataUpdate(UPDATE_POINT);
		}

		public void UpdateLvl(byte lvl)
		{
			MeVo.instance.AchieveLvl = lvl;
			MeVo.instance.UpdateTitleInfo();
			CheckTitleTips();
			DataUpdate(UPDATE_LVL);
		}
	}
}
