/*
 * Decodes a ushort code and then a uint restNum, the same layout as SkillBuyMpBottleMsg_13_27;
 * getCode returns 3354.
 */
using Proto;
using System.IO;

//::13026
namespace Proto{
public class SkillUseMpBottleMsg_13_26{

	public ushort code;
	public uint restNum;

	public SkillUseMpBottleMsg_13_26(){
	}
	public static int getCode(){
		return 3354;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		restNum = proto_util.readUInt(msdata);
	}
}
}
