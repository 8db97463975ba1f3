// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One limited-sale goods record, with eighteen fields written strictly in declaration order.
	/// Three strings and the items list vary in length, so every field after items depends on the
	/// whole list having been read correctly.
	/// </summary>
	public class PLimitGoods
	{
		public uint count;
		public uint price;
		public uint sum;
		public List<PCustomDataType.PKeyValue> items = new List<PCustomDataType.PKeyValue>();
		public byte moneyType;
		public string name = string.Empty;
		public string describe = string.Empty;
		/// <summary>
		/// giveMax is the only signed field here and goes through readInt and writeInt, while the
		/// other numbers use the unsigned calls. Changing its type means changing both calls to
		/// match.
		/// </summary>
		public int giveMax;
		public uint id;
		public uint order;
		public uint vipLimit;
		public uint saleType;
		public uint subType;
		public uint effect;
		public string tag = string.Empty;
		public uint value;
		public uint startTime;
		public uint endTime;

		public void read(MemoryStream msdata)
		{
			count = Proto.proto_util.readUInt(msdata);
			price = Proto.proto_util.readUInt(msdata);
			sum = Proto.proto_util.readUInt(msdata);
			// items is read into the list created at construction, so calling read twice on one
			// instance leaves the first call's entries in it as well.
			PCustomDataType.PKeyValue.readLoop(msdata, items);
			moneyType = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			describe = Proto.proto_util.readString(msdata);
			giveMax = Proto.proto_util.readInt(msdata);
			id = Proto.proto_util.readUInt(msdata);
			order = Proto.proto_util.readUInt(msdata);
			vipLimit = Proto.proto_util.readUInt(msdata);
			saleType = Proto.proto_util.readUInt(msdata);
			subType = Proto.proto_util.readUInt(msdata);
			effect = Proto.proto_util.readUInt(msdata);
			tag = Proto.proto_util.readString(msdata);
			value = Proto.proto_util.readUInt(msdata);
			startTime = Proto.proto_util.readUInt(msdata);
			endTime = Proto.proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Must stay an exact mirror of read. A new field needs its write and its read inserted at
		/// the same position in both methods, or every later field is decoded from the wrong bytes.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, count);
			Proto.proto_util.writeUInt(msdata, price);
			Proto.proto_util.writeUInt(msdata, sum);
			PCustomDataType.PKeyValue.writeLoop(msdata, items);
			Proto.proto_util.writeUByte(msdata, moneyType);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeString(msdata, describe);
			Proto.proto_util.writeInt(msdata, giveMax);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUInt(msdata, order);
			Proto.proto_util.writeUInt(msdata, vipLimit);
			Proto.proto_util.writeUInt(msdata, saleType);
			Proto.proto_util.writeUInt(msdata, subType);
			Proto.proto_util.writeUInt(msdata, effect);
			Proto.proto_util.writeString(msdata, tag);
			Proto.proto_util.writeUInt(msdata, value);
			Proto.proto_util.writeUInt(msdata, startTime);
			Proto.proto_util.writeUInt(msdata, endTime);
		}

		public static void readLoop(MemoryStream msdata, List<PLimitGoods> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLimitGoods tmp = new PLimitGoods();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLimitGoods> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
