/*
 * Describes a teammate entry, with ids, level, job, appearance values, combat power, a flag and a
 * list of PTrumpSetSnapshot, and serializes it field by field through proto_util. read and write
 * visit the fields in the same order and end with the trump list, which is handed to
 * PTrumpSetSnapshot's own loop helpers, so the two methods must change together. readLoop and
 * writeLoop wrap many teammates behind a short count. ShallowCopy shares the trumpList reference,
 * while DeepCopy rebuilds the whole entry by serializing it and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDefendTeammate
	{
		// 角色ID
		public UInt64 roleId;
		// 等级
		public UInt16 level;
		// 职业
		public byte job;
		// 性别
		public byte sex;
		// VIP等级
		public byte vip;
		// 战斗力
		public UInt64 fightPoint;
		// 枚举FlagOfDefendTeammate: 1上阵,2外援
		public byte flag;
		// 角色名
		public String name = string.Empty;
		// 装备外形编号
		public UInt32 weapon;
		// 时装编号
		public UInt32 fashion;
		// 强化星级
		public byte weaponStar;
		// 时装强化等级
		public byte fashionStar;
		// 羽翼外观
		public UInt32 wing;
		// 羽翼突破等级编号
		public byte wingAwakeLevel;
		// 法宝列表
		public List<PTrumpSetSnapshot> trumpList = new List<PTrumpSetSnapshot>();

		public PDefendTeammate()
		{
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			level = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			sex = proto_util.readUByte(msdata);
			vip = proto_util.readUByte(msdata);
			fightPoint = proto_util.readULong(msdata);
			flag = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			weaponStar = proto_util.readUByte(msdata);
			fashionStar = proto_util.readUByte(msdata);
			wing = proto_util.readUInt(msdata);
			wingAwakeLevel = proto_util.readUByte(msdata);
			// The trump list is the last item on the wire, mirroring write, so a field added after
			// it must come after it in both methods.
			PTrumpSetSnapshot.readLoop(msdata, trumpList);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUByte(msdata, sex);
			proto_util.writeUByte(msdata, vip);
			proto_util.writeULong(msdata, fightPoint);
			proto_util.writeUByte(msdata, flag);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUByte(msdata, weaponStar);
			proto_util.writeUByte(msdata, fashionStar);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUByte(msdata, wingAwakeLevel);
			PTrumpSetSnapshot.writeLoop(msdata, trumpList);
		}

		/// <summary>
		/// Reads a short count and then that many teammates back to back, appending each new object
		/// to p; with a count of 2 the stream must hold two complete records, each including its
		/// trump list.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PDefendTeammate> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDefendTeammate data = new PDefendTeammate();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDefendTeammate> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDefendTeammate v in p)
			{
				v.write(msdata);
			}
		}

		public PDefendTeammate ShallowCopy()
		{
			// MemberwiseClone copies the trumpList reference, so the copy and the original share
			// one list and a change to it shows in both.
			return (PDefendTeammate)base.MemberwiseClone();
		}

		public PDefendTeammate DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds the stream that write left at its end, so read starts from the first
			// serialized field.
			tmp.Position = 0;

			PDefendTeammate ret = new PDefendTeammate();
			ret.read(tmp);
			return ret;
		}
	}
}
