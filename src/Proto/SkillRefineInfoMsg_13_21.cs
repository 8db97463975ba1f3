/*
 * Decodes one list of uint values through proto_util.readLoopUInt; getCode returns 3349, which is
 * 13*256+21.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::13021
namespace Proto{
public class SkillRefineInfoMsg_13_21{

	public List<uint> list = new List<uint>();

	public SkillRefineInfoMsg_13_21(){
	}
	public static int getCode(){
		return 3349;
	}
	public void read(MemoryStream msdata){
		proto_util.readLoopUInt(msdata,list);
	}
}
}
