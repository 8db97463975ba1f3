// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class PvpDuelStartFightMsg_36_11
	{
		public ushort code;
		public uint time;
		public static int getCode() { return 9227; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			time = proto_util.readUInt(msdata);
		}
	}
}
