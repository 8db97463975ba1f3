// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PDungeonMapInfo
	{
		public uint mapid;
		/// <summary>
		/// resetCount is a signed int between the uint mapid and the byte grade.
		/// </summary>
		public int resetCount;
		public byte grade;

		/// <summary>
		/// The read order is uint, int, byte, and write uses the same order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			mapid = Proto.proto_util.readUInt(msdata);
			resetCount = Proto.proto_util.readInt(msdata);
			grade = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, mapid);
			Proto.proto_util.writeInt(msdata, resetCount);
			Proto.proto_util.writeUByte(msdata, grade);
		}

		/// <summary>
		/// A short count is read, and that many entries are then added to the end of p.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PDungeonMapInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PDungeonMapInfo tmp = new PDungeonMapInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short before the map entries.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PDungeonMapInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
