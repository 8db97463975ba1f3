/*
 * Writes the bodies of group 38 messages into a MemoryStream, mostly keyed by a uint id. Each
 * method adds its arguments in parameter order through the matching proto_util writer. Where there
 * are lists, the element encoding is handed to PCustomDataType.PTrumpSet,
 * PCustomDataType.PKeyValue or writeLoopUInt. Several methods have the same layout, so the bytes
 * alone do not show which message they belong to. Only write_38_1 writes nothing.
 */
using System.IO;
using System.Collections.Generic;

namespace Proto{ 
	public class Module_38 {
		public Module_38(){}
		public static void write_38_1(MemoryStream msdata){
		}
		/// <summary>
		/// The trumpId value is the whole body, written through writeUInt.
		/// </summary>
		public static void write_38_2(MemoryStream msdata,uint trumpId) {
			proto_util.writeUInt(msdata,trumpId);
		}
		/// <summary>
		/// write_38_3 to write_38_6 each write exactly one uint id, so their bodies have the same
		/// layout.
		/// </summary>
		public static void write_38_3(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		public static void write_38_4(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		public static void write_38_5(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		public static void write_38_6(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// id comes first and bookId second; swapping them would swap the two values on the reading
		/// side.
		/// </summary>
		public static void write_38_7(MemoryStream msdata,uint id,uint bookId) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,bookId);
		}
		/// <summary>
		/// The type value is the only field and is written as one unsigned byte.
		/// </summary>
		public static void write_38_14(MemoryStream msdata,byte type) {
			proto_util.writeUByte(msdata,type);
		}
		public static void write_38_17(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// petId goes through writeUInt and petHp through writeULong, so the second field is the
		/// wider one.
		/// </summary>
		public static void write_38_18(MemoryStream msdata,uint petId,ulong petHp) {
			proto_util.writeUInt(msdata,petId);
			proto_util.writeULong(msdata,petHp);
		}
		/// <summary>
		/// Writes petId alone, the same leading field as write_38_18 without petHp.
		/// </summary>
		public static void write_38_19(MemoryStream msdata,uint petId) {
			proto_util.writeUInt(msdata,petId);
		}
		/// <summary>
		/// The type byte comes first; the list is then handed to PTrumpSet.writeLoop, and its
		/// encoding comes from that type, not from this method.
		/// </summary>
		public static void write_38_20(MemoryStream msdata,byte type,List<PCustomDataType.PTrumpSet> list) {
			proto_util.writeUByte(msdata,type);
			PCustomDataType.PTrumpSet.writeLoop(msdata,list);
		}
		/// <summary>
		/// The uint id is followed by chatType as one unsigned byte.
		/// </summary>
		public static void write_38_21(MemoryStream msdata,uint id,byte chatType) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,chatType);
		}
		/// <summary>
		/// Unlike most methods here, the ulong roleId is written before the uint id.
		/// </summary>
		public static void write_38_22(MemoryStream msdata,ulong roleId,uint id) {
			proto_util.writeULong(msdata,roleId);
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// The group value is the whole body, written as one unsigned byte.
		/// </summary>
		public static void write_38_24(MemoryStream msdata,byte group) {
			proto_util.writeUByte(msdata,group);
		}
		/// <summary>
		/// write_38_25 and write_38_26 both write a uint id followed by a string through
		/// writeString, so their bodies have the same layout.
		/// </summary>
		public static void write_38_25(MemoryStream msdata,uint id,string name) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeString(msdata,name);
		}
		public static void write_38_26(MemoryStream msdata,uint id,string name) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeString(msdata,name);
		}
		/// <summary>
		/// write_38_28 and write_38_29 each write only a uint id.
		/// </summary>
		public static void write_38_28(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		public static void write_38_29(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// write_38_30 and write_38_31 both write a uint id followed by a pos byte.
		/// </summary>
		public static void write_38_30(MemoryStream msdata,uint id,byte pos) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,pos);
		}
		public static void write_38_31(MemoryStream msdata,uint id,byte pos) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,pos);
		}
		/// <summary>
		/// write_38_33 and write_38_34 each write only a uint id.
		/// </summary>
		public static void write_38_33(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		public static void write_38_34(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// The id comes before goodsId, and both are written as uints.
		/// </summary>
		public static void write_38_35(MemoryStream msdata,uint id,uint goodsId) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,goodsId);
		}
		/// <summary>
		/// The id comes before equipId, and both are written as uints.
		/// </summary>
		public static void write_38_36(MemoryStream msdata,uint id,uint equipId) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,equipId);
		}
		/// <summary>
		/// The uint id is followed by opt as one unsigned byte.
		/// </summary>
		public static void write_38_37(MemoryStream msdata,uint id,byte opt) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,opt);
		}
		/// <summary>
		/// Three uints in a fixed order: id, equipId, upgradeId.
		/// </summary>
		public static void write_38_38(MemoryStream msdata,uint id,uint equipId,uint upgradeId) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,equipId);
			proto_util.writeUInt(msdata,upgradeId);
		}
		/// <summary>
		/// The id is the only field.
		/// </summary>
		public static void write_38_39(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// The uint id is followed by the type byte.
		/// </summary>
		public static void write_38_40(MemoryStream msdata,uint id,byte type) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,type);
		}
		/// <summary>
		/// The PKeyValue list is the whole body, with no scalar field written before it.
		/// </summary>
		public static void write_38_41(MemoryStream msdata,List<PCustomDataType.PKeyValue> list) {
			PCustomDataType.PKeyValue.writeLoop(msdata,list);
		}
		/// <summary>
		/// The uint id is written before the list; writeLoopUInt decides how the list itself is
		/// laid out.
		/// </summary>
		public static void write_38_50(MemoryStream msdata,uint id,List<uint> list) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeLoopUInt(msdata,list);
		}
		/// <summary>
		/// The id is the only field, written through writeUInt.
		/// </summary>
		public static void write_38_51(MemoryStream msdata,uint id) {
			proto_util.writeUInt(msdata,id);
		}
		/// <summary>
		/// Three uints in a fixed order: id, bookId, then replaceSkillId.
		/// </summary>
		public static void write_38_52(MemoryStream msdata,uint id,uint bookId,uint replaceSkillId) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeUInt(msdata,bookId);
			proto_util.writeUInt(msdata,replaceSkillId);
		}
		/// <summary>
		/// write_38_53 and write_38_55 both write a uint id followed by one bool, so the same
		/// arguments give the same bytes.
		/// </summary>
		public static void write_38_53(MemoryStream msdata,uint id,bool isAutoBuy) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeBool(msdata,isAutoBuy);
		}
		/// <summary>
		/// After the id come two bools, isAutoTrain and then isAutoBuy; swapping them would
		/// silently swap the two flags for the reader.
		/// </summary>
		public static void write_38_54(MemoryStream msdata,uint id,bool isAutoTrain,bool isAutoBuy) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeBool(msdata,isAutoTrain);
			proto_util.writeBool(msdata,isAutoBuy);
		}
		/// <summary>
		/// Same layout as write_38_53: a uint id followed by the isAutoBuy bool.
		/// </summary>
		public static void write_38_55(MemoryStream msdata,uint id,bool isAutoBuy) {
			proto_util.writeUInt(msdata,id);
			proto_util.writeBool(msdata,isAutoBuy);
		}
	} 
}
