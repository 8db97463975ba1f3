/*
 * Serializes message bodies into a MemoryStream through proto_util and
 * PCustomDataType.PKeyValue.writeLoop, appending fields in parameter order with no shared state.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_56{
	public Module_56() {
	}
	public static void write_56_1(   MemoryStream msdata,   byte    type) {
		proto_util.writeUByte(msdata, type);
	}

	/// <summary>
	/// The single repos byte comes before the uint list, so a reader takes the fixed field first
	/// and then the list.
	/// </summary>
	public static void write_56_3(   MemoryStream msdata,   byte    repos,   List<uint>    list) {
		proto_util.writeUByte(msdata, repos);
		proto_util.writeLoopUInt(msdata, list);
	}

	public static void write_56_4(   MemoryStream msdata,   byte    repos,   uint    id,   byte    replaceType) {
		proto_util.writeUByte(msdata, repos);
		proto_util.writeUInt(msdata, id);
		proto_util.writeUByte(msdata, replaceType);
	}

	public static void write_56_5(   MemoryStream msdata,   byte    repos) {
		proto_util.writeUByte(msdata, repos);
	}

	/// <summary>
	/// Mixes fixed fields and a list: the repos byte, the uint id, then the key-value entries
	/// written by PKeyValue.writeLoop, whose per-entry layout is defined by that type.
	/// </summary>
	public static void write_56_6(   MemoryStream msdata,   byte    repos,   uint    id,   List<PCustomDataType.PKeyValue>    list) {
		proto_util.writeUByte(msdata, repos);
		proto_util.writeUInt(msdata, id);
		PCustomDataType.PKeyValue.writeLoop(msdata,list);
	}

	public static void write_56_7(   MemoryStream msdata,   uint    powerId,   ushort    num) {
		proto_util.writeUInt(msdata, powerId);
		proto_util.writeUShort(msdata, num);
	}
}
}
