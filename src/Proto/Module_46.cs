/*
 * Writes the body of a group 46 message: the answer as one unsigned byte.
 */
using System.IO;

namespace Proto{ 
	public class Module_46 {
		public Module_46(){}
		public static void write_46_2(MemoryStream msdata,byte answer) {
			proto_util.writeUByte(msdata,answer);
		}
	} 
}
