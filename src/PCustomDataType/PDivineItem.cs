/*
 * Holds a slot position, an item number and a count, which proto_util writes and reads in that
 * order. readLoop and writeLoop handle lists with a short count prefix, and DeepCopy clones
 * through a temporary stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PDivineItem
	{
		// 位置
		public byte pos;
		// 物品编号
		public UInt32 goodsId;
		// 数量
		public UInt32 num;

		public PDivineItem()
		{
		}

		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, num);
		}

		public static void readLoop(MemoryStream msdata, List<PDivineItem> p)
		{
			// With a count of 3 this builds three new items in stream order and appends them to p;
			// a count of zero or below adds nothing.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDivineItem data = new PDivineItem();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDivineItem> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDivineItem v in p)
			{
				v.write(msdata);
			}
		}

		public PDivineItem ShallowCopy()
		{
			// All fields are value types, so the memberwise copy is fully independent of the
			// original.
			return (PDivineItem)base.MemberwiseClone();
		}

		public PDivineItem DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read starts at the position byte.
			tmp.Position = 0;

			PDivineItem ret = new PDivineItem();
			ret.read(tmp);
			return ret;
		}
	}
}
