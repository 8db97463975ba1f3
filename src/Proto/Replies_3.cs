// Written for the build: the fields its callers use, in the order of first use on the wire.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class RoleRebirthMsg_3_54
	{
		public ushort code;
		public static int getCode() { return 822; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
