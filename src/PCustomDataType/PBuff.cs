// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PBuff
	{
		/// <summary>
		/// overlap is a signed int and is the first field on the wire.
		/// </summary>
		public int overlap;
		public uint val;
		public uint id;
		public byte type;
		public ushort lvl;
		public uint lastEffectTime;
		/// <summary>
		/// isDebuff is an int rather than a bool, so callers compare it with numbers.
		/// </summary>
		public int isDebuff;

		/// <summary>
		/// The wire order is int overlap, uint val, uint id, byte type, ushort lvl, uint
		/// lastEffectTime, int isDebuff. Any change must be made in both read and write.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			overlap = Proto.proto_util.readInt(msdata);
			val = Proto.proto_util.readUInt(msdata);
			id = Proto.proto_util.readUInt(msdata);
			type = Proto.proto_util.readUByte(msdata);
			lvl = Proto.proto_util.readUShort(msdata);
			lastEffectTime = Proto.proto_util.readUInt(msdata);
			isDebuff = Proto.proto_util.readInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeInt(msdata, overlap);
			Proto.proto_util.writeUInt(msdata, val);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUShort(msdata, lvl);
			Proto.proto_util.writeUInt(msdata, lastEffectTime);
			Proto.proto_util.writeInt(msdata, isDebuff);
		}

		/// <summary>
		/// Buffs are appended after a short count is read; a count of zero or less adds none.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PBuff> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PBuff tmp = new PBuff();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, followed by each buff in list order.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PBuff> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
