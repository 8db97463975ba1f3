/*
 * Decodes one ushort code; getCode returns 3328, which is 13*256+0.
 */
using Proto;
using System.IO;

//::13000
namespace Proto{
public class SkillUseMsg_13_0{

	public ushort code;

	public SkillUseMsg_13_0(){
	}
	public static int getCode(){
		return 3328;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
