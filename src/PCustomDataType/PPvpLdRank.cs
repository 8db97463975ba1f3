// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One rank row: a signed score, pos, name and kill.
	/// </summary>
	public class PPvpLdRank
	{
		/// <summary>
		/// score is signed (readInt and writeInt), so a negative score keeps its sign across the
		/// wire, unlike kill, which is unsigned.
		/// </summary>
		public int score;
		public byte pos;
		public string name = string.Empty;
		public uint kill;

		public void read(MemoryStream msdata)
		{
			score = Proto.proto_util.readInt(msdata);
			pos = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			kill = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeInt(msdata, score);
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, kill);
		}

		/// <summary>
		/// Appends decoded rows to p in stream order. A list that already holds rows keeps them
		/// ahead of the new ones.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PPvpLdRank> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PPvpLdRank tmp = new PPvpLdRank();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PPvpLdRank> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
