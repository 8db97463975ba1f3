/*
 * Decodes a ushort code followed by a uint skillids list, the same layout as
 * SkillAllStudyMsg_13_6, with getCode returning 3335.
 */
using System.Collections.Generic;
using Proto;
using System.IO;

//::1307
namespace Proto{
public class SkillResetMsg_13_7{

	public ushort code;
	public List<uint> skillids = new List<uint>();

	public SkillResetMsg_13_7(){
	}
	public static int getCode(){
		return 3335;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		proto_util.readLoopUInt(msdata,skillids);
	}
}
}
