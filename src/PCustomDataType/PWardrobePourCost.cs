/*
 * Holds a cost entry of five scalars, and write emits them in declaration order. read must take
 * the fields in exactly that order, because reordering one method without the other shifts every
 * later field. Lists of costs are encoded as a short count followed by each entry. DeepCopy
 * round-trips the entry through a new MemoryStream.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWardrobePourCost
	{
		//protocol define variable
		public byte	type;	//消耗物品类型
		public uint	goodsId;	//物品ID
		public uint	num;	//物品数量
		/// <summary>
		/// min and max are stored and sent exactly as given; neither read nor write checks that min
		/// is not greater than max.
		/// </summary>
		public ushort	min;	//属性范围值(最小值)
		public ushort	max;	//属性范围值(最大值)

		public PWardrobePourCost()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			min = proto_util.readUShort(msdata);
			max = proto_util.readUShort(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, num);
			proto_util.writeUShort(msdata, min);
			proto_util.writeUShort(msdata, max);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWardrobePourCost> p)
		{
			// A zero or negative count leaves p unchanged; otherwise each decoded entry is
			// appended after the existing ones.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWardrobePourCost v = new PWardrobePourCost();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWardrobePourCost> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobePourCost v in p)
				v.write(msdata);
		}

		public PWardrobePourCost ShallowCopy()
        {
            // Every field is a value type, so this copy already shares no state with the original.
            return (PWardrobePourCost)MemberwiseClone();
        }

		public PWardrobePourCost DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PWardrobePourCost tt = new PWardrobePourCost();
			tt.read(stream);
			return tt;
		}
	}
}
