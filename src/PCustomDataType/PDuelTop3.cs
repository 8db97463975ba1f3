/*
 * Holds one entry of a top duel ranking: place, id, name, win count, level, job, fighting power
 * and current streak. The entry is serialized through proto_util in declaration order. readLoop
 * and writeLoop carry lists of these behind a short count, and DeepCopy clones through a temporary
 * stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDuelTop3
	{
		// 角色名次,从1开始
		public byte pos;
		// 角色ID
		public UInt64 id;
		// 角色名字
		public String name = string.Empty;
		// 胜利序列，就是扛过多少场
		public byte win;
		// 等级
		public UInt16 lvl;
		// 职业
		public byte job;
		// 角色战斗力
		public UInt64 fight;
		// 当前连胜次数
		public UInt16 winSeq;

		public PDuelTop3()
		{
		}

		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			// win is a byte while winSeq is a ushort; each is read at its own width, and the order
			// pos, id, name, win, lvl, job, fight, winSeq must match write.
			win = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			fight = proto_util.readULong(msdata);
			winSeq = proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, win);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeULong(msdata, fight);
			proto_util.writeUShort(msdata, winSeq);
		}

		public static void readLoop(MemoryStream msdata, List<PDuelTop3> p)
		{
			// Appends one entry per counted record to p in stream order; the field note says pos
			// starts at 1.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDuelTop3 data = new PDuelTop3();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDuelTop3> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDuelTop3 v in p)
			{
				v.write(msdata);
			}
		}

		public PDuelTop3 ShallowCopy()
		{
			// The fields are value types and an immutable string, so the memberwise copy shares no
			// mutable state.
			return (PDuelTop3)base.MemberwiseClone();
		}

		public PDuelTop3 DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read starts at the pos byte.
			tmp.Position = 0;

			PDuelTop3 ret = new PDuelTop3();
			ret.read(tmp);
			return ret;
		}
	}
}
