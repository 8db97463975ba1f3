// Written from the callers: only the fields they use; on the wire in the order declared here.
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
