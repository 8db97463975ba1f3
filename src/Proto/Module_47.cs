/*
 * Writes the bodies of group 47 messages into a MemoryStream, keyed by a ushort id; write_47_1
 * writes nothing.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{ 
	public class Module_47 {
		public Module_47(){}
		public static void write_47_1(MemoryStream msdata){
		}
		/// <summary>
		/// Three parts in order: the ushort id, the betRate byte, then bossList through
		/// writeLoopUInt.
		/// </summary>
		public static void write_47_2(MemoryStream msdata,ushort id,byte betRate,List<uint> bossList) {
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,betRate);
			proto_util.writeLoopUInt(msdata,bossList);
		}
		/// <summary>
		/// The id is followed by the type byte.
		/// </summary>
		public static void write_47_5(MemoryStream msdata,ushort id,byte type) {
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,type);
		}
		/// <summary>
		/// The ushort id is the only field.
		/// </summary>
		public static void write_47_6(MemoryStream msdata,ushort id) {
			proto_util.writeUShort(msdata,id);
		}
	} 
}
