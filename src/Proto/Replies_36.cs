// Written for the build: the fields its callers use, in the order of first use on the wire.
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
