using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Request writers: each appends its arguments to msdata in order.
	/// </summary>
	public class Module_21
	{
		public static void write_21_8(MemoryStream msdata, ushort petId)
		{
			proto_util.writeUShort(msdata, petId);
		}
	}
}
