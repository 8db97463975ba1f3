// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Flat record of five fields with no nested lists. read and write both run trumpId, level,
	/// evolution, quality, fightPoint in that order, so changing the order in only one of them
	/// breaks every field after the change.
	/// </summary>
	public class PTrumpSnapshot
	{
		public uint trumpId;
		public ushort level;
		public byte evolution;
		public byte quality;
		public ulong fightPoint;

		public void read(MemoryStream msdata)
		{
			trumpId = Proto.proto_util.readUInt(msdata);
			level = Proto.proto_util.readUShort(msdata);
			evolution = Proto.proto_util.readUByte(msdata);
			quality = Proto.proto_util.readUByte(msdata);
			fightPoint = Proto.proto_util.readULong(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, trumpId);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUByte(msdata, evolution);
			Proto.proto_util.writeUByte(msdata, quality);
			Proto.proto_util.writeULong(msdata, fightPoint);
		}

		/// <summary>
		/// Appends to p rather than replacing its contents. With 2 items already in p and a count
		/// of 3, p ends up holding 5. Pass an empty list to get only the decoded items.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PTrumpSnapshot> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrumpSnapshot tmp = new PTrumpSnapshot();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTrumpSnapshot> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
