/*
 * Writes the bodies of group 36 messages into a MemoryStream. Five methods write nothing, and the
 * other three each add a single unsigned byte.
 */
using System.IO;

namespace Proto{ 
	public class Module_36 {
		public Module_36(){}
		public static void write_36_1(MemoryStream msdata){
		}
		public static void write_36_4(MemoryStream msdata){
		}
		public static void write_36_5(MemoryStream msdata){
		}
		public static void write_36_6(MemoryStream msdata){
		}
		public static void write_36_10(MemoryStream msdata){
		}
		public static void write_36_13(MemoryStream msdata,byte page) {
			proto_util.writeUByte(msdata,page);
		}
		/// <summary>
		/// The opt value is the whole body, written as one unsigned byte.
		/// </summary>
		public static void write_36_14(MemoryStream msdata,byte opt) {
			proto_util.writeUByte(msdata,opt);
		}
		/// <summary>
		/// iWin is declared as a byte, not a bool, so it goes through writeUByte and not writeBool.
		/// </summary>
		public static void write_36_16(MemoryStream msdata,byte iWin) {
			proto_util.writeUByte(msdata,iWin);
		}
	} 
}
