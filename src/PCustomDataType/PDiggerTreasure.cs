/*
 * Describes a treasure's content as a type byte, an id and an amount, and moves it through
 * proto_util in declaration order. Lists of these go behind a short count via readLoop and
 * writeLoop, and DeepCopy clones by serializing and reading back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// 宝藏内容
	/// </summary>
	[Serializable]
	public class PDiggerTreasure
	{
		// 类型:0钱, 1物品
		public byte type;
		// 物品
		public UInt32 id;
		// 数量
		public UInt32 num;

		public PDiggerTreasure()
		{
		}

		public void read(MemoryStream msdata)
		{
			// type is only stored; the field note gives 0 for money and 1 for an item, and nothing
			// here checks for other values.
			type = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, num);
		}

		public static void readLoop(MemoryStream msdata, List<PDiggerTreasure> p)
		{
			// A count of 3 reads three consecutive type/id/num records and appends them to p after
			// whatever it already holds.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDiggerTreasure data = new PDiggerTreasure();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDiggerTreasure> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDiggerTreasure v in p)
			{
				v.write(msdata);
			}
		}

		public PDiggerTreasure ShallowCopy()
		{
			return (PDiggerTreasure)base.MemberwiseClone();
		}

		public PDiggerTreasure DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read starts at the type byte that write put first.
			tmp.Position = 0;

			PDiggerTreasure ret = new PDiggerTreasure();
			ret.read(tmp);
			return ret;
		}
	}
}
