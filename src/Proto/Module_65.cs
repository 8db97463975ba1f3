/*
 * Holds writers for numbered messages whose only payload is a single byte page, written by
 * write_65_3, write_65_4 and write_65_13. Every other method takes just the stream and appends
 * nothing.
 */
namespace Proto {
using System.IO;
public class Module_65{
	public Module_65() {
	}
	public static void write_65_2(   MemoryStream msdata) {
	}

	public static void write_65_3(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public static void write_65_4(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public  static void write_65_5(   MemoryStream msdata) {
	}

	public static void write_65_6(   MemoryStream msdata) {
	}

	public  static void write_65_12(   MemoryStream msdata) {
	}

	public static void write_65_13(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public  static void write_65_16(   MemoryStream msdata) {
	}

	public  static void write_65_17(   MemoryStream msdata) {
	}

	public  static void write_65_20(   MemoryStream msdata) {
	}

	public  static void write_65_21(   MemoryStream msdata) {
	}
}
}
