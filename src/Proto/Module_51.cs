/*
 * Writes request bodies into a MemoryStream through proto_util, with each static method appending
 * its parameters in declared order and keeping no state between calls. Four of the methods take
 * only the stream and write nothing.
 */
namespace Proto {
using System.IO;
public class Module_51{
	public Module_51() {
	}
	public static void write_51_1(   MemoryStream msdata,   byte    id) {
		proto_util.writeUByte(msdata, id);
	}

	public static void write_51_2(   MemoryStream msdata) {
	}

	public static void write_51_3(   MemoryStream msdata,   bool    isAutoBuy,   byte    time) {
		proto_util.writeBool(msdata, isAutoBuy);
		proto_util.writeUByte(msdata, time);
	}

	public  static void write_51_4(   MemoryStream msdata) {
	}

	public static void write_51_5(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}

	/// <summary>
	/// The uint id precedes the bool, and write_51_9 emits the identical sequence; the two differ
	/// only in which message the caller attaches them to.
	/// </summary>
	public static void write_51_6(   MemoryStream msdata,   uint    id,   bool    isAutoBuy) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeBool(msdata, isAutoBuy);
	}

	public  static void write_51_8(   MemoryStream msdata) {
	}

	public static void write_51_9(   MemoryStream msdata,   uint    id,   bool    isAutoBuy) {
		proto_util.writeUInt(msdata, id);
		proto_util.writeBool(msdata, isAutoBuy);
	}

	public static void write_51_10(   MemoryStream msdata,   uint    id) {
		proto_util.writeUInt(msdata, id);
	}
}
}
