// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class SpiritInfoMsg_41_1
	{
		public uint spiritId;
		public static int getCode() { return 10497; }

		public void read(MemoryStream msdata)
		{
			spiritId = proto_util.readUInt(msdata);
		}
	}

	public class SpiritUpgradeMsg_41_2
	{
		public ushort code;
		public uint spiritId;
		public static int getCode() { return 10498; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			spiritId = proto_util.readUInt(msdata);
		}
	}

	public class SpiritSpiritPointMsg_41_3
	{
		public uint spiritPoint;
		public static int getCode() { return 10499; }

		public void read(MemoryStream msdata)
		{
			spiritPoint = proto_util.readUInt(msdata);
		}
	}
}
