/*
 * Writes the bodies of numbered messages into a MemoryStream, with each method appending its
 * parameters through proto_util in the order declared. The many methods that take only the stream
 * append nothing.
 */
namespace Proto {
using System.IO;
public class Module_61{
	public Module_61() {
	}
	public static void write_61_1(   MemoryStream msdata,   ulong    roleId) {
		proto_util.writeULong(msdata, roleId);
	}

	/// <summary>
	/// Writes a byte type followed by the bool isForce; the bool is encoded by
	/// proto_util.writeBool, which decides its size.
	/// </summary>
	public static void write_61_2(   MemoryStream msdata,   byte    type,   bool    isForce) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeBool(msdata, isForce);
	}

	/// <summary>
	/// The ulong roleId sits between the type byte and the bool, so reordering these calls would
	/// shift where a reader finds each field.
	/// </summary>
	public static void write_61_3(   MemoryStream msdata,   byte    type,   ulong    roleId,   bool    isAgree) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeULong(msdata, roleId);
		proto_util.writeBool(msdata, isAgree);
	}

	public  static void write_61_6(   MemoryStream msdata) {
	}

	/// <summary>
	/// roomId is a ushort, so its values range from 0 to 65535.
	/// </summary>
	public static void write_61_7(   MemoryStream msdata,   ushort    roomId) {
		proto_util.writeUShort(msdata, roomId);
	}

	public  static void write_61_9(   MemoryStream msdata) {
	}

	public static void write_61_10(   MemoryStream msdata,   byte    type) {
		proto_util.writeUByte(msdata, type);
	}

	public  static void write_61_11(   MemoryStream msdata) {
	}

	public  static void write_61_13(   MemoryStream msdata) {
	}

	public  static void write_61_14(   MemoryStream msdata) {
	}

	/// <summary>
	/// Has the same layout as write_61_1: a single ulong roleId.
	/// </summary>
	public static void write_61_15(   MemoryStream msdata,   ulong    roleId) {
		proto_util.writeULong(msdata, roleId);
	}

	public  static void write_61_17(   MemoryStream msdata) {
	}

	public  static void write_61_18(   MemoryStream msdata) {
	}

	public  static void write_61_31(   MemoryStream msdata) {
	}

	public  static void write_61_32(   MemoryStream msdata) {
	}

	public  static void write_61_36(   MemoryStream msdata) {
	}
}
}
