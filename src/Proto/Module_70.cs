/*
 * Writes the bodies of four messages: write_70_3 and write_70_4 each append one byte, and the
 * first two append nothing.
 */
namespace Proto {
using System.IO;
public class Module_70{
	public Module_70() {
	}
	public static void write_70_1(   MemoryStream msdata) {
	}

	public static void write_70_2(   MemoryStream msdata) {
	}

	public static void write_70_3(   MemoryStream msdata,   byte    pos) {
		proto_util.writeUByte(msdata, pos);
	}

	public static void write_70_4(   MemoryStream msdata,   byte    type) {
		proto_util.writeUByte(msdata, type);
	}
}
}
