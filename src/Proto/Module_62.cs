/*
 * Provides writers for three messages: write_62_1 appends a byte type and then a uint id, and the
 * other two append nothing.
 */
namespace Proto {
using System.IO;
public class Module_62{
	public Module_62() {
	}
	public static void write_62_1(   MemoryStream msdata,   byte    type,   uint    id) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeUInt(msdata, id);
	}

	public  static void write_62_2(   MemoryStream msdata) {
	}

	public  static void write_62_3(   MemoryStream msdata) {
	}
}
}
