// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Holds one exchange entry. read and write visit the fields in the same order, so the wire
	/// layout is exactly that sequence, and changing one method without the other shifts every
	/// later field.
	/// </summary>
	public class PExchange
	{
		public uint countdown;
		public string name = string.Empty;
		public byte type;
		public byte sum;
		public uint goodsId;
		public List<PCustomDataType.PKeyValue> costList = new List<PCustomDataType.PKeyValue>();
		public ushort count;
		public uint num;
		public ushort id;

		public void read(MemoryStream msdata)
		{
			countdown = Proto.proto_util.readUInt(msdata);
			name = Proto.proto_util.readString(msdata);
			type = Proto.proto_util.readUByte(msdata);
			sum = Proto.proto_util.readUByte(msdata);
			goodsId = Proto.proto_util.readUInt(msdata);
			// costList is decoded in the middle of the record, so count, num and id can only be
			// read once the whole list has been consumed.
			PCustomDataType.PKeyValue.readLoop(msdata, costList);
			count = Proto.proto_util.readUShort(msdata);
			num = Proto.proto_util.readUInt(msdata);
			id = Proto.proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, countdown);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, sum);
			Proto.proto_util.writeUInt(msdata, goodsId);
			PCustomDataType.PKeyValue.writeLoop(msdata, costList);
			Proto.proto_util.writeUShort(msdata, count);
			Proto.proto_util.writeUInt(msdata, num);
			Proto.proto_util.writeUShort(msdata, id);
		}

		/// <summary>
		/// Reads a short count, then that many records back to back, and appends each one to p. A
		/// count of zero or below adds nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PExchange> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PExchange tmp = new PExchange();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PExchange> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
