/*
 * Writes the bodies of group 49 messages into a MemoryStream. Map ids go as uints and role ids as
 * ulongs, and each argument is added in parameter order. write_49_1, write_49_3, write_49_6 and
 * write_49_16 write nothing.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{ 
	public class Module_49 {
		public Module_49(){}
		public static void write_49_1(MemoryStream msdata){
		}
		/// <summary>
		/// The type byte comes before the uint mapId.
		/// </summary>
		public static void write_49_2(MemoryStream msdata,byte type,uint mapId) {
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,mapId);
		}
		public static void write_49_3(MemoryStream msdata){
		}
		/// <summary>
		/// The mapId is the only field; write_49_11, write_49_12 and write_49_18 have the same
		/// layout.
		/// </summary>
		public static void write_49_4(MemoryStream msdata,uint mapId) {
			proto_util.writeUInt(msdata,mapId);
		}
		public static void write_49_6(MemoryStream msdata){
		}
		/// <summary>
		/// The channel byte is followed by the ulong rid.
		/// </summary>
		public static void write_49_8(MemoryStream msdata,byte channel,ulong rid) {
			proto_util.writeUByte(msdata,channel);
			proto_util.writeULong(msdata,rid);
		}
		/// <summary>
		/// Two uints, teamId and then mapId; swapping them would give the reader the wrong ids.
		/// </summary>
		public static void write_49_9(MemoryStream msdata,uint teamId,uint mapId) {
			proto_util.writeUInt(msdata,teamId);
			proto_util.writeUInt(msdata,mapId);
		}
		/// <summary>
		/// The rid value is the whole body, written through writeULong.
		/// </summary>
		public static void write_49_10(MemoryStream msdata,ulong rid) {
			proto_util.writeULong(msdata,rid);
		}
		public static void write_49_11(MemoryStream msdata,uint mapId) {
			proto_util.writeUInt(msdata,mapId);
		}
		public static void write_49_12(MemoryStream msdata,uint mapId) {
			proto_util.writeUInt(msdata,mapId);
		}
		/// <summary>
		/// The roleId is the only field, written as a ulong.
		/// </summary>
		public static void write_49_15(MemoryStream msdata,ulong roleId) {
			proto_util.writeULong(msdata,roleId);
		}
		public static void write_49_16(MemoryStream msdata){
		}
		public static void write_49_18(MemoryStream msdata,uint mapId) {
			proto_util.writeUInt(msdata,mapId);
		}
		/// <summary>
		/// The result value is written as one unsigned byte.
		/// </summary>
		public static void write_49_20(MemoryStream msdata,byte result) {
			proto_util.writeUByte(msdata,result);
		}
		/// <summary>
		/// The PMemberDamage list is the whole body, laid out by PMemberDamage.writeLoop.
		/// </summary>
		public static void write_49_21(MemoryStream msdata,List<PCustomDataType.PMemberDamage> list) {
			PCustomDataType.PMemberDamage.writeLoop(msdata,list);
		}
	} 
}
