/*
 * Decodes a single uint num; getCode returns 3353, which is 13*256+25.
 */
using Proto;
using System.IO;

//::13025
namespace Proto{
public class SkillMpBottleInfoMsg_13_25{

	public uint num;

	public SkillMpBottleInfoMsg_13_25(){
	}
	public static int getCode(){
		return 3353;
	}
	public void read(MemoryStream msdata){
		num = proto_util.readUInt(msdata);
	}
}
}
