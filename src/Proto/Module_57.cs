/*
 * Appends the bodies of four messages to a MemoryStream; only write_57_2 writes data, a single
 * ushort id, and the others append nothing.
 */
namespace Proto {
using System.IO;
public class Module_57{
	public Module_57() {
	}
	public static void write_57_1(   MemoryStream msdata) {
	}

	public static void write_57_2(   MemoryStream msdata,   ushort    id) {
		proto_util.writeUShort(msdata, id);
	}

	public static void write_57_3(   MemoryStream msdata) {
	}

	public static void write_57_4(   MemoryStream msdata) {
	}
}
}
