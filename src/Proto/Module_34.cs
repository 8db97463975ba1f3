/*
 * Writes the bodies of group 34 messages into a MemoryStream; write_34_1 leaves the stream
 * unchanged.
 */
using System.IO;

namespace Proto{ 
	public class Module_34 {
		public Module_34(){}
		public static void write_34_1(MemoryStream msdata){
		}
		/// <summary>
		/// type goes through writeUShort, but subtype goes through writeUInt, so the two fields are
		/// written at different widths.
		/// </summary>
		public static void write_34_2(MemoryStream msdata,ushort type,uint subtype) {
			proto_util.writeUShort(msdata,type);
			proto_util.writeUInt(msdata,subtype);
		}
	} 
}
