// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One roulette definition. The reward list is decoded second, right after id, so every later
	/// field, including the three strings at the end, depends on that list being read in full.
	/// </summary>
	public class PLuckyRoulette
	{
		public ushort id;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public uint count;
		public byte type;
		public uint free;
		public uint sum;
		/// <summary>
		/// price is a ushort, so it holds values up to 65535. Storing a larger number needs an
		/// explicit cast, which wraps the value before it is ever written.
		/// </summary>
		public ushort price;
		public byte limit;
		public string name = string.Empty;
		public uint startTime;
		public uint endTime;
		/// <summary>
		/// desc and sweetPrompt are the last two fields on the wire. A new field placed after them
		/// only has to be added at the end of both read and write.
		/// </summary>
		public string desc = string.Empty;
		public string sweetPrompt = string.Empty;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUShort(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
			count = Proto.proto_util.readUInt(msdata);
			type = Proto.proto_util.readUByte(msdata);
			free = Proto.proto_util.readUInt(msdata);
			sum = Proto.proto_util.readUInt(msdata);
			price = Proto.proto_util.readUShort(msdata);
			limit = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			startTime = Proto.proto_util.readUInt(msdata);
			endTime = Proto.proto_util.readUInt(msdata);
			desc = Proto.proto_util.readString(msdata);
			sweetPrompt = Proto.proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, id);
			PCustomDataType.PKeyValue.writeLoop(msdata, reward);
			Proto.proto_util.writeUInt(msdata, count);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUInt(msdata, free);
			Proto.proto_util.writeUInt(msdata, sum);
			Proto.proto_util.writeUShort(msdata, price);
			Proto.proto_util.writeUByte(msdata, limit);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, startTime);
			Proto.proto_util.writeUInt(msdata, endTime);
			Proto.proto_util.writeString(msdata, desc);
			Proto.proto_util.writeString(msdata, sweetPrompt);
		}

		public static void readLoop(MemoryStream msdata, List<PLuckyRoulette> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLuckyRoulette tmp = new PLuckyRoulette();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The list count is cast to short before it is written, so a list longer than 32767
		/// entries cannot be read back with the same length.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PLuckyRoulette> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
