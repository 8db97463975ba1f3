/*
 * Decodes one ushort code; getCode returns 3329, which is 13*256+1.
 */
using Proto;
using System.IO;

//::13001
namespace Proto{
public class SkillWorkMsg_13_1{

	public ushort code;

	public SkillWorkMsg_13_1(){
	}
	public static int getCode(){
		return 3329;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
	}
}
}
