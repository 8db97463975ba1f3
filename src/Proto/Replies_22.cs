// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class WorldBossRewardMsg_22_5
	{
		public uint expReward;
		public uint myTotalDamge;
		public static int getCode() { return 5637; }

		public void read(MemoryStream msdata)
		{
			expReward = proto_util.readUInt(msdata);
			myTotalDamge = proto_util.readUInt(msdata);
		}
	}
}
