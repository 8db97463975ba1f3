// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// A pair of byte fields, type then val. Each is limited to 0 to 255 by its type.
	/// </summary>
	public class PPvpLdUpdate
	{
		public byte type;
		public byte val;

		public void read(MemoryStream msdata)
		{
			type = Proto.proto_util.readUByte(msdata);
			val = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, val);
		}

		public static void readLoop(MemoryStream msdata, List<PPvpLdUpdate> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PPvpLdUpdate tmp = new PPvpLdUpdate();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// For a list of three updates, this writes the count 3 as a short, then the type and val
		/// of each update, six byte values in all.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PPvpLdUpdate> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
