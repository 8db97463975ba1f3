/*
 * Supplies stateless writers for numbered messages. write_59_2 appends one byte page, write_59_12
 * appends a ushort list through proto_util.writeLoopUShort, and the remaining methods leave the
 * stream unchanged.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_59{
	public Module_59() {
	}
	public static void write_59_1(   MemoryStream msdata) {
	}

	public static void write_59_2(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public static void write_59_3(   MemoryStream msdata) {
	}

	public static void write_59_4(   MemoryStream msdata) {
	}

	public static void write_59_10(   MemoryStream msdata) {
	}

	public static void write_59_11(   MemoryStream msdata) {
	}

	public static void write_59_12(   MemoryStream msdata,   List<ushort>    id) {
		proto_util.writeLoopUShort(msdata, id);
	}
}
}
