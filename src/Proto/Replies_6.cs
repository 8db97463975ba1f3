// Written for the build: the fields its callers use, in the order of first use on the wire.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class TaskDrawRewardMsg_6_20
	{
		public List<PCustomDataType.PDrawReward> list = new List<PCustomDataType.PDrawReward>();
		public byte type;
		public static int getCode() { return 1556; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDrawReward.readLoop(msdata, list);
			type = proto_util.readUByte(msdata);
		}
	}
}
