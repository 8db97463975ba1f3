/*
 * Holds one formation slot: its 1-based group and set, main pet id (0 when empty), secondary pet
 * ids and a config entry shared with LingBaoGroupMode.groupConfig. The constructor stores only
 * groupType and, when group and set are both positive and the group has enough entries, that
 * config. getFight adds the main and secondary fight values and returns 0 if the main pet is
 * missing.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using com.game.module.test;
using com.game.vo;
namespace Com.Game.Module.Trump
{
	public class LingBaoGroupItemVO
	{
		public uint group;
		public uint set;
		public uint lingbaoID;
		
		public List<uint> trumpIDList = new List<uint>();
		public LingBaoGroupConfigVO config;
		public TRUMP_GROUP_TYPE groupType;
		public LingBaoGroupItemVO (TRUMP_GROUP_TYPE groupType, int group = 0, int set = 0)
		{
			this.groupType = groupType;
			if (group > 0 && set > 0)
			{
				List<List<LingBaoGroupConfigVO>> groupConfig = Singleton<LingBaoGroupMode>.Instance.groupConfig;
				if (groupConfig[group - 1].Count >= set)
				{
					
					config = groupConfig[group - 1][set - 1];
				}

			}
		}




		/**
		 * 战力
		 * */
		public ulong getFight()
		{
			ulong fight = 0;
			TrumpVo lvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(lingbaoID, groupType);
			if (lvo == null)
			{
				return 0;
			}
			fight += lvo.fight;
			foreach(uint id in trumpIDList)
			{
				TrumpVo trumpvo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(id, groupType);
				fight += trumpvo.fight;
			}
			return fight;
		}

		public LingBaoGroupItemVO clone()
		{
			LingBaoGroupItemVO vo = new LingBaoGroupItemVO (groupType);
			vo.group = group;
			vo.set = set;
			vo.config = config;
			vo.groupType = groupType;
			vo.lingbaoID = lingbaoID;
			// The id list is copied, so editing the clone leaves the original untouched, while
			// config stays shared.
			vo.trumpIDList = new List<uint>(trumpIDList.ToArray());


			return vo;
		}
	}
}
