/*
 * Decodes a byte type, a ulong actId and a uint skillId, in that order; getCode returns 3336,
 * equal to 13*256+8.
 */
using Proto;
using System.IO;

//::1308
namespace Proto{
public class SkillWarnMsg_13_8{

	public byte type;
	public ulong actId;
	public uint skillId;

	public SkillWarnMsg_13_8(){
	}
	public static int getCode(){
		return 3336;
	}
	public void read(MemoryStream msdata){
		type = proto_util.readUByte(msdata);
		actId = proto_util.readULong(msdata);
		skillId = proto_util.readUInt(msdata);
	}
}
}
