// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class BossHandbookInfoMsg_87_1
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 22273; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, list);
		}
	}

	public class BossHandbookUpgradeMsg_87_2
	{
		public ushort code;
		public uint id;
		public ushort lvl;
		public static int getCode() { return 22274; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			lvl = proto_util.readUShort(msdata);
		}
	}
}
