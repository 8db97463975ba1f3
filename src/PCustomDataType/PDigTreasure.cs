/*
 * Holds one treasure record, made up of an id, a treasure number, a type, a rating, a helper's id
 * and name, and a remaining-time value. It is serialized through proto_util in declaration order.
 * What remainTime means depends on type, as listed beside the field. readLoop and writeLoop move
 * lists of these records behind a short count, and DeepCopy clones by writing to a temporary
 * stream and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// 宝物信息
	/// </summary>
	[Serializable]
	public class PDigTreasure
	{
		// ID
		public UInt32 id;
		// 宝物编号
		public byte treaId;
		// 类型
		public byte type;
		// 评分
		public byte star;
		// 参与评分的好友角色id
		public UInt64 helpId;
		// 参与评分的好友角色名
		public string helpName = string.Empty;
		// tyep=0为自动评级剩余时间(timestamp)
		// type=1为等待评分剩余时间(timestamp)
		// type=2为免费拍卖的剩余时间(timestamp)
		// type=3为拍卖的剩余时间(timestamp),蚁币拍卖不记时
		// type=4为拍卖历史记录时间(timestamp)
		// type=5为评价的剩余时间(timestamp)，已拍卖520强制结束的时间
		// type=7为困顿剩余时间
		public UInt32 remainTime;

		public PDigTreasure()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			treaId = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
			star = proto_util.readUByte(msdata);
			helpId = proto_util.readULong(msdata);
			helpName = proto_util.readString(msdata);
			// remainTime is read last and not interpreted here; what it measures for a given type
			// is left to the caller.
			remainTime = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, treaId);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, star);
			proto_util.writeULong(msdata, helpId);
			proto_util.writeString(msdata, helpName);
			proto_util.writeUInt(msdata, remainTime);
		}

		public static void readLoop(MemoryStream msdata, List<PDigTreasure> p)
		{
			// A count of 0 leaves p unchanged; the loop never clears p, so reading into a
			// non-empty list appends after the existing entries.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDigTreasure data = new PDigTreasure();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDigTreasure> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDigTreasure v in p)
			{
				v.write(msdata);
			}
		}

		public PDigTreasure ShallowCopy()
		{
			// Every field is a value type or an immutable string, so this memberwise copy already
			// has field values independent of the original.
			return (PDigTreasure)base.MemberwiseClone();
		}

		public PDigTreasure DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds the temporary stream so read begins at the id that write put first.
			tmp.Position = 0;

			PDigTreasure ret = new PDigTreasure();
			ret.read(tmp);
			return ret;
		}
	}
}
