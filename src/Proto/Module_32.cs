/*
 * Writes the bodies of group 32 messages into a MemoryStream; write_32_1 adds nothing to it.
 */
using System.IO;

namespace Proto{ 
	public class Module_32 {
		public Module_32(){}
		public static void write_32_1(MemoryStream msdata){
		}
		public static void write_32_2(MemoryStream msdata,byte vip) {
			// The vip value is the whole body, appended as one unsigned byte.
			proto_util.writeUByte(msdata,vip);
		}
	} 
}
