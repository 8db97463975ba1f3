/*
 * Keeps the client-side state of pet formations: per-type slot layouts in groupDic, the slot
 * unlock table in groupConfig, and the pet lists and active group number that LingBaoGroupControl
 * fills. A 38_14 reply goes through setGroupData into createGroupVo, which builds a fixed 2x2 slot
 * grid (plus a third group-1 slot for trumpFight), places the reported pets and HP, stores the
 * layout and then calls DataUpdate. GetGroupPTrumpSetList turns a layout back into the (group,
 * set, id) list sent on save. initConfig has to run before any LingBaoGroupItemVO is built with a
 * group and set, because those constructors index groupConfig.
 */
using System;
using System.Collections.Generic;
using Proto;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.vo;

public class LingBaoGroupMode : BaseMode<LingBaoGroupMode>
{
	public const int UPDATE_PET_GROUP = 9001;

	/**
	 * 最大组合数
	 * */
	public const int groupNum = 2;
	public const int groupItemNum = 2;

	public List<List<TrumpVo>> PetGroup = new List<List<TrumpVo>>();
	public int nowPetGroup = -1;


	public List<TrumpVo> lingbaoVoList = new List<TrumpVo>();
	public List<TrumpVo> trumpVoList = new List<TrumpVo>();

	public Dictionary<TRUMP_GROUP_TYPE , LingBaoGroupVO> groupDic = new Dictionary<TRUMP_GROUP_TYPE, LingBaoGroupVO>();

	public List<List<LingBaoGroupConfigVO>> groupConfig = new List<List<LingBaoGroupConfigVO>>();
	public LingBaoGroupMode ()
	{
	}

	/// <summary>
	/// Maps a 1-based group and set to a flat 0-based index with two sets per group: group 2, set 1
	/// gives (2-1)*2+(1-1) = 2. Zero is not guarded, so group 0 yields a negative index.
	/// </summary>
	public static int GetGroupIndex(byte group, byte set)
	{
		return (group - 1) * 2 + (set - 1);
	}

	public void initConfig()
	{
		// Registers the Temp key with a null layout, so GetGroupPTrumpSetList(Temp) finds the key
		// and returns an empty list instead of throwing, and the HP and pet lookups treat it as no
		// layout.
		groupDic [TRUMP_GROUP_TYPE.Temp] = null;

		groupConfig.Add (new List<LingBaoGroupConfigVO>());
		groupConfig.Add (new List<LingBaoGroupConfigVO>());

		
		// Each group has exactly two config entries, so a trumpFight third slot (group 1, set 3)
		// gets a null config from getConfig.
		groupConfig [0].Add (new LingBaoGroupConfigVO (9, ""));
		groupConfig [0].Add (new LingBaoGroupConfigVO (40, LanguageManager.GetWord("LingBaoGroupMode_100")));


		groupConfig [1].Add (new LingBaoGroupConfigVO (50, LanguageManager.GetWord("LingBaoGroupMode_200")));
		groupConfig [1].Add (new LingBaoGroupConfigVO (55, LanguageManager.GetWord("LingBaoGroupMode_300")));

	}

	/**
	 * 根据玩家取回的数据构造所有灵宠和翅膀数据
	 * */
	public void initAllVO()
	{
		lingbaoVoList = Singleton<TrumpMode>.Instance.GetAllLingBao ();
		trumpVoList = Singleton<TrumpMode>.Instance.GetAllTrump (false);
	}



	public LingBaoGroupVO getGroupVOByType(TRUMP_GROUP_TYPE type)
	{
		if (groupDic.ContainsKey (type)) {
			return groupDic [type];
		}
		return null;
	}

	/**
	 * 根据协议构造组合vo
	 * */
	public LingBaoGroupVO createGroupVo(TrumpActiveMsg_38_14 msg)
	{
		LingBaoGroupVO vo = new LingBaoGroupVO ();
		List<List<LingBaoGroupItemVO>> group = new List<List<LingBaoGroupItemVO>>();
		group.Add (new List<LingBaoGroupItemVO> ());
		group.Add (new List<LingBaoGroupItemVO> ());
		// Every position is created up front so the activeList loop can index
		// group[pg.group-1][pg.set-1] directly; slots the server does not report keep lingbaoID 0
		// and group/set 0.
		group [0].Add (new LingBaoGroupItemVO ((TRUMP_GROUP_TYPE)msg.type, 1, 1));
		group [0].Add (new LingBaoGroupItemVO ((TRUMP_GROUP_TYPE)msg.type, 1, 2));
		group [1].Add (new LingBaoGroupItemVO ((TRUMP_GROUP_TYPE)msg.type, 2, 1));
		group [1].Add (new LingBaoGroupItemVO ((TRUMP_GROUP_TYPE)msg.type, 2, 2));
		if (msg.type == (int)TRUMP_GROUP_TYPE.trumpFight)
		{
			// The pet arena's formation holds three pets in group 1 (TrumpEmbattle's head1..head3);
			// its screens read no config, so its third slot needs none in groupConfig.
			group[0].Add (new LingBaoGroupItemVO ((TRUMP_GROUP_TYPE)msg.type, 1, 3));
		}
		vo.group = group;
		vo.groupType = (TRUMP_GROUP_TYPE)msg.type;


		foreach (PCustomDataType.PTrumpSet pg in msg.activeList)
		{
			// An entry whose group or set is 0 or lies outside this grid (for example set 3
			// outside trumpFight) throws ArgumentOutOfRangeException.
			LingBaoGroupItemVO gvo = group[pg.group - 1][pg.@set - 1];
			gvo.groupType = (TRUMP_GROUP_TYPE)msg.type;
			gvo.group = pg.group;
			gvo.set = pg.@set;
			
			gvo.config = getConfig (pg.group, pg.@set);
			gvo.lingbaoID = pg.id;
			// Secondary ids are reset to an empty list for every reported slot, so only the main
			// pet id comes from the message.
			gvo.trumpIDList = new List<uint> ();
		}
		// theirTrumpDic starts empty and this method adds nothing to it, so getTheirTrump returns
		// null for this layout unless entries are added elsewhere.
		vo.theirTrumpDic = new Dictionary<uint, PCustomDataType.PTrump>();

		vo.hpData = new Dictionary<uint, uint>();
		foreach (var item in msg.petHpInfo)
		{
			// A repeated key overwrites the earlier value instead of throwing.
			vo.hpData[item.key] = item.val;
		}
		return vo;
	}

	private LingBaoGroupConfigVO getConfig(int group, int set)
	{
		// Both checks compare a count with a 1-based value: group 2 passes when Count is 2, while
		// set 3 fails against two configs and returns null.
		if (groupConfig.Count >= group)
		{
			List<LingBaoGroupConfigVO> config = groupConfig[group - 1];
			if (config != null && config.Count >= set)
			{
				return config[set - 1];
			}
		}
		return null;
	}



	/**
	 * 设置组合数据
	 * */
	public void setGroupData(TrumpActiveMsg_38_14 msg)
	{
		TRUMP_GROUP_TYPE type = (TRUMP_GROUP_TYPE)msg.type;
		groupDic[type] = createGroupVo(msg);
		// Listeners receive the group type's int value as the update code.
		DataUpdate((int)type);
	}

	public List<PCustomDataType.PTrumpSet> GetGroupPTrumpSetList(TRUMP_GROUP_TYPE type)
	{
		// Throws KeyNotFoundException if no layout of this type has been stored yet.
		LingBaoGroupVO vo = groupDic [type];
		return GetGroupPTrumpSetList (vo);
	}

	public List<PCustomDataType.PTrumpSet> GetGroupPTrumpSetList(LingBaoGroupVO vo)
	{
		List<PCustomDataType.PTrumpSet> msmList = new List<PCustomDataType.PTrumpSet>();
		if (vo == null)
		{
			return msmList;
		}
		for(var i = 0;i<vo.group.Count;i++)
		{
			var g = vo.group[i];
			for(int j=0;j<g.Count;j++)
			{
				var item = g[j];
				PCustomDataType.PTrumpSet trumpPositionNest = new PCustomDataType.PTrumpSet();
				// Positions come from the list indices, converted back to 1-based, not from the
				// slot's stored group/set: index [1][0] becomes group 2, set 1. Slots with id 0
				// are dropped, so only occupied positions are sent.
				trumpPositionNest.group = (byte)(i + 1);
				trumpPositionNest.set = (byte)(j + 1);
				trumpPositionNest.id = item.lingbaoID;
				if (trumpPositionNest.id == 0)
				{
					continue;
				}
				msmList.Add(trumpPositionNest);
			}
		}
		return msmList;
	}

	public void SetGroupOpenState(int group, int set)
	{
		// Opens every slot in groups 1..group, except that in the last of them slots from index
		// set onward stay closed: group 2, set 1 opens both group-1 slots and group-2 slot 1 and
		// closes group-2 slot 2. Later groups are untouched.
		for (int i = 0; i < group; i++)
		{
			List<LingBaoGroupConfigVO> vo = groupConfig[i];
			for(int j = 0;j < vo.Count;j++)
			{
				LingBaoGroupConfigVO cvo = vo[j];
				cvo.isOpen = true;
				if (i == group - 1 && j >= set)
				{
					cvo.isOpen = false;
				}
			}
		}
	}

	public uint getPetHp(TRUMP_GROUP_TYPE type, uint id)
	{
		if (groupDic.ContainsKey(type))
		{
			LingBaoGroupVO vo = groupDic[type];
			if (vo != null && vo.hpData.ContainsKey(id ))
			{
				return vo.hpData[id];
			}
		}
		// 10000 is the fallback when no HP is recorded; LingBaoGroupItem divides by 10000f, so it
		// shows as a full bar.
		return 10000;
	}

	public PCustomDataType.PTrump getTheirTrump(TRUMP_GROUP_TYPE type, uint id)
	{
		if (groupDic.ContainsKey(type))
		{
			LingBaoGroupVO vo = groupDic[type];
			if (vo != null && vo.theirTrumpDic.ContainsKey(id))
			{
				return vo.theirTrumpDic[id];
			}
		}
		return null;
	}

	public void FirstGetLingBao(uint id)
	{
		// Requires a NORMAL layout already in groupDic; the pet goes into group 1, slot 1 and the
		// whole layout is then sent to the server.
		LingBaoGroupVO vo = groupDic[TRUMP_GROUP_TYPE.NORMAL];
		vo.group[0][0].lingbaoID = id;
		Singleton<LingBaoGroupControl>.Instance.SaveGroup(TRUMP_GROUP_TYPE.NORMAL);
	}

	public void clearTempVO()
	{
		
		// The key is kept with a null value, as initConfig set it, rather than removed.
		Singleton<LingBaoGroupMode> .Instance .groupDic[TRUMP_GROUP_TYPE.Temp] = null;
	}

	public bool checkIsChuZhan(uint id)
	{
		bool r = false;
		// Checks every layout type except NONE and stops at the first that holds the pet; an
		// absent or null layout leaves r false and the scan continues.
		foreach(TRUMP_GROUP_TYPE type in Enum.GetValues(typeof(TRUMP_GROUP_TYPE)))
		{
			if (type == TRUMP_GROUP_TYPE.NONE)
			{
				continue;
			}
			if (groupDic.ContainsKey(type))
			{
				LingBaoGroupVO vo = groupDic[type];
				 r = vo != null && vo.CheckContainPetById(id);
				if (r) break;
			}
		}
		return r;
	}
}
