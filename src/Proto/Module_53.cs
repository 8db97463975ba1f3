/*
 * Appends message bodies to a MemoryStream; only write_53_3 writes anything, a single ushort id,
 * while the other three methods leave the stream unchanged.
 */
namespace Proto {
using System.IO;
public class Module_53{
	public Module_53() {
	}
	public static void write_53_0(   MemoryStream msdata) {
	}

	public  static void write_53_1(   MemoryStream msdata) {
	}

	public static void write_53_3(   MemoryStream msdata,   ushort    id) {
		proto_util.writeUShort(msdata, id);
	}

	public  static void write_53_4(   MemoryStream msdata) {
	}
}
}
