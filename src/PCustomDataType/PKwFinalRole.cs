// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Holds one final-round role (id, name, lvl, job). It is also read and written as the nested
	/// role of PKwWinner, so its field order is part of that record's layout too.
	/// </summary>
	public class PKwFinalRole
	{
		public uint id;
		public string name = string.Empty;
		public ushort lvl;
		public byte job;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			name = Proto.proto_util.readString(msdata);
			lvl = Proto.proto_util.readUShort(msdata);
			job = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUShort(msdata, lvl);
			Proto.proto_util.writeUByte(msdata, job);
		}

		public static void readLoop(MemoryStream msdata, List<PKwFinalRole> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PKwFinalRole tmp = new PKwFinalRole();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// Writes the count as a short, then each item. To round-trip through readLoop, the list
		/// must hold at most 32767 items, the largest count a short holds.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PKwFinalRole> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
