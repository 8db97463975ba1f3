using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Request writers: each appends its arguments to msdata in order.
	/// </summary>
	public class Module_31
	{
		public static void write_31_27(MemoryStream msdata)
		{
		}

		public static void write_31_28(MemoryStream msdata, byte seqId)
		{
			proto_util.writeUByte(msdata, seqId);
		}

		public static void write_31_29(MemoryStream msdata, byte seqId)
		{
			proto_util.writeUByte(msdata, seqId);
		}
	}
}
