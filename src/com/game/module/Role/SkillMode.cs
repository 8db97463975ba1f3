using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Role
{
	/// <summary>
	/// The player's skills: learned normal skills (MeVo.skills), refine skills and points (MeVo),
	/// the pet skill point pool, the red points of the skill tabs and the fight point skills give;
	/// also writes the fight reports of module 13 that the skill controllers send.
	/// </summary>
	public class SkillMode : BaseMode<SkillMode>
	{
		/// <summary>dataUpdated: the learned skills changed (3 is sent by pet changes).</summary>
		public readonly int UPDATE_SKILL = 1;

		/// <summary>dataUpdatedWithParam codes, the values of AllEnum.SkillModelEventsType.</summary>
		public const int LearnNormalSkill = 1;
		public const int RefinePointUpdate = 2;
		public const int LearnRefineSkill = 3;
		public const int UpdatePet = 5;

		public static SkillMode main => Instance;

		public uint petSkillPoint;

		public override bool ShowTips
		{
			get { return CheckNormalSkillRedPoint() || CheckPetSkillRedPoint() || CheckRefineSkillRedPoint(); }
		}

		public uint GetPetSkillPoint()
		{
			return petSkillPoint;
		}

		/// <summary>Configs of the learned skills in MeVo.skills order; null for an id without one.</summary>
		public List<SysSkillBaseVo> CurrentSkills()
		{
			return MeVo.instance.skills.ConvertAll(id => BaseDataMgr.instance.GetSysSkillBaseVo(id));
		}

		public SysSkillBaseVo GetSkillByGroup(uint group)
		{
			return CurrentSkills().Find(vo => vo != null && vo.skill_group == group);
		}

		/// <summary>Name of the job's skill at position pos (1 to 4), its first level; empty if none.</summary>
		public string GetSkillName(byte job, byte pos)
		{
			SysSkillBaseVo first = null;
			foreach (SysSkillBaseVo vo in BaseDataMgr.instance.GetDataListByType<SysSkillBaseVo>())
			{
				if (vo.job == job && vo.position == pos && (first == null || vo.skill_lvl < first.skill_lvl)) first = vo;
			}
			return first == null ? string.Empty : first.name;
		}

		/// <summary>A learned skill can go up: a next level exists, the player has its level and the gold (level 15 is the top).</summary>
		public bool CheckNormalSkillRedPoint()
		{
			foreach (SysSkillBaseVo vo in CurrentSkills())
			{
				if (vo == null || vo.lvl >= 15) continue;
				SysSkillBaseVo next = BaseDataMgr.instance.GetSysSkillBaseVo((uint)vo.next);
				if (next != null && MeVo.instance.Level >= next.lvl && MeVo.instance.gold >= (ulong)vo.beiley) return true;
			}
			return false;
		}

		/// <summary>An owned pet's talent skill can go up with the pet skill points held.</summary>
		public bool CheckPetSkillRedPoint()
		{
			foreach (SysTrumpVo sys in BaseDataMgr.instance.GetDataListByType<SysTrumpVo>())
			{
				TrumpVo pet = sys.talent_skill == 0 ? null : Trump.TrumpMode.Instance.GetTrumpByTrumpId(sys.id);
				SysSkillBaseVo vo = pet == null ? null : BaseDataMgr.instance.GetSysSkillBaseVo(pet.talentSkill);
				SysSkillBaseVo next = vo == null ? null : BaseDataMgr.instance.GetSysSkillBaseVo((uint)vo.next);
				if (next != null && MeVo.instance.Level >= next.lvl && petSkillPoint >= vo.point) return true;
			}
			return false;
		}

		/// <summary>A refine skill can go up with the refine points held.</summary>
		public bool CheckRefineSkillRedPoint()
		{
			foreach (uint id in MeVo.instance.refineSkills)
			{
				SysSkillRefineVo vo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(id);
				SysSkillRefineVo next = vo == null ? null : BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(vo.next);
				if (next != null && MeVo.instance.Level >= next.lvl && MeVo.instance.refinePoint >= vo.refine_point) return true;
			}
			return false;
		}

		/// <summary>Sum of extra_fight_point over the learned skills.</summary>
		public uint GetNomalSkillFightPoint()
		{
			uint sum = 0;
			foreach (SysSkillBaseVo vo in CurrentSkills())
			{
				if (vo != null && vo.extra_fight_point != null) foreach (uint p in vo.extra_fight_point) sum += p;
			}
			return sum;
		}

		public ulong GetRefineSkillFightPoint()
		{
			ulong sum = 0;
			foreach (uint id in MeVo.instance.refineSkills)
			{
				SysSkillRefineVo vo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(id);
				if (vo != null && vo.extra_fight_point != null) foreach (uint p in vo.extra_fight_point) sum += p;
			}
			return sum;
		}

		/// <summary>
		/// Whether b is an enemy of a under the local player's PK mode: in mode 2 (guild) every
		/// player outside the local player's guild is; mode 1 (peace) has no enemies.
		/// </summary>
		public bool CheckEmenyByFightMode(PlayerVo a, PlayerVo b)
		{
			if (a == null || b == null || a == b || MeVo.instance.pkMode != 2) return false;
			return a.guildId == 0 || a.guildId != b.guildId;
		}

		public void BuyRefinePoint(int point)
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_24(ms, (uint)point);
			AppNet.gameNet.send(ms, 13, 24);
		}

		/// <summary>Reports each monster's total lost HP (13.28) while the map is synced by the client.</summary>
		public void SendMonHurt()
		{
			List<PMonHurt> hurts = new List<PMonHurt>();
			foreach (var display in AppMap.Instance.monsterList)
			{
				MonsterVo vo = display.GetMeVoByType<MonsterVo>();
				if (vo != null && vo.CurHp < vo.Hp) hurts.Add(new PMonHurt { id = (uint)vo.Id, hurt = vo.Hp - vo.CurHp });
			}
			if (hurts.Count == 0) return;
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_28(ms, hurts);
			AppNet.gameNet.send(ms, 13, 28);
		}

		public void SendAbsorbHp(ulong id, byte type, ulong addHp)
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_15(ms, type, (uint)id, addHp);
			AppNet.gameNet.send(ms, 13, 15);
		}

		/// <summary>Another player's mp went down by mp (op 1: lowered).</summary>
		public void SendChangeOtherMp(ulong rid, ushort mp)
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_19(ms, rid, 1, mp);
			AppNet.gameNet.send(ms, 13, 19);
		}

		public void SendHeroSkillDamageList(List<PHurt> damage)
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_12(ms, damage);
			AppNet.gameNet.send(ms, 13, 12);
		}

		public void AddCrystalShield(uint skillId, uint petId, ushort x, ushort y, ulong hp)
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_16(ms, skillId, petId, x, y, hp);
			AppNet.gameNet.send(ms, 13, 16);
		}

		public void RemoveCrystalShield()
		{
			MemoryStream ms = new MemoryStream();
			Module_13.write_13_17(ms);
			AppNet.gameNet.send(ms, 13, 17);
		}
	}
}
