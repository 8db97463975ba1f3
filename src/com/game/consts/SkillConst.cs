/*
 * Gathers skill numbers as constants: group ids, skill id ranges, attack ids, buff target codes
 * and special effect codes, plus two helpers that work on them. AddNomalSkillList builds a role's
 * skill id list by job, putting fixed attack ids ahead of the role's own skills. GetSkillByGroup
 * turns one of three groups into a skill record from BaseDataMgr. The values of
 * normalSkillGroupConvertDic (104, 203 and 304) are exactly the groups GetSkillByGroup resolves,
 * so a converted group can be passed straight to it.
 */
using com.game.data;
using com.game.manager;
using com.game.vo;
using System.Collections.Generic;
namespace com.game.consts
{
	public class SkillConst
	{
		public const uint SkillType_Equipt = 6u;

		/// <summary>
		/// Each family here holds three group ids that differ only in the last digit, e.g. 141, 142
		/// and 143.
		/// </summary>
		public const uint SWORD_BIG_SKILL_GROUP1 = 141u;

		public const uint SWORD_BIG_SKILL_GROUP2 = 142u;

		public const uint SWORD_BIG_SKILL_GROUP3 = 143u;

		public const uint YAOHU_BIG_SKILL_GROUP1 = 241u;

		public const uint YAOHU_BIG_SKILL_GROUP2 = 242u;

		public const uint YAOHU_BIG_SKILL_GROUP3 = 243u;

		public const uint CIKE_BIG_SKILL_GROUP1 = 341u;

		public const uint CIKE_BIG_SKILL_GROUP2 = 342u;

		public const uint CIKE_BIG_SKILL_GROUP3 = 343u;

		public const uint YAOHU_ATTACK_GROUP1 = 201u;

		public const uint YAOHU_ATTACK_GROUP2 = 202u;

		public const uint YAOHU_ATTACK_GROUP3 = 203u;

		public const uint YAOHU_HBC_GROUP1 = 221u;

		public const uint YAOHU_HBC_GROUP2 = 222u;

		public const uint YAOHU_HBC_GROUP3 = 223u;

		public const uint YAOHU_SHS_GROUP1 = 231u;

		public const uint YAOHU_SHS_GROUP2 = 232u;

		public const uint YAOHU_SHS_GROUP3 = 233u;

		/// <summary>
		/// Some of these codes share values with the TRUMP_SPECEFF codes below: 23, 24, 26 and 27
		/// appear in both sets.
		/// </summary>
		public const int GUARD_SKILL_DEL_MP = 14;

		public const int GUARD_SKILL_HPUP = 18;

		public const int GUARD_SKILL_THORNS = 23;

		public const int GUARD_SKILL_ADD_DAMAGE = 24;

		public const int GUARD_SKILL_ATTACK_BRUISE = 25;

		public const int GUARD_SKILL_DE_BUFF = 26;

		public const int GUARD_SKILL_HP_ATTACK = 27;

		public const int GUARD_SKILL_ASTHENIA = 39;

		/// <summary>
		/// Static field rather than const, because C# allows no const arrays.
		/// </summary>
		public static uint[] CHANGE_POSITION_GROUPS = new uint[]
		{
			311u,
			131u
		};

		public const uint SKILL_NUM = 5u;

		public const uint NORMAL_SKILL_NUM = 3u;

		public const uint JOB_JIAN_SKILL_FIRST = 10000u;

		public const int Sword_Skill_Group_Roll = 100;

		public const int Magic_Skill_Group_Roll = 600;

		/// <summary>
		/// In each Min/Max pair the two ends differ by 5, e.g. 13000 and 13005.
		/// </summary>
		public const uint Sword_Skill3_ID_Min = 13000u;

		public const uint Sword_Skill3_ID_Max = 13005u;

		public const uint Sword_Skill4_ID_Min = 14000u;

		public const uint Sword_Skill4_ID_Max = 14005u;

		public const uint Assassin_Skill2_ID_Min = 72000u;

		public const uint Assassin_Skill2_ID_Max = 72005u;

		public const uint Assassin_Skill3_ID_Min = 73000u;

		public const uint Assassin_Skill3_ID_Max = 73005u;

		public const uint Assassin_Skill4_ID_Min = 74000u;

		public const uint Assassin_Skill4_ID_Max = 74005u;

		/// <summary>
		/// 10001 to 10003 are the first three entries AddNomalSkillList gives job 1, and 10004 is
		/// the record GetSkillByGroup looks up for group 104.
		/// </summary>
		public const uint Sword_Attack1_ID = 10001u;

		public const uint Sword_Attack2_ID = 10002u;

		public const uint Sword_Attack3_ID = 10003u;

		public const uint Sword_Attack4_ID = 10004u;

		public const uint Magic_Attack1_ID = 60001u;

		public const uint Magic_Attack2_ID = 60002u;

		public const uint Magic_Attack3_ID = 60003u;

		public const uint Assassin_Attack1_ID = 70001u;

		public const uint Assassin_Attack2_ID = 70002u;

		public const uint Assassin_Attack3_ID = 70003u;

		public const uint Assassin_Attack4_ID = 70004u;

		public const int BUFF_TARGET_SELF = 1;

		public const int BUFF_TARGET_ENEMY = 2;

		public const int BUFF_TARGET_MASTER = 3;

		public const int BUFF_TARGET_SELF_MASTER = 4;

		public const int BUFF_CAMP = 5;

		public const int BUFF_MONSTER_2 = 6;

		public const int BUFF_MONSTER_3 = 7;

		public const int TRUMP_SPECEFF_CHANGE_BODY = 1;

		public const int TRUMP_SPECEFF_EARTH_POWER = 2;

		public const int TRUMP_SPECEFF_ADD_MASTERHP = 3;

		public const int TRUMP_SPECEFF_ADD_MASTERMP = 4;

		public const int TRUMP_SPECEFF_CLEAR_DEBUFF = 5;

		public const int TRUMP_SPECEFF_ADD_SELF_MASTER_HP = 6;

		public const int TRUMP_SPECEFF_ADD_BUFF = 7;

		/// <summary>
		/// The numbering jumps from 7 to 11, so no codes 8 to 10 are defined in this block.
		/// </summary>
		public const int TRUMP_SPECEFF_ADDATTR = 11;

		public const int TRUMP_SPECEFF_ADDBUFF = 12;

		public const int TRUMP_SPECEFF_BLOODSUCKING = 13;

		public const int TRUMP_SPECEFF_REDUCE_MAGIC = 14;

		public const int TRUMP_SPECEFF_SCOPE_REHURT = 15;

		public const int TRUMP_SPECEFF_HURT_ADD_SHIELD_HP = 16;

		public const int TRUMP_SPECEFF_SCOPE_REDUCE_ATTACK = 17;

		public const int TRUMP_SPECEFF_INTERNAL_ADD_HP = 18;

		public const int TRUMP_SPECEFF_HURT_ADD_SHIELD_MISS = 19;

		public const int TRUMP_SPECEFF_FORCE_CRIT = 20;

		public const int TRUMP_SPECEFF_PROB_CRIT = 21;

		public const int TRUMP_SPECEFF_ADD_TRUMP_SKILL_RATE = 22;

		public const int TRUMP_SPECEFF_REFLECT_DAMAGE = 23;

		public const int TRUMP_SPECEFF_ADD_DAMAGE = 24;

		public const int TRUMP_SPECEFF_PROB_ADD_DAMAGE = 25;

		public const int TRUMP_SPECEFF_DEBUFF_RESISTANT = 26;

		public const int TRUMP_SPECEFF_ADD_ATTACK_BYHURT = 27;

		public const int TRUMP_SPECEFF_INTERNAL_HURT = 28;

		public const int TRUMP_SPECEFF_ADD_DESTROY_SHIELD = 29;

		public const int TRUMP_SPECEFF_INTERNAL_ADD_MASTER_HP = 30;

		public const int TRUMP_SPECEFF_INTERNAL_ADD_MASTER_PET_HP = 31;

		public const int TRUMP_SPECEFF_ADD_MASTER_MP_RECOVER = 32;

		/// <summary>
		/// These continue the same numbering, 33 to 37, under SKILL_ and Equip_ prefixes.
		/// </summary>
		public const int SKILL_SPECEFF_ADD_SHIELD = 33;

		public const int SKILL_SPECEFF_CALL_CRYSTAL_SHIELD = 34;

		public const int Equip_SPECEFF_NEGLECT_DEF = 35;

		public const int Equip_SPECEFF_ADD_DAMAGEPER = 36;

		public const int Equip_SPECEFF_ADD_BUFF_TOENEMY = 37;

		public const int SubTypePassive_Att = 3;

		public const int SubTypePassive_Hurt = 4;

		/// <summary>
		/// The passive values match effect codes above: 13 equals TRUMP_SPECEFF_BLOODSUCKING, and
		/// 35, 36 and 37 equal the three Equip_SPECEFF codes.
		/// </summary>
		public const int PassiveSkill_Suck = 13;

		public const int PassiveSkill_reDef = 35;

		public const int PassiveSkill_hurtRatio = 36;

		public const int PassiveSkill_AddBuff = 37;

		public const int RefineSkillType1 = 1;

		public const int RefineSkillType2 = 2;

		/// <summary>
		/// Same number as YAOHU_SHS_GROUP1, but typed int instead of uint.
		/// </summary>
		public const int ShuiJingDunGroup = 231;

		public const uint EffectID_Refine_ReduceAbsorb = 100010u;

		/// <summary>
		/// Keys 101 to 103 map to 104, 201 and 202 map to 203, and 301 to 303 map to 304. No key
		/// maps to itself, so looking up 203 or another target finds no entry.
		/// </summary>
		public static Dictionary<uint, uint> normalSkillGroupConvertDic = new Dictionary<uint, uint>
		{
			{
				101u,
				104u
			},
			{
				102u,
				104u
			},
			{
				103u,
				104u
			},
			{
				201u,
				203u
			},
			{
				202u,
				203u
			},
			{
				301u,
				304u
			},
			{
				302u,
				304u
			},
			{
				303u,
				304u
			}
		};

		/// <summary>
		/// Job 1 gets 10001 to 10003 and job 3 gets 30001 to 30003, each followed by pvo.skills in
		/// order. Job 2 gets a modified list (see below), and any other job gets an empty list.
		/// pvo.skills must not be null, or AddRange throws.
		/// </summary>
		public static List<uint> AddNomalSkillList(BaseRoleVo pvo)
		{
			List<uint> list = new List<uint>();
			int job = pvo.job;
			if (job != 1)
			{
				if (job != 2)
				{
					if (job == 3)
					{
						list.AddRange(new uint[]
						{
							30001u,
							30002u,
							30003u
						});
						list.AddRange(pvo.skills);
					}
				}
				else
				{
					list.AddRange(new uint[]
					{
						20001u,
						20002u
					});
					list.AddRange(pvo.skills);
					// Job 2 starts with only two fixed ids, so index 3 falls after the first own
					// skill. For example, skills {a, b} give [20001, 20002, a, 0, b]. If
					// pvo.skills is empty, the list holds just 2 items and Insert(3) throws
					// ArgumentOutOfRangeException.
					list.Insert(3, 0u);
				}
			}
			else
			{
				list.AddRange(new uint[]
				{
					10001u,
					10002u,
					10003u
				});
				list.AddRange(pvo.skills);
			}
			return list;
		}

		/// <summary>
		/// Resolves only groups 104, 203 and 304. For each, the id is the group's hundreds digit
		/// times 10000 plus its last two digits, e.g. 203 gives 20003. Any other group, including
		/// the dictionary keys, returns null without calling BaseDataMgr.
		/// </summary>
		public static SysSkillBaseVo GetSkillByGroup(uint group)
		{
			if (group == 104u)
			{
				return BaseDataMgr.instance.GetSysSkillBaseVo(10004u);
			}
			if (group == 203u)
			{
				return BaseDataMgr.instance.GetSysSkillBaseVo(20003u);
			}
			if (group == 304u)
			{
				return BaseDataMgr.instance.GetSysSkillBaseVo(30004u);
			}
			return null;
		}
	}
}
