/*
 * Writes the bodies of group 37 messages into a MemoryStream. Only write_37_2 puts anything in the
 * stream, a single ushort id; the other three add nothing.
 */
using System.IO;

namespace Proto{ 
	public class Module_37 {
		public Module_37(){}
		public static void write_37_1(MemoryStream msdata){
		}
		public static void write_37_2(MemoryStream msdata,ushort id) {
			proto_util.writeUShort(msdata,id);
		}
		public static void write_37_10(MemoryStream msdata){
		}
		public static void write_37_11(MemoryStream msdata){
		}
	} 
}
