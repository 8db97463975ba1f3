// Written for the build: the fields its callers use, in the order of first use on the wire.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class PetActivateMsg_21_8
	{
		public ushort code;
		public static int getCode() { return 5384; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
