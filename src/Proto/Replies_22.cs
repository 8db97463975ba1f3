// Written for the build: the fields its callers use, in the order of first use on the wire.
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
