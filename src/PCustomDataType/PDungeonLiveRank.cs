// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PDungeonLiveRank
	{
		/// <summary>
		/// pos is a single byte, so it ranges from 0 to 255.
		/// </summary>
		public byte pos;
		public string name = string.Empty;
		/// <summary>
		/// record is a ushort, which holds values from 0 to 65535.
		/// </summary>
		public ushort record;

		/// <summary>
		/// The fields are read as byte, string, ushort, in that order, matching write.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			pos = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			record = Proto.proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, record);
		}

		/// <summary>
		/// Entries are appended to p after a short count, and p is not cleared first.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PDungeonLiveRank tmp = new PDungeonLiveRank();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short ahead of the entries.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PDungeonLiveRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
