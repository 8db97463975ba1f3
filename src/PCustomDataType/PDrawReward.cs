/*
 * Pairs an item id with a quantity and serializes the two in that order through proto_util.
 * readLoop and writeLoop carry lists of rewards behind a short count, and DeepCopy clones by
 * writing to a temporary stream and reading it back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// 物品类信息
	/// </summary>
	[Serializable]
	public class PDrawReward
	{
		// 物品
		public UInt32 goodsId;
		// 数量
		public UInt32 num;

		public PDrawReward()
		{
		}

		public void read(MemoryStream msdata)
		{
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, num);
		}

		public static void readLoop(MemoryStream msdata, List<PDrawReward> p)
		{
			// With a count of 2 this reads two goodsId/num pairs and appends them to p, leaving
			// any earlier entries in place.
			int len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PDrawReward data = new PDrawReward();
				data.read(msdata);
				p.Add(data);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PDrawReward> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach( PDrawReward v in p)
			{
				v.write(msdata);
			}
		}

		public PDrawReward ShallowCopy()
		{
			// Both fields are value types, so the memberwise copy does not share state with the
			// original.
			return (PDrawReward)base.MemberwiseClone();
		}

		public PDrawReward DeepCopy()
		{
			MemoryStream tmp = new MemoryStream();
			this.write(tmp);
			// Rewinds so read sees goodsId first.
			tmp.Position = 0;

			PDrawReward ret = new PDrawReward();
			ret.read(tmp);
			return ret;
		}
	}
}
