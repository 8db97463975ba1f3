// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PSummonLog
	{

		public void read(MemoryStream msdata)
		{
		}

		public void write(MemoryStream msdata)
		{
		}

		public static void readLoop(MemoryStream msdata, List<PSummonLog> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PSummonLog tmp = new PSummonLog();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PSummonLog> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
