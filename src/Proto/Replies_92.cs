// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class CrossBossStartMsg_92_1
	{
		public byte remainTime;
		public static int getCode() { return 23553; }

		public void read(MemoryStream msdata)
		{
			remainTime = proto_util.readUByte(msdata);
		}
	}

	public class CrossBossEndMsg_92_2
	{
		public static int getCode() { return 23554; }

		public void read(MemoryStream msdata)
		{
		}
	}
}
