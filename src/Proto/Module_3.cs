using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Request writers: each appends its arguments to msdata in order.
	/// </summary>
	public class Module_3
	{
		public static void write_3_2(MemoryStream msdata)
		{
		}

		public static void write_3_7(MemoryStream msdata, string name)
		{
			proto_util.writeString(msdata, name);
		}

		public static void write_3_8(MemoryStream msdata, string name)
		{
			proto_util.writeString(msdata, name);
		}
	}
}
