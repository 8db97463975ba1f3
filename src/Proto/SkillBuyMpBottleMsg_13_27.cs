/*
 * Decodes a ushort code and then a uint restNum; getCode returns 3355, equal to 13*256+27.
 */
using Proto;
using System.IO;

//::13027
namespace Proto{
public class SkillBuyMpBottleMsg_13_27{

	public ushort code;
	public uint restNum;

	public SkillBuyMpBottleMsg_13_27(){
	}
	public static int getCode(){
		return 3355;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		restNum = proto_util.readUInt(msdata);
	}
}
}
