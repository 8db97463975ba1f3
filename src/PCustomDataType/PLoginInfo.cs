// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PLoginInfo
	{

		public void read(MemoryStream msdata)
		{
		}

		public void write(MemoryStream msdata)
		{
		}

		public static void readLoop(MemoryStream msdata, List<PLoginInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLoginInfo tmp = new PLoginInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLoginInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
