// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One qualifying-rank row, serialized in declaration order. name is the only variable-length
	/// field, so vip, rank and roldId can only be located after name has been read.
	/// </summary>
	public class PKwQualifyRank
	{
		public byte phase;
		public uint score;
		public string name = string.Empty;
		public byte vip;
		public ushort rank;
		public ulong roldId;

		public void read(MemoryStream msdata)
		{
			phase = Proto.proto_util.readUByte(msdata);
			score = Proto.proto_util.readUInt(msdata);
			name = Proto.proto_util.readString(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			rank = Proto.proto_util.readUShort(msdata);
			roldId = Proto.proto_util.readULong(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, phase);
			Proto.proto_util.writeUInt(msdata, score);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeUShort(msdata, rank);
			Proto.proto_util.writeULong(msdata, roldId);
		}

		/// <summary>
		/// Appends to p rather than replacing its contents. A list that already holds rows keeps
		/// them in front of the decoded ones.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PKwQualifyRank> p)
		{
			// A negative count makes the loop run zero times, leaving p unchanged.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PKwQualifyRank tmp = new PKwQualifyRank();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PKwQualifyRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
