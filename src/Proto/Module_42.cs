/*
 * Writes the bodies of group 42 messages; write_42_1 writes nothing.
 */
using System.IO;

namespace Proto{ 
	public class Module_42 {
		public Module_42(){}
		public static void write_42_1(MemoryStream msdata){
		}
		/// <summary>
		/// The op byte comes before the uint titleId.
		/// </summary>
		public static void write_42_2(MemoryStream msdata,byte op,uint titleId) {
			proto_util.writeUByte(msdata,op);
			proto_util.writeUInt(msdata,titleId);
		}
	} 
}
