/*
 * Appends message bodies to a MemoryStream: write_67_2, write_67_3 and write_67_6 each write one
 * uint, while write_67_1 and write_67_4 write nothing.
 */
namespace Proto {
using System.IO;
public class Module_67{
	public Module_67() {
	}
	public  static void write_67_1(   MemoryStream msdata) {
	}

	public static void write_67_2(   MemoryStream msdata,   uint    goods) {
		proto_util.writeUInt(msdata, goods);
	}

	public static void write_67_3(   MemoryStream msdata,   uint    treeId) {
		proto_util.writeUInt(msdata, treeId);
	}

	public  static void write_67_4(   MemoryStream msdata) {
	}

	public static void write_67_6(   MemoryStream msdata,   uint    boxId) {
		proto_util.writeUInt(msdata, boxId);
	}
}
}
