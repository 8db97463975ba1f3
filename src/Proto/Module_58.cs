/*
 * Writes message bodies: write_58_1 appends a uint mapid, and write_58_4 appends nothing.
 */
namespace Proto {
using System.IO;
public class Module_58{
	public Module_58() {
	}
	public  static void write_58_1(   MemoryStream msdata,   uint    mapid) {
		proto_util.writeUInt(msdata, mapid);
	}

	public static void write_58_4(   MemoryStream msdata) {
	}
}
}
