/*
 * Decodes a ushort code and two uints, skillId then newId. This is the same layout as
 * SkillStudyMsg_13_5, although getCode returns 3334.
 */
using Proto;
using System.IO;

//::1306
namespace Proto{
public class SkillOneKeyStudyMsg_13_6{

	public ushort code;
	public uint skillId;
	public uint newId;

	public SkillOneKeyStudyMsg_13_6(){
	}
	public static int getCode(){
		return 3334;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		skillId = proto_util.readUInt(msdata);
		newId = proto_util.readUInt(msdata);
	}
}
}
