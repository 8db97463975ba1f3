/*
 * Writes the bodies of group 33 messages into a MemoryStream the caller supplies, adding each
 * argument in parameter order. Three of the methods write nothing.
 */
using System.IO;

namespace Proto{ 
	public class Module_33 {
		public Module_33(){}
		public static void write_33_1(MemoryStream msdata){
		}
		public static void write_33_2(MemoryStream msdata,byte type) {
			proto_util.writeUByte(msdata,type);
		}
		public static void write_33_3(MemoryStream msdata){
		}
		/// <summary>
		/// The todayId value is the whole body and goes through writeUInt.
		/// </summary>
		public static void write_33_4(MemoryStream msdata,uint todayId) {
			proto_util.writeUInt(msdata,todayId);
		}
		public static void write_33_7(MemoryStream msdata){
		}
		/// <summary>
		/// The field order is the wire layout: the ushort id comes before the uint goodsId, so a
		/// reader must take them in that order.
		/// </summary>
		public static void write_33_8(MemoryStream msdata,ushort id,uint goodsId) {
			proto_util.writeUShort(msdata,id);
			proto_util.writeUInt(msdata,goodsId);
		}
	} 
}
