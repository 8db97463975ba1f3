/*
 * Appends the bodies of four numbered messages to a MemoryStream. write_50_1 adds nothing, and
 * each of the others starts with a byte id followed, where present, by uint fields in parameter
 * order.
 */
namespace Proto {
using System.IO;
public class Module_50{
	public Module_50() {
	}
	public  static void write_50_1(   MemoryStream msdata) {
	}

	public static void write_50_2(   MemoryStream msdata,   byte    id,   uint    goodsId,   uint    num) {
		proto_util.writeUByte(msdata, id);
		proto_util.writeUInt(msdata, goodsId);
		proto_util.writeUInt(msdata, num);
	}

	public static void write_50_3(   MemoryStream msdata,   byte    id,   uint    trumpId) {
		proto_util.writeUByte(msdata, id);
		proto_util.writeUInt(msdata, trumpId);
	}

	public static void write_50_4(   MemoryStream msdata,   byte    id) {
		proto_util.writeUByte(msdata, id);
	}
}
}
