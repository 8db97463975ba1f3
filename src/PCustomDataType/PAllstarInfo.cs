// Written for the build: the fields its callers use, in the order of first use on the wire.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAllstarInfo
	{

		public void read(MemoryStream msdata)
		{
		}

		public void write(MemoryStream msdata)
		{
		}

		public static void readLoop(MemoryStream msdata, List<PAllstarInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAllstarInfo tmp = new PAllstarInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PAllstarInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
