/*
 * Writes message bodies into a MemoryStream in parameter order; write_64_3 appends nothing.
 */
namespace Proto {
using System.Collections.Generic;
using System.IO;
public class Module_64{
	public Module_64() {
	}
	public static void write_64_1(   MemoryStream msdata,   byte    layer) {
		proto_util.writeUByte(msdata, layer);
	}

	public static void write_64_2(   MemoryStream msdata,   byte    layer,   byte    result) {
		proto_util.writeUByte(msdata, layer);
		proto_util.writeUByte(msdata, result);
	}

	public  static void write_64_3(   MemoryStream msdata) {
	}

	/// <summary>
	/// A ulong hp comes first, then the list written by
	/// PCustomDataType.PChallengeGodPetHp.writeLoop, whose entry layout belongs to that type.
	/// </summary>
	public static void write_64_4(   MemoryStream msdata,   ulong    hp,   List<PCustomDataType.PChallengeGodPetHp>    hplist) {
		proto_util.writeULong(msdata, hp);
		PCustomDataType.PChallengeGodPetHp.writeLoop(msdata,hplist);
	}
}
}
