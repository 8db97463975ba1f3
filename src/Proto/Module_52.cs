/*
 * Builds the bodies of numbered messages in a MemoryStream, one stateless static method per
 * message, appending fields in parameter order. Three of the methods write nothing.
 */
namespace Proto {
using System.IO;
public class Module_52{
	public Module_52() {
	}
	/// <summary>
	/// Writes five fields in a fixed sequence: a ulong roleId, the bool, a byte type, a uint num
	/// and finally the words string, which comes after all the fixed-type fields.
	/// </summary>
	public static void write_52_3(   MemoryStream msdata,   ulong    roleId,   bool    useGoods,   byte    type,   uint    num,   string    words) {
		proto_util.writeULong(msdata, roleId);
		proto_util.writeBool(msdata, useGoods);
		proto_util.writeUByte(msdata, type);
		proto_util.writeUInt(msdata, num);
		proto_util.writeString(msdata, words);
	}

	public  static void write_52_4(   MemoryStream msdata,   ulong    roleId) {
		proto_util.writeULong(msdata, roleId);
	}

	public  static void write_52_6(   MemoryStream msdata) {
	}

	public  static void write_52_7(   MemoryStream msdata) {
	}

	public  static void write_52_8(   MemoryStream msdata) {
	}

	public static void write_52_10(   MemoryStream msdata,   uint    effectId,   uint    goodsId) {
		proto_util.writeUInt(msdata, effectId);
		proto_util.writeUInt(msdata, goodsId);
	}

	public static void write_52_11(   MemoryStream msdata,   byte    type,   byte    page) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeUByte(msdata, page);
	}
}
}
