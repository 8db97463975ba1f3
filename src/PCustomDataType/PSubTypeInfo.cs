// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Pairs a byte subType with a name string and serializes them in that order; the static loops
	/// carry a short-counted list of such pairs.
	/// </summary>
	public class PSubTypeInfo
	{
		public byte subType;
		public string name = string.Empty;

		public void read(MemoryStream msdata)
		{
			subType = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, subType);
			Proto.proto_util.writeString(msdata, name);
		}

		public static void readLoop(MemoryStream msdata, List<PSubTypeInfo> p)
		{
			// Leaves existing entries of p in place, so a list read from two streams in turn holds
			// both sets of pairs in order.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PSubTypeInfo tmp = new PSubTypeInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PSubTypeInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
