/*
 * Decodes a ushort code, then uint skillId and nextId in that order; getCode returns 3333, that is
 * 13*256+5.
 */
using Proto;
using System.IO;

//::1305
namespace Proto{
public class SkillStudyMsg_13_5{

	public ushort code;
	public uint skillId;
	public uint nextId;

	public SkillStudyMsg_13_5(){
	}
	public static int getCode(){
		return 3333;
	}
	public void read(MemoryStream msdata){
		code = proto_util.readUShort(msdata);
		skillId = proto_util.readUInt(msdata);
		nextId = proto_util.readUInt(msdata);
	}
}
}
