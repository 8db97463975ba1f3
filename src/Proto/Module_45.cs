/*
 * Writes the bodies of group 45 messages, mostly order and receipt data, into a MemoryStream.
 * Strings go through writeString and string lists through writeLoopString. Scalars and strings
 * follow parameter order, and four methods write nothing.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{ 
	public class Module_45 {
		public Module_45(){}
		/// <summary>
		/// The receipt string is the whole body.
		/// </summary>
		public static void write_45_1(MemoryStream msdata,string receipt) {
			proto_util.writeString(msdata,receipt);
		}
		public static void write_45_2(MemoryStream msdata){
		}
		public static void write_45_3(MemoryStream msdata){
		}
		/// <summary>
		/// The pay-time value is written as a uint, followed by clientPayFlag as a bool.
		/// </summary>
		public static void write_45_4(MemoryStream msdata,uint tencentPayTime,bool clientPayFlag) {
			proto_util.writeUInt(msdata,tencentPayTime);
			proto_util.writeBool(msdata,clientPayFlag);
		}
		public static void write_45_5(MemoryStream msdata){
		}
		/// <summary>
		/// The pay value is the only field, written through writeUInt.
		/// </summary>
		public static void write_45_6(MemoryStream msdata,uint pay) {
			proto_util.writeUInt(msdata,pay);
		}
		/// <summary>
		/// token comes before order, and both go through writeString, so the reader must take them
		/// in that order.
		/// </summary>
		public static void write_45_7(MemoryStream msdata,string token,string order) {
			proto_util.writeString(msdata,token);
			proto_util.writeString(msdata,order);
		}
		/// <summary>
		/// The orderId string comes first and the uint money amount second.
		/// </summary>
		public static void write_45_30(MemoryStream msdata,string orderId,uint money) {
			proto_util.writeString(msdata,orderId);
			proto_util.writeUInt(msdata,money);
		}
		/// <summary>
		/// The string list is the whole body, written through writeLoopString.
		/// </summary>
		public static void write_45_31(MemoryStream msdata,List<string> orderInfo) {
			proto_util.writeLoopString(msdata,orderInfo);
		}
		public static void write_45_32(MemoryStream msdata){
		}
		/// <summary>
		/// orderId and then receipt, both strings; write_45_1 sends a receipt with no order id.
		/// </summary>
		public static void write_45_33(MemoryStream msdata,string orderId,string receipt) {
			proto_util.writeString(msdata,orderId);
			proto_util.writeString(msdata,receipt);
		}
		/// <summary>
		/// write_45_34 and write_45_35 each write one productId string, so their bodies have the
		/// same layout.
		/// </summary>
		public static void write_45_34(MemoryStream msdata,string productId) {
			proto_util.writeString(msdata,productId);
		}
		public static void write_45_35(MemoryStream msdata,string productId) {
			proto_util.writeString(msdata,productId);
		}
	} 
}
