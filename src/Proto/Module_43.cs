/*
 * Writes the bodies of group 43 messages into a MemoryStream; write_43_1 adds nothing.
 */
using System.IO;

namespace Proto{ 
	public class Module_43 {
		public Module_43(){}
		public static void write_43_1(MemoryStream msdata){
		}
		public static void write_43_3(MemoryStream msdata,byte type) {
			proto_util.writeUByte(msdata,type);
		}
		/// <summary>
		/// The mapid value is the whole body, written through writeUInt.
		/// </summary>
		public static void write_43_4(MemoryStream msdata,uint mapid) {
			proto_util.writeUInt(msdata,mapid);
		}
	} 
}
