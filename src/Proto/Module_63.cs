/*
 * Serializes numbered messages into a MemoryStream. Every method that has fields begins with a
 * byte guardId, followed by further byte fields and, in one case, a uint list, all in parameter
 * order. write_63_1 and write_63_8 write nothing.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_63{
	public Module_63() {
	}
	public  static void write_63_1(   MemoryStream msdata) {
	}

	public static void write_63_2(   MemoryStream msdata,   byte    guardId) {
		proto_util.writeUByte(msdata, guardId);
	}

	public static void write_63_3(   MemoryStream msdata,   byte    guardId) {
		proto_util.writeUByte(msdata, guardId);
	}

	/// <summary>
	/// isAutoBuy is a byte, not a bool, so it goes out through writeUByte rather than writeBool.
	/// </summary>
	public static void write_63_4(   MemoryStream msdata,   byte    guardId,   byte    isAutoBuy) {
		proto_util.writeUByte(msdata, guardId);
		proto_util.writeUByte(msdata, isAutoBuy);
	}

	/// <summary>
	/// Writes seven fields in a fixed order: the guardId, pos, isAutoRefresh and saveColor bytes,
	/// the lockIndexs list through writeLoopUInt, then isAutoBuy1 and isAutoBuy2. The two trailing
	/// bytes follow the variable-length list, so a reader can locate them only after reading the
	/// whole list.
	/// </summary>
	public static void write_63_5(   MemoryStream msdata,   byte    guardId,   byte    pos,   byte    isAutoRefresh,   byte    saveColor,   List<uint>    lockIndexs,   byte    isAutoBuy1,   byte    isAutoBuy2) {
		proto_util.writeUByte(msdata, guardId);
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUByte(msdata, isAutoRefresh);
		proto_util.writeUByte(msdata, saveColor);
		proto_util.writeLoopUInt(msdata, lockIndexs);
		proto_util.writeUByte(msdata, isAutoBuy1);
		proto_util.writeUByte(msdata, isAutoBuy2);
	}

	public static void write_63_6(   MemoryStream msdata,   byte    guardId) {
		proto_util.writeUByte(msdata, guardId);
	}

	public static void write_63_7(   MemoryStream msdata,   byte    guardId,   byte    pos,   byte    type) {
		proto_util.writeUByte(msdata, guardId);
		proto_util.writeUByte(msdata, pos);
		proto_util.writeUByte(msdata, type);
	}

	public  static void write_63_8(   MemoryStream msdata) {
	}

	public static void write_63_9(   MemoryStream msdata,   byte    guardId,   byte    pos) {
		proto_util.writeUByte(msdata, guardId);
		proto_util.writeUByte(msdata, pos);
	}
}
}
