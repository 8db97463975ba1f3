// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class ExchangeInfoMsg_16_1
	{
		public List<PCustomDataType.PExchange> list = new List<PCustomDataType.PExchange>();
		public static int getCode() { return 4097; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PExchange.readLoop(msdata, list);
		}
	}

	public class ExchangeDoMsg_16_2
	{
		public ushort code;
		public ushort id;
		public ushort num;
		public static int getCode() { return 4098; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUShort(msdata);
			num = proto_util.readUShort(msdata);
		}
	}
}
