/*
 * Holds one shop slot: position, type, goods id, shown quantity, remaining and maximum buy counts,
 * price type and price. The fields are serialized through proto_util in a fixed order. read and
 * write must list the same fields in the same sequence, because values are recovered by position.
 * Lists are written with a short count first, and DeepCopy round-trips the item through a new
 * stream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;

namespace PCustomDataType
{
	[System.Serializable]
	public class PShopItem
	{
		public byte pos;	//格子位置
		public byte type;	//商品类型
		public uint goodsId;	//货物ID
		public ushort num;	//货物显示数量
		public ushort count;	//当前商品可买个数
		public ushort countLimit;	//可购买个数上限
		public byte priceType;  //价格类型
		public uint price;	//商品价格

		public PShopItem()
		{
		}


		public void read(MemoryStream msdata)
		{
			pos = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
			
			count = proto_util.readUShort(msdata);
			countLimit = proto_util.readUShort(msdata);
            // priceType sits between countLimit and price in both read and write. Moving it in
            // only one of them would misalign price for every item after it in a list.
            priceType = proto_util.readUByte(msdata);
			
			price = proto_util.readUInt(msdata);
		}


		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,pos);
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,goodsId);
			proto_util.writeUShort(msdata,num);
			
			proto_util.writeUShort(msdata,count);
			proto_util.writeUShort(msdata,countLimit);
            proto_util.writeUByte(msdata, priceType);
			
			proto_util.writeUInt(msdata,price);
		}


		public static void readLoop(MemoryStream msdata, List<PShopItem> p)
		{
			// Items are appended to p. A count of zero or less reads no items.
			int len = proto_util.readShort(msdata);
			for(int i=0; i<len; i++)
			{
				PShopItem v = new PShopItem();
				v.read(msdata);
				p.Add(v);
			}
		}


		public static void writeLoop(MemoryStream msdata, List<PShopItem> p)
		{
			proto_util.writeShort(msdata,(short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}


		public PShopItem ShallowCopy()
		{
			// All fields are value types, so the clone is independent of the original.
			return (PShopItem)this.MemberwiseClone();
		}

		public PShopItem DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			write(stream);			stream.Position = 0;
			PShopItem dst = new PShopItem();
			dst.read(stream);
			return dst;
		}

	}
}
