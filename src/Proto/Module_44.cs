/*
 * Writes the bodies of group 44 messages into a MemoryStream. write_44_1 and write_44_4 write
 * nothing.
 */
using System.IO;

namespace Proto{ 
	public class Module_44 {
		public Module_44(){}
		public static void write_44_1(MemoryStream msdata){
		}
		/// <summary>
		/// The id here is a byte and goes through writeUByte.
		/// </summary>
		public static void write_44_3(MemoryStream msdata,byte id) {
			proto_util.writeUByte(msdata,id);
		}
		public static void write_44_4(MemoryStream msdata){
		}
		public static void write_44_5(MemoryStream msdata,byte type) {
			proto_util.writeUByte(msdata,type);
		}
	} 
}
