// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAllstarInfo
	{
		/// <summary>
		/// groupid is a uint and comes before the one-byte type.
		/// </summary>
		public uint groupid;
		public byte type;

		/// <summary>
		/// A uint and then a byte are read, in the same order that write uses.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			groupid = Proto.proto_util.readUInt(msdata);
			type = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, groupid);
			Proto.proto_util.writeUByte(msdata, type);
		}

		/// <summary>
		/// A short count is read, and that many entries are then appended to p without clearing it.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAllstarInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAllstarInfo tmp = new PAllstarInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count prefix is a short, matching what readLoop reads.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAllstarInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
