/*
 * Serializes numbered messages into a MemoryStream. Most bodies begin with a uint id, and some add
 * a byte, a bool or a key-value list after it. write_66_9 writes nothing, and the methods keep no
 * state.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_66{
	public Module_66() {
	}
	public static void write_66_1(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}

	public static void write_66_2(   MemoryStream msdata,   uint    mountId) {
		proto_util.writeUInt(msdata, mountId);
	}

	public static void write_66_3(   MemoryStream msdata,   uint    id,   byte    grade) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, grade);
	}

	/// <summary>
	/// The uint id comes before the goods entries, which PCustomDataType.PKeyValue.writeLoop writes
	/// in its own layout.
	/// </summary>
	public static void write_66_4(   MemoryStream msdata,   uint    id,   List<PCustomDataType.PKeyValue>    goods) {
		proto_util.writeUInt(msdata, id);
		PCustomDataType.PKeyValue.writeLoop(msdata,goods);
	}

	/// <summary>
	/// isAuto goes out through writeBool, while write_66_7 passes its autoBuy and useReplace flags
	/// as bytes through writeUByte.
	/// </summary>
	public static void write_66_5(   MemoryStream msdata,   uint    id,   bool    isAuto) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeBool(msdata, isAuto);
	}

	public static void write_66_6(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}

	public static void write_66_7(   MemoryStream msdata,   uint    id,   byte    autoBuy,   byte    useReplace) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, autoBuy);
		proto_util.writeUByte(msdata, useReplace);
	}

	public  static void write_66_9(   MemoryStream msdata) {
	}

	/// <summary>
	/// write_66_1, write_66_6, write_66_10 and write_66_11 each write a lone uint id, so their
	/// bodies have an identical layout.
	/// </summary>
	public static void write_66_10(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}

	public static void write_66_11(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}
}
}
