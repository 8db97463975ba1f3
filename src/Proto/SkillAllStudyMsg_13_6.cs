/*
 * Decodes a ushort code followed by a uint skillids list filled by readLoopUInt; getCode returns
 * 3334, which is 13*256+6.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::1306
namespace Proto{
public class SkillAllStudyMsg_13_6{

	public ushort code;
	public List<uint> skillids = new List<uint>();

	public SkillAllStudyMsg_13_6(){
	}
	public static int getCode(){
		return 3334;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		proto_util.readLoopUInt(msdata,skillids);
	}
}
}
