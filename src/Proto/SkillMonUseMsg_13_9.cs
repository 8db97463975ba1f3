/*
 * Decodes uint id and skillId, followed by four ushort values (x, y, targetX and targetY), all in
 * declaration order. getCode returns 3337, which is 13*256+9.
 */
using Proto;
using System.IO;

//::13009
namespace Proto{
public class SkillMonUseMsg_13_9{

	public uint id;
	public uint skillId;
	public ushort x;
	public ushort y;
	public ushort targetX;
	public ushort targetY;

	public SkillMonUseMsg_13_9(){
	}
	public static int getCode(){
		return 3337;
	}
	public void read(MemoryStream msdata){
		id = proto_util.readUInt(msdata);
		skillId = proto_util.readUInt(msdata);
		x = proto_util.readUShort(msdata);
		y = proto_util.readUShort(msdata);
		targetX = proto_util.readUShort(msdata);
		targetY = proto_util.readUShort(msdata);
	}
}
}
