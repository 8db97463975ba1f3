/*
 * Carries a player's full defending-character data: id, position, a PBaseAttr block, two uint
 * lists, appearance values and a PTrumpSetInfo list. read and write walk the same field order.
 * They hand the attribute block and the trump list to those types' own methods, and the two uint
 * lists to proto_util's loop helpers. Instances are grouped with the short-counted readLoop and
 * writeLoop. DeepCopy gives a copy with its own role object and lists by serializing into a
 * temporary stream and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	// 返回自己英灵信息
	[Serializable]
	public class PDefendTeammateAllInfo
	{
		// 玩家id
		public UInt64 roleId;
		// 坐标x
		public UInt16 posX;
		// 坐标y
		public UInt16 posY;
		// 角色属性
		public PBaseAttr role = new PBaseAttr();
		// 天赋
		public List<UInt32> skills = new List<UInt32>();
		// 技能精炼等级
		public List<UInt32> skillRefine = new List<UInt32>();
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
		public List<PTrumpSetInfo> trumpList = new List<PTrumpSetInfo>();

		public PDefendTeammateAllInfo()
		{
		}

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			posX = proto_util.readUShort(msdata);
			posY = proto_util.readUShort(msdata);
			// role is filled in place, into the PBaseAttr created with this object, rather than
			// replaced by a new instance.
			role.read(msdata);
			// skills and skillRefine are two separate counted lists read in this order; swapping
			// them in only one of read or write would hand each list the other's values.
			proto_util.readLoopUInt(msdata, skills);
			proto_util.readLoopUInt(msdata, skillRefine);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			weaponStar = proto_util.readUByte(msdata);
			fashionStar = proto_util.readUByte(msdata);
			wing = proto_util.readUInt(msdata);
			wingAwakeLevel = proto_util.readUByte(msdata);
			PTrumpSetInfo.readLoop(msdata, trumpList);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUShort(msdata, posX);
			proto_util.writeUShort(msdata, posY);
			role.write(msdata);
			proto_util.writeLoopUInt(msdata, skills);
			proto_util.writeLoopUInt(msdata, skillRefine);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUByte(msdata, weaponStar);
			proto_util.writeUByte(msdata, fashionStar);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeUByte(msdata, wingAwakeLevel);
			PTrumpSetInfo.writeLoop(msdata, trumpList);
		}

		public static void readLoop(MemoryStream msdata, List<PDefendTeammateAllInfo> p)
		{
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDefendTeammateAllInfo data = new PDefendTeammateAllInfo();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDefendTeammateAllInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDefendTeammateAllInfo v in p)
			{
				v.write(msdata);
			}
		}

		public PDefendTeammateAllInfo ShallowCopy()
		{
			// MemberwiseClone copies references, so the copy shares role, skills, skillRefine and
			// trumpList with the original.
			return (PDefendTeammateAllInfo)base.MemberwiseClone();
		}

		public PDefendTeammateAllInfo DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds after write so read consumes the bytes just produced rather than starting at
			// the stream's end.
			tmp.Position = 0;

			PDefendTeammateAllInfo ret = new PDefendTeammateAllInfo();
			ret.read(tmp);
			return ret;
		}
	}
}
