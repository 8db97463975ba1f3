/*
 * Holds a ranking entry with a rank position, a role name and an amount, serialized in declaration
 * order through proto_util. readLoop and writeLoop carry lists of entries behind a short count,
 * and DeepCopy clones through a temporary stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDrawRank
	{
		// 排名,从1开始
		public byte pos;
		// 角色名
		public String name = string.Empty;
		// 元宝数量
		public UInt32 diam;

		public PDrawRank()
		{
		}

		public void read(MemoryStream msdata)
		{
			// pos travels as one byte, so it holds 0 to 255; the field note says ranks start at 1.
			pos = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			diam = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, diam);
		}

		public static void readLoop(MemoryStream msdata, List<PDrawRank> p)
		{
			// Reads the short count and appends that many entries to p in stream order, so p keeps
			// the rank order the sender wrote.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDrawRank data = new PDrawRank();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDrawRank> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDrawRank v in p)
			{
				v.write(msdata);
			}
		}

		public PDrawRank ShallowCopy()
		{
			return (PDrawRank)base.MemberwiseClone();
		}

		public PDrawRank DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read starts at the pos byte.
			tmp.Position = 0;

			PDrawRank ret = new PDrawRank();
			ret.read(tmp);
			return ret;
		}
	}
}
