/*
 * Holds stateless writers for numbered messages. Most of them take only the stream and append
 * nothing; write_55_6 appends one byte page and write_55_10 appends a ushort list.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_55{
	public Module_55() {
	}
	public  static void write_55_4(   MemoryStream msdata) {
	}

	public  static void write_55_5(   MemoryStream msdata) {
	}

	public static void write_55_6(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public  static void write_55_7(   MemoryStream msdata) {
	}

	/// <summary>
	/// The id parameter is a list, not a single value; its encoding, including how its length is
	/// marked, belongs to proto_util.writeLoopUShort.
	/// </summary>
	public static void write_55_10(   MemoryStream msdata,   List<ushort>    id) {
		proto_util.writeLoopUShort(msdata, id);
	}

	public  static void write_55_11(   MemoryStream msdata) {
	}

	public  static void write_55_12(   MemoryStream msdata) {
	}

	public  static void write_55_13(   MemoryStream msdata) {
	}

	public  static void write_55_14(   MemoryStream msdata) {
	}

    public  static void write_55_15(   MemoryStream msdata) {
	}

	public  static void write_55_16(   MemoryStream msdata) {
	}
}
}
