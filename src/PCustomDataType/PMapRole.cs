/*
 * Carries a role's full map appearance (identity, position, health, equipment looks, pets, guild,
 * partner and ranking values) and serializes it to and from a MemoryStream. read and write walk
 * the fields in one shared wire order that is not the declaration order. Nested lists go to
 * PMapPet, PBattleInfo, PMapLove and PWorkFightSpirit, and the uint lists go to proto_util.
 * readLoop and writeLoop frame a list of roles as a short count then each role, and DeepCopy
 * clones by a write then read round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMapRole
	{
		//	人物id
		public ulong id;

		//	名称
		public string name = string.Empty;

		//	性别
		public byte sex;

		//	等级
		public ushort level;

		//	职业
		public byte job;

		//	场景id
		public uint mapId;

		//	x
		public ushort x;

		//	y
		public ushort y;

		//	当前血量
		public ulong hp;

		//	满血
		public ulong hpFull;

		//	buff状态列表
		public List<uint> buffList = new List<uint> ();

		//	状态
		public uint state;

		//	武器
		public uint weapon;

		//	称号列表
		public List<uint> titleList = new List<uint> ();

		//	阵营
		public byte camp;
		
		//	vip等级
		public byte vip;
		
		//	战力
		public ulong fightPoint;

		//	时装
		public uint fashion;

		//	武器星级
		public byte weaponStar;

		//	时装星级
		public byte fashionStar;

		//	翅膀
		public uint wing;

		//	翅膀等级
		public byte wingAwakeLevel;

		//	宠物列表
		public List<PMapPet> petList = new List<PMapPet> ();

		//	攻击信息列表
		public List<PBattleInfo> battleInfo = new List<PBattleInfo> ();

		//	是否守护中
		public byte guard;

		//	恋爱状态(0-没有 1-已表白 2-已成爱侣)
		public byte loveState;

		//	求爱对象id
		public ulong loveId;

		//	求爱对象名字
		public string loveName = string.Empty;

		//	坐骑id
		public uint mountId;

		//	坐骑等阶
		public byte mountGrade;

		//	仙盟id
		public uint guildId;

		//	仙盟名字
		public string guildName = string.Empty;

		//	成员职位
		public byte guildPosition;

		//	爱侣关系
		public List<PMapLove> loveInfo = new List<PMapLove>();

		//	阶级
		public ushort stageLevel;

		//	勋章
		public ushort medal;

		//	名字美化
		public byte nameBeautify;

		//	声望等阶
		public byte fameLvl;

		//	采集经验
		public uint collect;

		//	评分
		public uint score;

		//	坐骑速度值
		public uint mountSpeed;

		//	坐骑批次
		public byte mountStar;

		//	战魂
		public List<PWorkFightSpirit> fightSpirit = new List<PWorkFightSpirit>();

		//	全服标示
		public ushort servId;

		//	全民成就等阶
		public byte achieveLvl;

		//	宠物战力
		public uint cbPet;

		//	套装洗练等级
		public byte suitRefine;

		public PMapRole ()
		{
		}

		/// <summary>
		/// Consumes fields in wire order, which differs from declaration order: loveInfo comes
		/// right after nameBeautify, suitRefine precedes servId, and fightSpirit is last. Every
		/// step must mirror write, or all later fields are read from the wrong offsets.
		/// </summary>
		public void read (MemoryStream msdata)
		{
			id = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
			sex = proto_util.readUByte (msdata);
			level = proto_util.readUShort (msdata);
			job = proto_util.readUByte (msdata);
			mapId = proto_util.readUInt (msdata);
			x = proto_util.readUShort (msdata);
			y = proto_util.readUShort (msdata);
			hp = proto_util.readULong (msdata);
			hpFull = proto_util.readULong (msdata);
			proto_util.readLoopUInt (msdata, buffList);
			state = proto_util.readUInt (msdata);
			weapon = proto_util.readUInt (msdata);
			proto_util.readLoopUInt (msdata, titleList);
			camp = proto_util.readUByte (msdata);
			vip = proto_util.readUByte (msdata);
			fightPoint = proto_util.readULong (msdata);
			fashion = proto_util.readUInt (msdata);
			weaponStar = proto_util.readUByte (msdata);
			fashionStar = proto_util.readUByte (msdata);
			wing = proto_util.readUInt (msdata);
			wingAwakeLevel = proto_util.readUByte (msdata);
			// PMapPet.readLoop appends, so reading into an object whose petList already has
			// entries adds to them instead of replacing them.
			PMapPet.readLoop (msdata, petList);
			PBattleInfo.readLoop (msdata, battleInfo);
			guard = proto_util.readUByte (msdata);
			loveState = proto_util.readUByte (msdata);
			loveId = proto_util.readULong (msdata);
			loveName = proto_util.readString (msdata);
			mountId = proto_util.readUInt (msdata);
			mountGrade = proto_util.readUByte (msdata);
			guildId = proto_util.readUInt (msdata);
			guildName = proto_util.readString (msdata);
			guildPosition = proto_util.readUByte (msdata);
			stageLevel = proto_util.readUShort (msdata);
			medal = proto_util.readUShort (msdata);
			nameBeautify = proto_util.readUByte (msdata);
			PMapLove.readLoop (msdata, loveInfo);
			fameLvl = proto_util.readUByte (msdata);
			collect = proto_util.readUInt (msdata);
			score = proto_util.readUInt (msdata);
			mountSpeed = proto_util.readUInt (msdata);
			mountStar = proto_util.readUByte (msdata);
			suitRefine = proto_util.readUByte (msdata);
			servId = proto_util.readUShort (msdata);
			achieveLvl = proto_util.readUByte (msdata);
			cbPet = proto_util.readUInt (msdata);
			PWorkFightSpirit.readLoop (msdata, fightSpirit);
		}

		/// <summary>
		/// Emits the same sequence read expects, so a field added here must be added at the same
		/// position in read. A null petList throws NullReferenceException in PMapPet.writeLoop when
		/// its Count is read.
		/// </summary>
		public void write (MemoryStream msdata)
		{
			proto_util.writeULong (msdata, id);
			proto_util.writeString (msdata, name);
			proto_util.writeUByte (msdata, sex);
			proto_util.writeUShort (msdata, level);
			proto_util.writeUByte (msdata, job);
			proto_util.writeUInt (msdata, mapId);
			proto_util.writeUShort (msdata, x);
			proto_util.writeUShort (msdata, y);
			proto_util.writeULong (msdata, hp);
			proto_util.writeULong (msdata, hpFull);
			proto_util.writeLoopUInt (msdata, buffList);
			proto_util.writeUInt (msdata, state);
			proto_util.writeUInt (msdata, weapon);
			proto_util.writeLoopUInt (msdata, titleList);
			proto_util.writeUByte (msdata, camp);
			proto_util.writeUByte (msdata, vip);
			proto_util.writeULong (msdata, fightPoint);
			proto_util.writeUInt (msdata, fashion);
			proto_util.writeUByte (msdata, weaponStar);
			proto_util.writeUByte (msdata, fashionStar);
			proto_util.writeUInt (msdata, wing);
			proto_util.writeUByte (msdata, wingAwakeLevel);
			PMapPet.writeLoop (msdata, petList);
			PBattleInfo.writeLoop (msdata, battleInfo);
			proto_util.writeUByte (msdata, guard);
			proto_util.writeUByte (msdata, loveState);
			proto_util.writeULong (msdata, loveId);
			proto_util.writeString (msdata, loveName);
			proto_util.writeUInt (msdata, mountId);
			proto_util.writeUByte (msdata, mountGrade);
			proto_util.writeUInt (msdata, guildId);
			proto_util.writeString (msdata, guildName);
			proto_util.writeUByte (msdata, guildPosition);
			proto_util.writeUShort (msdata, stageLevel);
			proto_util.writeUShort (msdata, medal);
			proto_util.writeUByte (msdata, nameBeautify);
			PMapLove.writeLoop (msdata, loveInfo);
			proto_util.writeUByte (msdata, fameLvl);
			proto_util.writeUInt (msdata, collect);
			proto_util.writeUInt (msdata, score);
			proto_util.writeUInt (msdata, mountSpeed);
			proto_util.writeUByte (msdata, mountStar);
			proto_util.writeUByte (msdata, suitRefine);
			proto_util.writeUShort (msdata, servId);
			proto_util.writeUByte (msdata, achieveLvl);
			proto_util.writeUInt (msdata, cbPet);
			PWorkFightSpirit.writeLoop (msdata, fightSpirit);
		}

		/// <summary>
		/// Reads a short count, then that many roles back to back, each consuming its own nested
		/// lists. Roles are appended to p, and a count of zero or below adds none.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMapRole> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMapRole lp = new PMapRole ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		/// <summary>
		/// The list size is cast to short, so the count read back matches only for up to 32767
		/// roles.
		/// </summary>
		public static void writeLoop (MemoryStream msdata, List<PMapRole> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMapRole i in p) {
				i.write (msdata);
			}
		}

		/// <summary>
		/// MemberwiseClone copies references, so the copy shares buffList, titleList, petList and
		/// the other lists with the original; adding a pet to one shows in both.
		/// </summary>
		public PMapRole ShallowCopy ()
		{
			return (PMapRole)MemberwiseClone ();
		}

		/// <summary>
		/// Gives the copy its own lists: the new role starts with empty lists and read fills them,
		/// so a role with two pets yields a copy holding two new PMapPet objects. Rewinding to 0 is
		/// needed because write leaves the position at the end.
		/// </summary>
		public PMapRole DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMapRole copy = new PMapRole ();
			copy.read (ms);
			return copy;
		}
	}
}
