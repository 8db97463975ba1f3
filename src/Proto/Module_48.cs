/*
 * Writes the bodies of group 48 messages; write_48_3 sends one uint id.
 */
using System.IO;

namespace Proto{ 
	public class Module_48 {
		public Module_48(){}
		public static void write_48_1(MemoryStream msdata){
		}
		public static void write_48_3(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
	} 
}
