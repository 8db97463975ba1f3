/*
 * Serializes numbered messages into a MemoryStream, with each method appending its parameters in
 * declared order. Lists of PCustomDataType.PTrumpSet are handed to that type's writeLoop, and
 * eight of the methods take only the stream and write nothing.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_60{
	public Module_60() {
	}
	public static void write_60_1(   MemoryStream msdata) {
	}

	/// <summary>
	/// The body is only the trump list, and each entry's layout comes from PTrumpSet.writeLoop.
	/// </summary>
	public static void write_60_3(   MemoryStream msdata,   List<PCustomDataType.PTrumpSet>    trumpList) {
		PCustomDataType.PTrumpSet.writeLoop(msdata,trumpList);
	}

	public  static void write_60_4(   MemoryStream msdata) {
	}

	public  static void write_60_5(   MemoryStream msdata) {
	}

	public  static void write_60_6(   MemoryStream msdata) {
	}

	public static void write_60_7(   MemoryStream msdata,   byte    num) {
		proto_util.writeUByte(msdata, num);
	}

	public  static void write_60_8(   MemoryStream msdata) {
	}

	public  static void write_60_9(   MemoryStream msdata) {
	}

	/// <summary>
	/// Uses the same list encoding as write_60_3 but writes a ulong roleId first, so the list here
	/// starts after that field rather than at the start of the body.
	/// </summary>
	public static void write_60_10(   MemoryStream msdata,   ulong    roleId,   List<PCustomDataType.PTrumpSet>    trumpList) {
		proto_util.writeULong(msdata, roleId);
		PCustomDataType.PTrumpSet.writeLoop(msdata,trumpList);
	}

	public static void write_60_11(   MemoryStream msdata,   byte    result) {
		proto_util.writeUByte(msdata, result);
	}

	/// <summary>
	/// Writes two bytes in the order type, then page; write_52_11 in Module_52 has the same layout.
	/// </summary>
	public static void write_60_12(   MemoryStream msdata,   byte    type,   byte    page) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeUByte(msdata, page);
	}

	public  static void write_60_13(   MemoryStream msdata) {
	}

	public  static void write_60_14(   MemoryStream msdata) {
	}
}
}
