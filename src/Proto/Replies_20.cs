// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class RankInfoMsg_20_1
	{
		public List<PCustomDataType.PRank> info = new List<PCustomDataType.PRank>();
		public byte pos;
		public byte page;
		public byte pageSum;
		public static int getCode() { return 5121; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRank.readLoop(msdata, info);
			pos = proto_util.readUByte(msdata);
			page = proto_util.readUByte(msdata);
			pageSum = proto_util.readUByte(msdata);
		}
	}
}
