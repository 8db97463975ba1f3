/*
 * Writes the bodies of group 39 messages into a MemoryStream. write_39_1 and write_39_3 write
 * nothing, and the others start with a medicineType byte.
 */
using System.IO;

namespace Proto{ 
	public class Module_39 {
		public Module_39(){}
		public static void write_39_1(MemoryStream msdata){
		}
		public static void write_39_2(MemoryStream msdata,byte medicineType) {
			proto_util.writeUByte(msdata,medicineType);
		}
		public static void write_39_3(MemoryStream msdata){
		}
		/// <summary>
		/// After medicineType comes the times count, also a byte, and then the isAutoBuy bool, in
		/// that order.
		/// </summary>
		public static void write_39_4(MemoryStream msdata,byte medicineType,byte times,bool isAutoBuy) {
			proto_util.writeUByte(msdata,medicineType);
			proto_util.writeUByte(msdata,times);
			proto_util.writeBool(msdata,isAutoBuy);
		}
	} 
}
