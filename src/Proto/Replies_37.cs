// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class AchieveAchieveMsg_37_1
	{
		public List<PCustomDataType.PAchieve> list = new List<PCustomDataType.PAchieve>();
		public static int getCode() { return 9473; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PAchieve.readLoop(msdata, list);
		}
	}

	public class AchieveGetRewardMsg_37_2
	{
		public ushort code;
		public ushort id;
		public static int getCode() { return 9474; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
		}
	}
}
