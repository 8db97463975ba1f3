/*
 * Carries one ruin item slot (position, goods id and quantity) and serializes it with proto_util
 * in that order. read mirrors write field for field. The list helpers put a short element count
 * first, and DeepCopy round-trips the item through a new MemoryStream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PRuinItem
	{
		public byte pos;	//位置
		public uint goodsId;	//货物ID
		public ushort num;	//数量

		public PRuinItem()
		{
		}


		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,pos);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUShort(msdata,num);
		}


		public static void readLoop(MemoryStream msdata, List<PRuinItem> p)
		{
			// A count of zero or less adds nothing, and new items are appended after whatever p
			// already holds.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PRuinItem v = new PRuinItem();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PRuinItem> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PRuinItem ShallowCopy()
		{
			// All three fields are value types, so this clone shares no state with the original.
			return (PRuinItem)this.MemberwiseClone();
		}

		public PRuinItem DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);			stream.Position = 0;
			PRuinItem dst = new PRuinItem();
			dst.read(stream);
			return dst;
		}

	}
}
