// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class FameUpgradeMsg_84_2
	{
		public ushort code;
		public static int getCode() { return 21506; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class FameUpdateLvlMsg_84_3
	{
		public uint id;
		public byte lvl;
		public static int getCode() { return 21507; }

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			lvl = proto_util.readUByte(msdata);
		}
	}
}
