/*
 * Serializes numbered messages into a MemoryStream through proto_util, appending each method's
 * parameters in declared order with no shared state. The fields are bytes, uints and strings, and
 * several methods take one or more passwd strings, which go through writeString like any other
 * string. The methods that take only a stream parameter append nothing.
 */
namespace Proto {
using System.IO;
public class Module_71{
	public Module_71() {
	}
	/// <summary>
	/// Writes six byte fields in the order tag, type, subtype, filter, order, page, each limited to
	/// 0 to 255. Reordering them would shift every later field for the reader.
	/// </summary>
	public static void write_71_1(   MemoryStream msdata,   byte    tag,   byte    type,   byte    subtype,   byte    filter,   byte    order,   byte    page) {
		proto_util.writeUByte(msdata, tag);
		proto_util.writeUByte(msdata, type);
		proto_util.writeUByte(msdata, subtype);
		proto_util.writeUByte(msdata, filter);
		proto_util.writeUByte(msdata, order);
		proto_util.writeUByte(msdata, page);
	}

	public  static void write_71_2(   MemoryStream msdata) {
	}

	public static void write_71_3(   MemoryStream msdata,   uint    goodsId) {
		proto_util.writeUInt(msdata, goodsId);
	}

	/// <summary>
	/// write_71_4 and write_71_12 share the layout uint, uint, string, with passwd written after
	/// both numbers.
	/// </summary>
	public static void write_71_4(   MemoryStream msdata,   uint    id,   uint    price,   string    passwd) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUInt(msdata, price);
		proto_util.writeString(msdata, passwd);
	}

	public static void write_71_5(   MemoryStream msdata,   uint    itemId,   string    passwd) {
		proto_util.writeUInt(msdata, itemId);
		proto_util.writeString(msdata, passwd);
	}

	public static void write_71_6(   MemoryStream msdata,   uint    itemId,   byte    type) {
		proto_util.writeUInt(msdata, itemId);
		proto_util.writeUByte(msdata, type);
	}

	public  static void write_71_7(   MemoryStream msdata) {
	}

	public  static void write_71_8(   MemoryStream msdata) {
	}

	public  static void write_71_9(   MemoryStream msdata) {
	}

	public static void write_71_10(   MemoryStream msdata,   uint    itemId) {
		proto_util.writeUInt(msdata, itemId);
	}

	public static void write_71_11(   MemoryStream msdata,   byte    tag,   uint    goodsId) {
		proto_util.writeUByte(msdata, tag);
		proto_util.writeUInt(msdata, goodsId);
	}

	public static void write_71_12(   MemoryStream msdata,   uint    itemId,   uint    price,   string    passwd) {
		proto_util.writeUInt(msdata, itemId);
		proto_util.writeUInt(msdata, price);
		proto_util.writeString(msdata, passwd);
	}

	public  static void write_71_20(   MemoryStream msdata) {
	}

	public  static void write_71_21(   MemoryStream msdata) {
	}

	public  static void write_71_22(   MemoryStream msdata) {
	}

	public  static void write_71_30(   MemoryStream msdata) {
	}

	/// <summary>
	/// The two strings go out back to back. A reader learns where passwd1 ends only from the
	/// encoding writeString uses, so it cannot reach passwd2 without first consuming passwd1.
	/// </summary>
	public static void write_71_31(   MemoryStream msdata,   string    passwd1,   string    passwd2) {
		proto_util.writeString(msdata, passwd1);
		proto_util.writeString(msdata, passwd2);
	}

	public static void write_71_32(   MemoryStream msdata,   string    passwd) {
		proto_util.writeString(msdata, passwd);
	}

	/// <summary>
	/// Writes three strings in the order passwd, passwd1, passwd2, which is write_71_31's layout
	/// with one extra leading string.
	/// </summary>
	public static void write_71_33(   MemoryStream msdata,   string    passwd,   string    passwd1,   string    passwd2) {
		proto_util.writeString(msdata, passwd);
		proto_util.writeString(msdata, passwd1);
		proto_util.writeString(msdata, passwd2);
	}
}
}
