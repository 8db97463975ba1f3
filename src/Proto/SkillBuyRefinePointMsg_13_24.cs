/*
 * Decodes a ushort code and then a uint times, the same layout as SkillBuyMpBottleMsg_13_27, with
 * getCode returning 3352.
 */
using Proto;
using System.IO;

//::13024
namespace Proto{
public class SkillBuyRefinePointMsg_13_24{

	public ushort code;
	public uint times;

	public SkillBuyRefinePointMsg_13_24(){
	}
	public static int getCode(){
		return 3352;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		times = proto_util.readUInt(msdata);
	}
}
}
