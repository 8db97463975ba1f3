/*
 * Serializes numbered messages into a MemoryStream, with each static method writing its arguments
 * through proto_util in parameter order. write_54_1 writes nothing.
 */
namespace Proto {
using System.IO;
public class Module_54{
	public Module_54() {
	}
	public static void write_54_1(   MemoryStream msdata) {
	}

	/// <summary>
	/// The order is the type byte, the uint money, the byte packetNum, then the blessWords string.
	/// Because packetNum is a byte, its values run from 0 to 255, and a wider count has to be
	/// narrowed by the caller before it gets here.
	/// </summary>
	public static void write_54_2(   MemoryStream msdata,   byte    type,   uint    money,   byte    packetNum,   string    blessWords) {
		proto_util.writeUByte(msdata, type);
		proto_util.writeUInt(msdata, money);
		proto_util.writeUByte(msdata, packetNum);
		proto_util.writeString(msdata, blessWords);
	}

	public static void write_54_4(   MemoryStream msdata,   uint    packetId) {
		proto_util.writeUInt(msdata, packetId);
	}

	public static void write_54_5(   MemoryStream msdata,   uint    packetId) {
		proto_util.writeUInt(msdata, packetId);
	}

	/// <summary>
	/// Writes packetId before page, whereas write_54_4, write_54_5 and write_54_9 write packetId
	/// alone.
	/// </summary>
	public static void write_54_6(   MemoryStream msdata,   uint    packetId,   byte    page) {
		proto_util.writeUInt(msdata, packetId);
		proto_util.writeUByte(msdata, page);
	}

	public static void write_54_7(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public static void write_54_8(   MemoryStream msdata,   byte    page) {
		proto_util.writeUByte(msdata, page);
	}

	public static void write_54_9(   MemoryStream msdata,   uint    packetId) {
		proto_util.writeUInt(msdata, packetId);
	}
}
}
